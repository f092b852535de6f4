/*
 * Supplies the VOD link builder with movies that have no VOD entry yet, taken with the best
 * spectator note first and paged by Start and OffSet.
 */
namespace BatchCompletor.MoviesVod.Vods
{
    using System.Collections.Generic;
    using System.Linq;

    using BatchCompletor.MoviesSeance;

    using Common.Datas;
    using Common.SharedObject.Cinemas;

    public class CompletorVodLinkAllMoviesNoSetBuilder : CompletorVodLinkMovieBuilder
    {
        public CompletorVodLinkAllMoviesNoSetBuilder(int start, int offset)
            : base(start, offset)
        {
        }
 
        protected override List<Cinema> GetMovies()
        {
            // Both null and empty Vods count as unset. With Start at 20 and OffSet at 10, the 21st
            // to 30th such movies in note order are returned.
            return MongoContext.Instance.CinemaFactory.GetItems().Where(a => a.Vods == null || a.Vods.Any() == false).OrderByDescending(a => a.SpectatorNote).Skip(Start).Take(OffSet).ToList();
        }
    }
}
