/*
 * Fixed-query variant of the VOD link job. It ignores Start and OffSet and works on the movies
 * returned by a name lookup.
 */
using System.Linq;
using Common.SharedObject.Cinemas;
using Common.Datas;

namespace BatchCompletor.MoviesVod
{
    public class CompletorVodLinkTestFactory : CompletorVodLinkMovieFactory
    {
        public CompletorVodLinkTestFactory(int start, int offset) : base(start, offset)
        {
        }

        protected override System.Collections.Generic.List<Cinema> GetMovies()
        {
            // Only matches whose Vods is null or empty are kept, so movies that already have links
            // are skipped.
            var moviesProjected = MongoContext.Instance.CinemaFactory
                .GetCinemasByName("Star Wars")
                .Where(a => a.Vods == null || a.Vods.Any() == false)
                .ToList();
            return moviesProjected;
        }
    }
}
