/*
 * Runs seance parsing for a list of cinema movies. It first clears old seance folders on the FTP
 * server through MovieSeanceFolderCleaner. It then takes at most the first 50 movies, splits them
 * into groups of numberItems, and runs the movies of each group in parallel tasks that call one
 * shared GaumonMoviePerformer. Each group is awaited before the next starts, so with numberItems
 * at 1 the movies are parsed one after another. A failure on one movie is logged and the rest
 * still run. LocalTest runs a single hard-coded seat search through a Chrome driver.
 */
namespace BatchCompletor.MoviesSeance
{
    using System;
    using System.Collections.Generic;
    using System.Configuration;
    using System.Linq;
    using System.Threading.Tasks;

    using BatchCompletor.MoviesSeance.Gaumont;

    using Common.PageParsers;
    using Common.SharedObject.Cinemas;

    using Evrifen.Teamcity.Loggers;

    using NLog;

    using OpenQA.Selenium.Chrome;

    public class GaumontMovieSeanceParser : IMovieSeanceParser
    {
        #region Static Fields

        private static readonly IProviderLogger Logger = new TeamcityLogger(LogManager.GetCurrentClassLogger());

        #endregion

        #region Fields

        private readonly IList<Cinema> _movies;

        /// <summary>
        /// This one performer instance is shared by every task, so with more than one movie per
        /// group Perform runs on it concurrently.
        /// </summary>
        private readonly Gaumont.GaumonMoviePerformer _moviePerformer;

        #endregion

        #region Constructors and Destructors

        public GaumontMovieSeanceParser(IList<Cinema> movies)
        {
            this._movies = movies;
            this._moviePerformer = new Gaumont.GaumonMoviePerformer();
        }

        #endregion

        #region Public Methods and Operators

        public void Parse()
        {
            // Cleaning covers the whole movie list, not only the 50 that are parsed, and it
            // finishes before any parsing starts.
            var movieSeanceFolderCleaner = new MovieSeanceFolderCleaner(this._movies);
            movieSeanceFolderCleaner.Clean();
            // Number of worker, default min 1
            var numberItems = 1;
            // Movies are grouped by integer division of their index. With numberItems at 1,
            // indexes 0, 1 and 2 give keys 0, 1 and 2, so each group holds one movie. With
            // numberItems at 3, indexes 0 to 2 would share key 0 and indexes 3 to 5 key 1.
            var grouped = this._movies.Take(50).Select((movie, index) => new { movie, index }).GroupBy(g => g.index / numberItems, i => i.movie);

            foreach (var items in grouped)
            {
                var tasks = new Task[items.Count()];
                for (var i = 0; i < tasks.Length; i++)
                {
                    // Copies the loop index so that each lambda keeps its own value; a lambda that
                    // captured i would read whatever value the loop had reached when the task ran.
                    var i1 = i;
                    // i is passed as the task state, but the lambda reads i1 instead.
                    tasks[i] = Task.Factory.StartNew(
                        obj =>
                        {
                            try
                            {
                                Logger.Info($"Parse {items.ElementAt(i1).Name}...");
                                this._moviePerformer.Perform(items.ElementAt(i1));
                                Logger.Info($"{items.ElementAt(i1).Name} parsed");
                            }
                            catch (Exception exception)
                            {
                                Logger.Error($"Error : {exception.ToString()}");
                            }
                        },
                        i);
                }

                // Blocks until the whole group has finished. Each task catches its own exceptions,
                // so WaitAll does not throw because a movie failed.
                Task.WaitAll(tasks);
            }
        }

        #endregion

        #region Methods

        private void LocalTest()
        {
            // The driver path comes from the chrome-driver-location app setting, and the using
            // block disposes the driver when the search ends.
            using (var driver = new ChromeDriver(ConfigurationManager.AppSettings["chrome-driver-location"], ChromeOptionsProvider.GetChromeOptions()))
            {
                var request = new GaumontParsingRequest
                                  {
                                      Room = "Pathé La Villette",
                                      Dept = "75",
                                      Date = new DateTime(2017, 9, 10),
                                      FilmName = "La Planète des Singes - Suprématie",
                                      FilmProjectionType = "VF",
                                      SeanceHour = "19:00",
                                      UserName = "test.user@mail.example",
                                      SeatNumber = 1
                                  };
                // The room-name mapping file is given as a relative path, so it is resolved
                // against the working directory.
                var correspondanceRoomsHandler = new Gaumont.Correspondance.CorrespondanceRoomsHandler(@"MoviesSeance\Gaumont\Correspondance\RoomsCorrespondanceName.xml");

                var gaumontParsing = new GaumontParsing(driver, request, correspondanceRoomsHandler);
                gaumontParsing.SearchAvailableSeatNumber();

                if (gaumontParsing.SeatsNumber == null)
                {
                    gaumontParsing.ToString();
                }
            }
        }

        #endregion
    }
}
