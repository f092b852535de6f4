/*
 * Selects the movies released between one month ago and five months ahead and passes them to the
 * YouTube trailer parser, which searches a trailer for each movie and saves it.
 */
namespace BatchCompletor.MoviesVod.Trailers
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using Common.Datas;
    using Common.SharedObject.Cinemas;

    public class CompletorMovieTrailerBuilder : CompletorBuilder
    {
        #region Constructors and Destructors

        public CompletorMovieTrailerBuilder(int start, int offset)
            : base(start, offset)
        {
        }

        #endregion

        #region Public Methods and Operators

        public override void Compute()
        {
            var movies = this.GetMovies();
            var webPageParser = new YoutubeMovieTrailerWebPageParser(movies);
            webPageParser.Parse();
        }

        #endregion

        #region Methods

        protected List<Cinema> GetMovies()
        {
            // The inherited Start and OffSet are not applied here, so every movie in the release
            // window is loaded. Both bounds are exclusive.
            return MongoContext.Instance.CinemaFactory.GetCollectionQuery()
                     .Where(a => a.ReleaseDate > DateTime.Now.AddMonths(-1) && a.ReleaseDate < DateTime.Now.AddMonths(5)).ToList();
        }

        #endregion
    }
}
