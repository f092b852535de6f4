/*
 * Checks whether a single showing is still worth querying, maps its format to a Gaumont projection
 * type, runs GaumontParsing on the shared driver, and copies any seat figures found back onto the
 * request's Seance. The seat data reaches the caller by changing the request's Seance object. The
 * response only says whether that happened. Showings that are too soon, and formats with no
 * mapping, return the response with IsUpdated still false.
 */
using System;
using Common.SharedObject.Cinemas;
using Evrifen.Service.Utilities;
using NLog;
using BatchCompletor.MoviesSeance.Gaumont.Correspondance;
using OpenQA.Selenium;
using IProviderLogger = Evrifen.Teamcity.Loggers.IProviderLogger;
using TeamcityLogger = Evrifen.Teamcity.Loggers.TeamcityLogger;

namespace BatchCompletor.MoviesSeance.Gaumont
{
    public class GaumontParsingPerformer
    {
        private readonly GaumontParsingPerformerRequest _request;
        private readonly GaumontParsingPerformerResponse _response;
        private readonly IWebDriver _driver;
        private readonly CorrespondanceRoomsHandler _correspondanceRoomsHandler;


        public GaumontParsingPerformer(
            IWebDriver driver,
            GaumontParsingPerformerRequest request,
            CorrespondanceRoomsHandler correspondanceRoomsHandler)
        {
            _driver = driver;
            _request = request;
            _correspondanceRoomsHandler = correspondanceRoomsHandler;
            _response = new GaumontParsingPerformerResponse();
        }


        public GaumontParsingPerformerResponse Perform()
        {
            // Only the part before the first colon is used as the hour, so "14:30" gives 14. A
            // time with no number in that position makes int.Parse throw.
            var time = _request.Seance.Time.Split(':')[0];
            var hour = int.Parse(time);
            // Showings today are skipped unless their hour is at least one past the current hour.
            // At 13:40 the limit is 14, so a 13:50 showing (hour 13) is skipped and a 14:05
            // showing is kept. Showings on any other date are not filtered here.
            if (_request.Day.Date.Date == DateTime.Now.Date && hour < DateTime.Now.Hour + 1) return _response;

            //the projection type
            var type = ProjectionType.GetItem(_request.Format.Name);
            // An empty result means no known version label was found in the format name.
            if (type.IsNullOrEmpty())
            {
                Logger.Error($"Correspondance no found for {_request.Format.Name}");
                return _response;
            }
                

            // The request always asks for one seat under a fixed user name, and Password is left
            // unset.
            var gaumontParser = new GaumontParsing(
                    _driver,
                    new GaumontParsingRequest
                    {
                        Room = _request.Room.Name,
                        Dept = _request.Dept,
                        City = _request.City,
                        Date = _request.Day.Date,
                        FilmName = _request.Movie.Name,
                        FilmId = _request.Movie.Id,
                        FilmProjectionType = type,
                        SeanceHour = _request.Seance.Time,
                        UserName = "user@mail.example",
                        SeatNumber = 1
                    },
                    _correspondanceRoomsHandler);

            gaumontParser.SearchAvailableSeatNumber();

            //search
            Logger.Info("Search available seat with argument:");
            Logger.Info($"Room : {_request.Room.Name}");
            Logger.Info($"Department : {_request.Dept}");
            Logger.Info($"Day : {_request.Day.Date}");
            Logger.Info($"Movie Name : {_request.Movie.Name}");
            Logger.Info($"Movie Id : {_request.Movie.Id}");
            Logger.Info($"Projection Type : {type}");

            // SeatsNumber is set only when every parsing step succeeded. Otherwise the step's
            // message is logged instead.
            if (gaumontParser.SeatsNumber != null)
            {
                _request.Seance.GlobalSeatNumber = gaumontParser.SeatsNumber.GlobalSeatNumber;
                _request.Seance.StandardSeatNumber = gaumontParser.SeatsNumber.StandardSeatNumber;
                _request.Seance.DuoSeatNumber = gaumontParser.SeatsNumber.DuoSeatNumber;
                _request.Seance.ImageUrl = gaumontParser.SeatsNumber.SeanceImageUrl;
                _request.Seance.TotalPlaceNumber = gaumontParser.SeatsNumber.TotalPlaceNumber;
                _request.Seance.Link = gaumontParser.SeatsNumber.Link;

                _response.IsUpdated = true;
                Logger.Info("With success");
            }
            else
            {
                Logger.Error("With echec");
                Logger.Info(gaumontParser.GetMessage());
            }
            return _response;

        }

        private static readonly IProviderLogger Logger = new TeamcityLogger(LogManager.GetCurrentClassLogger());
    }
}
