/*
 * Gives the notes-completion batch the movies the cinema factory reports as projected this week;
 * start and offset go only to the base constructor.
 */
using System.Collections.Generic;
using System.Linq;
using Common.Datas;

namespace BatchCompletor.MoviesNotes
{
    public class CompletorThisWeekMoviesNotesFactory : CompletorMoviesNotesBuilder
    {
        public CompletorThisWeekMoviesNotesFactory(int start, int offset)
            : base(start, offset)
        { }
        protected override IEnumerable<Common.SharedObject.Cinemas.Cinema> GetMovies()
        {
            // ToList runs the query right away, so the base class gets a fixed list.
            return MongoContext.Instance.CinemaFactory.GetMoviesProjectedThisWeek().ToList();
        }
    }
}
