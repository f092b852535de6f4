/*
 * Picks one page of movies that have no VOD links, highest spectator note first, for the YouTube
 * VOD link job.
 */
using System.Linq;
using Common.Datas;
using Common.SharedObject;
using Common.SharedObject.Cinemas;

namespace BatchCompletor.MoviesVod
{
    public class CompletorVodLinkAllMoviesNoSetFactory : CompletorVodLinkMovieFactory
    {
        public CompletorVodLinkAllMoviesNoSetFactory(int start, int offset) : base(start, offset)
        {
        }

        /// <summary>
        /// Start is how many movies are skipped and OffSet is the page size. With Start 100 and
        /// OffSet 50, ranks 101 to 150 are returned.
        /// </summary>
        protected override System.Collections.Generic.List<Cinema> GetMovies() =>
            MongoContext.Instance.CinemaFactory
                .GetItems()
                .Where(a => a.Vods == null || a.Vods.Any() == false)
                .OrderByDescending(a => a.SpectatorNote)
                .Skip(Start)
                .Take(OffSet)
                .ToList();
    }
}
