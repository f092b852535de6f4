/*
 * Supplies the movies projected this week, as returned by the cinema factory, for the
 * notes-completion run.
 */
using System.Collections.Generic;
using System.Linq;
using Common.Datas;
using Common.SharedObject.Cinemas;

namespace BatchCompletor.MoviesNotes
{
    public class CompletorThisWeekMoviesNotesBuilder : CompletorMoviesNotesBuilder
    {

        public CompletorThisWeekMoviesNotesBuilder(int start, int offset) : base(start, offset)
        {
        }

        protected override IEnumerable<Cinema> GetMovies()
        {
            // Start and OffSet are not applied here, so every movie of the week is returned.
            return MongoContext.Instance.CinemaFactory.GetMoviesProjectedThisWeek().ToList();
        }
    }
}
