/*
 * Fills in seat counts for one seance using the caller's Selenium driver. Perform skips seances
 * for today that start in the current hour or earlier, and formats with no mapped projection type.
 * Otherwise it runs GaumontParsing and copies the seat numbers onto the seance object from the
 * caller's cinema, marking the response as updated.
 */
using System;
using System.Linq;
using BatchCompletor.MoviesSeance.Gaumont;
using Common.Datas;
using Common.SharedObject;
using Common.SharedObject.Cinemas;
using Evrifen.Service.Utilities;
using Evrifen.Teamcity.Loggers;
using NLog;
using OpenQA.Selenium;
using OpenQA.Selenium.Chrome;
using OpenQA.Selenium.Support.UI;

namespace BatchCompletor.MoviesSeance
{
    public class GaumontParsingPerformer
    {
        private readonly GaumontParsingPerformerRequest _request;
        private readonly GaumontParsingPerformerResponse _response;
        private readonly IWebDriver _driver;
        
        private static readonly IProviderLogger Logger = new TeamcityLogger(LogManager.GetCurrentClassLogger());

        public GaumontParsingPerformer(IWebDriver driver, GaumontParsingPerformerRequest request)
        {
            _driver = driver;
            _request = request;
            _response = new GaumontParsingPerformerResponse();
        }

        public GaumontParsingPerformerResponse Perform()
        {
            /// Si l'heure d'une séance est inférieure à l'heure actuelle on ne traite pas
            var from = _request.Seance.Time.Split(':')[0];
            // Only the hour part is compared, and only for today: at 14:20 a 15:00 seance passes
            // (15 < 15 is false) while 14:45 is skipped. int.Parse throws if the text before ':'
            // is not a number.
            if (_request.Day.Date.Date == DateTime.Now.Date)
            {
                if (int.Parse(from) < DateTime.Now.Hour + 1)
                {
                    return _response;
                }
            }
            /// On recherche la traduction de l'API pour la projection
            var name = Gaumont.ProjectionType.GetItem(_request.Format.Name);
            // A format without a mapped name is logged, and the response comes back with IsUpdated
            // still false.
            if (name.IsNullOrEmpty())
            {
                Logger.Error($"Correspondance no found for {_request.Format.Name}");
                return _response;
            }

            /// On scrappe les donnees d'arrivées des séances
            var gaumontRequest = new GaumontParsingRequest
            {
                Room = _request.Room.Name,
                Dept = _request.Dept,
                Date = _request.Day.Date,
                FilmName = _request.Movie.Name,
                FilmProjectionType = name,
                SeanceHour = _request.Seance.Time,
                UserName = "jane.doe@mail.example",
                SeatNumber = 1
            };
            var parser = new GaumontParsing(_driver, gaumontRequest, new Gaumont.Correspondance.CorrespondanceRoomsHandler(@"MoviesSeance\Gaumont\Correspondance\RoomsCorrespondanceName.xml"));
            parser.SearchAvailableSeatNumber();
            // A null SeatsNumber means the search found no counts; the parser's message is logged
            // and the seance is left unchanged.
            if (parser.SeatsNumber != null)
            {
                // These writes change the Seance held in the caller's cinema, which the caller
                // then saves.
                _request.Seance.GlobalSeatNumber = parser.SeatsNumber.GlobalSeatNumber;
                _request.Seance.StandardSeatNumber = parser.SeatsNumber.StandardSeatNumber;
                _request.Seance.DuoSeatNumber = parser.SeatsNumber.DuoSeatNumber;
                _response.IsUpdated = true; 
            }
            else
            {
                Logger.Info(parser.GetMessage());
            }

            return _response;
        }
    }
}
