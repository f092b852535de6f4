/*
 * Loads cinemas releasing within a window around today and passes them to a trailer page parser,
 * which does all the trailer work.
 */
using System;
using System.Collections.Generic;
using Common.SharedObject.Cinemas;
using Common.Datas;

using System.Linq;
namespace BatchCompletor.MoviesVod.Trailers
{
    public class CompletorTrailerBuilder : CompletorBuilder
    {
        public CompletorTrailerBuilder(int start, int offset) : base(start, offset)
        {
        }

        public override void Compute()
        {
            var movies = GetMovies();
            var parser = new YoutubeMovieTrailerWebPageParser(movies.ToList());
            parser.Parse();
        }

        protected List<Cinema> GetMovies()
        {
            // Both bounds are exclusive and computed from local time when the query is built, so a
            // film released exactly one month ago is left out.
            return
                MongoContext.Instance.CinemaFactory.GetCollectionQuery()
                    .Where(
                        a =>
                            a.ReleaseDate > DateTime.Now.AddMonths(-1) &&
                            a.ReleaseDate < DateTime.Now.AddMonths(5)).ToList();
        }
    }
}
