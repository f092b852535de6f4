using System.Collections.Generic;
using System.Linq;
using Common.Datas;
using Common.SharedObject.Cinemas;

namespace BatchCompletor.MoviesVod
{
    public class CompletorVodLinkAllMoviesFactory : CompletorVodLinkMovieFactory
    {
        public CompletorVodLinkAllMoviesFactory(int start, int offset) : base(start, offset)
        {
        }

        protected override List<Cinema> GetMovies()
        {
            // Sorting by SpectatorNote descending makes the start/offset paging pick the
            // best-rated films first; the whole collection is loaded into memory beforehand.
            return MongoContext.Instance.CinemaFactory.GetItems().OrderByDescending(a => a.SpectatorNote).Skip(Start).Take(OffSet).ToList();
        }
    }
}
