/*
 * Loads the movies projected during the last three months, windowed by the inherited Start and
 * OffSet, and hands them to the Gaumont seance parser, which cleans old seance folders and then
 * parses each movie.
 */
namespace BatchCompletor.MoviesSeance
{
    using System.Linq;

    using Common.Datas;


    public class CompletorMoviesSeancesFactory : CompletorBuilder
    {
        #region Constructors and Destructors

        public CompletorMoviesSeancesFactory(int start, int offset)
            : base(start, offset)
        {
        }

        #endregion

        #region Public Methods and Operators

        public override void Compute()
        {
            var movies = this.GetMovies();
            var parser = new GaumontMovieSeanceParser(movies);
            parser.Parse();
        }

        #endregion

        #region Methods

        private System.Collections.Generic.List<Common.SharedObject.Cinemas.Cinema> GetMovies()
        {
           // The window runs from three months ago up to now. ToList materialises the query once,
           // because the parser walks the list twice: once to clean and once to parse.
           return MongoContext.Instance.CinemaFactory.GetProjectedMovies(System.DateTime.Now.AddMonths(-3), System.DateTime.Now, Start, OffSet).ToList();
        }

        #endregion
    }
}
