/*
 * Notes job that takes the movies chosen by a subclass. It hands a copy of that list to
 * GoogleMovieWebPageParser, whose Parse does the work.
 */
using System.Linq;
using Common.SharedObject;
using Common.SharedObject.Cinemas;
using Common.Datas;

namespace BatchCompletor.MoviesNotes
{
    public abstract class CompletorMoviesNotesFactory : CompletorFactory
    {
        protected abstract System.Collections.Generic.List<Cinema> GetMovies();

        protected CompletorMoviesNotesFactory(int start, int offset) : base(start, offset)
        {
        }
        
        public override void Compute()
        {
            var movies = GetMovies();
            var webPageParser = new GoogleMovieWebPageParser(movies.ToList());
            webPageParser.Parse();
        }
    }
}
