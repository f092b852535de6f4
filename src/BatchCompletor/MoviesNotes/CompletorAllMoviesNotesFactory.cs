/*
 * Gives the notes-completion batch one page of all cinema items from the shared cinema factory,
 * ranked by award count, using the start and offset from the constructor.
 */
using System.Collections.Generic;
using System.Linq;
using Common.Datas;

namespace BatchCompletor.MoviesNotes
{
    public class CompletorAllMoviesNotesFactory : CompletorMoviesNotesBuilder
    {
        public CompletorAllMoviesNotesFactory(int start, int offset)
            : base(start, offset)
        { }
        protected override IEnumerable<Common.SharedObject.Cinemas.Cinema> GetMovies()
        {
            // For example, Start 100 and OffSet 50 skip the 100 most-awarded items and return the
            // next 50.
            return MongoContext.Instance.CinemaFactory.GetItems().OrderByDescending(a=> a.Awards.Count).Skip(Start).Take(OffSet).ToList();
        }
    }
}
