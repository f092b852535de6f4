/*
 * Runs a three-step browser flow on one shared web driver to find the available seats for a single
 * showing. First it opens the site and picks the department and city. Next it finds the film in
 * the cinema, and last it reads the seat details. Each step is a parser built on the same driver,
 * so the steps depend on the page the previous one left and must run in this order. When a step
 * reports an error, its StepError becomes the message, or a placeholder for the second and third
 * steps, and later steps are skipped.
 */
using BatchCompletor.MoviesSeance.Gaumont.Correspondance;
using Evrifen.Service.Utilities;
using NLog;
using OpenQA.Selenium;
using IProviderLogger = Evrifen.Teamcity.Loggers.IProviderLogger;
using TeamcityLogger = Evrifen.Teamcity.Loggers.TeamcityLogger;

namespace BatchCompletor.MoviesSeance.Gaumont
{
    public class GaumontParsing
    {
        private string _message;
        private readonly GaumontParsingRequest _args;
        private readonly IWebDriver _driver;
        private readonly CorrespondanceRoomsHandler _correspondanceRoomsHandler;

        /// <summary>
        /// Stays null unless all three steps succeed; GaumontParsingPerformer treats null as
        /// failure.
        /// </summary>
        public AvailableSeats SeatsNumber;
        public GaumontParsing(
            IWebDriver driver,
            GaumontParsingRequest args,
            CorrespondanceRoomsHandler correspondanceRoomsHandler)
        {
            _args = args;
            _correspondanceRoomsHandler = correspondanceRoomsHandler;
            _driver = driver;
        }

        public void SearchAvailableSeatNumber()
        {
            GaumontParserInitialization init =
                    new GaumontParserInitialization(_driver, _args.Dept, _args.City);

            Logger.Info("------> Initialization and choice department...");
            init.Parse();

            if (init.ErrorHappenned())
            {
                // No placeholder is used for this step, so the message can be empty even though an
                // error occurred.
                _message = init.Request.StepError;
                return;
            }

            //search the film by day
            Logger.Info("------> Search the film...");
            GaumontParserSelectFilm searchFilmInCinema
                  = new GaumontParserSelectFilm(_driver, _args, _correspondanceRoomsHandler);

            searchFilmInCinema.Parse();

            if (searchFilmInCinema.ErrorHappenned())
            {
                _message = !searchFilmInCinema.Request.StepError.IsNullOrEmpty() ? searchFilmInCinema.Request.StepError : "**No message";
                return;
            }

            Logger.Info("------> get seat numbers details...");
            //process to seach the number of seats 
            GaumontParserGetSeatNumber seatParser
                = new GaumontParserGetSeatNumber(
                        _driver,
                        _args,
                        searchFilmInCinema.AvailableSeats);
            seatParser.Parse();

            if (seatParser.ErrorHappenned())
            {
                _message = !seatParser.Request.StepError.IsNullOrEmpty() ? seatParser.Request.StepError : "**No message";
                return;
            }
            SeatsNumber = seatParser.AvailableSeats;
        }

        public string GetMessage()
        {
            // Returns an empty string rather than null when no message was set.
            return !_message.IsNullOrEmpty() ? _message : string.Empty;
        }

        private static readonly IProviderLogger Logger = new TeamcityLogger(LogManager.GetCurrentClassLogger());

    }
}
