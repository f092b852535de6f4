/*
 * Supplies the VOD link completor with the cinemas that GetCinemasByName returns for the fixed
 * title "Star Wars" and that have no VOD entries.
 */
using System.Collections.Generic;
using System.Linq;
using Common.Datas;
using Common.PageParsers;
using Common.SharedObject;
using Common.SharedObject.Cinemas;

namespace BatchCompletor.MoviesVod
{
    public class CompletorVodLinkTestBuilder : CompletorVodLinkMovieBuilder
    {
        public CompletorVodLinkTestBuilder(int start, int offset) : base(start, offset)
        {
        }
        
        protected override List<Cinema> GetMovies()
        {
            // Cinemas whose Vods is null and cinemas whose Vods is empty are both kept. Start and
            // OffSet are not applied to this list.
            List<Cinema> movies = MongoContext.Instance.CinemaFactory.GetCinemasByName("Star Wars")
                        .Where(a => a.Vods == null || !a.Vods.Any()).ToList();

            return movies;
        }
    }
}
