/*
 * VOD link job that takes the movies chosen by a subclass. It hands a copy of that list to
 * YoutubeMovieVodWebPageParser, whose Parse does the work.
 */
using System.Linq;
using Common.SharedObject.Cinemas;

namespace BatchCompletor.MoviesVod
{
    public abstract class CompletorVodLinkMovieFactory : CompletorFactory
    {
        protected abstract System.Collections.Generic.List<Cinema> GetMovies();

        protected CompletorVodLinkMovieFactory(int start, int offset) : base(start, offset)
        {
        }

        public override void Compute()
        {
            var movies = GetMovies();
            var webPageParser = new YoutubeMovieVodWebPageParser(movies.ToList());
            webPageParser.Parse();
        }
    }
}
