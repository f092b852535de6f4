/*
 * Supplies movies for the notes-completion run from every stored Cinema item, with the most
 * awarded first, then paged by Start and OffSet.
 */
using System.Collections.Generic;
using System.Linq;
using Common.Datas;
using Common.SharedObject.Cinemas;

namespace BatchCompletor.MoviesNotes
{
    public class CompletorAllMoviesNotesBuilder : CompletorMoviesNotesBuilder
    {

        public CompletorAllMoviesNotesBuilder(int start, int offset) : base(start, offset)
        {
        }

        protected override IEnumerable<Cinema> GetMovies()
        {
            return MongoContext.Instance.CinemaFactory.GetItems()
                  .OrderByDescending(a => a.Awards.Count)
                  .Skip(Start)
                  .Take(OffSet)
                  .ToList();
        }
    }
}
