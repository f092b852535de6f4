/*
 * Gets movies from the subclass's GetMovies and hands them to YoutubeMovieVodWebPageParser, then
 * runs its Parse.
 */
using System.Collections.Generic;
using System.Linq;
using Common.Datas;
using Common.SharedObject;
using Common.SharedObject.Cinemas;

namespace BatchCompletor.MoviesVod
{
    public abstract class CompletorVodLinkMovieBuilder : CompletorBuilder
    {
        protected CompletorVodLinkMovieBuilder(int start, int offset) : base(start, offset)
        {
        }

        public override void Compute()
        {
            List<Cinema> movies = GetMovies();
            // ToList passes a new list, so adding or removing entries inside the parser does not
            // change movies. The Cinema objects themselves are shared.
            var matcher = new YoutubeMovieVodWebPageParser(movies.ToList());
            matcher.Parse();
        }

        protected abstract List<Cinema> GetMovies();
    }
}
