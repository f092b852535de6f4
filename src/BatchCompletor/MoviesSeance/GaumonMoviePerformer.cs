/*
 * Fills in seat counts for the Gaumont rooms of a cinema entry over its coming screening days and
 * saves the cinema to MongoContext when a seance reports a change. One ChromeDriver is opened per
 * call to Perform and shared by every GaumontParsingPerformer built inside the loops. Rooms are
 * filtered by name and by a code read from their address before any browsing. Errors are caught
 * and logged per seance and per day, so one failure does not stop the rest.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using BatchCompletor.MoviesSeance.Gaumont;
using Common.Datas;
using Common.SharedObject.Cinemas;
using Evrifen.Service.Utilities;
using Evrifen.Teamcity.Loggers;
using NLog;
using OpenQA.Selenium;
using OpenQA.Selenium.Chrome;

namespace BatchCompletor.MoviesSeance
{
    public class GaumonMoviePerformer
    {
        private static readonly IProviderLogger Logger = new TeamcityLogger(LogManager.GetCurrentClassLogger());
        /// <summary>
        /// Two-character codes a room may have: the first two digits of the five-digit group read
        /// from its address must equal one of these, or the room is skipped.
        /// </summary>
        private readonly List<string> _depts = new List<string>
        {
            "06",
            "13",
            "14",
            "25",
            "26",
            "27",
            "31",
            "33",
            "34",
            "35",
            "38",
            "44",
            "45",
            "49",
            "51",
            "57",
            "59",
            "60",
            "62",
            "67",
            "69",
            "72",
            "73",
            "74",
            "75",
            "76",
            "78",
            "80",
            "83",
            "84",
            "90",
            "92",
            "93",
            "94",
            "95"
        };

        /// <summary>
        /// Needs digits and a comma, then any text, then five digits in the group named value, then
        /// at least one more character; the greedy .+ makes value the last such five-digit run.
        /// Example: "12, rue X 75001 Paris" gives value 75001.
        /// </summary>
        private const string DepPattern = "[0-9]+,s*.+(?<value>[0-9]{5})s*.+";

        public void Perform(Cinema movie)
        {
            using (var driver = new ChromeDriver(System.Configuration.ConfigurationManager.AppSettings["chrome-driver-location"]))
            {
                var isUpdated = false;
                // Only the first three entries in list order dated today or later are handled; the
                // list is not sorted here, so these need not be the three earliest.
                foreach (var day in movie.ProjectingDays.Where(a => a.Date.Date >= DateTime.Today.Date).Take(3))
                {
                    var projectionDay = day.Date.ToString("dddd", new CultureInfo("fr-FR"));
                    Logger.Info($"Date : {projectionDay} - salles de projection : {day.Rooms.Count}");
                    try
                    {
                        // Contains is case-sensitive, so only names holding "Gaumont" exactly as
                        // written pass; an exception here ends only this day's remaining rooms,
                        // because of the try around the loop.
                        foreach (var room in day.Rooms.Where(a => a.Name.Contains("Gaumont")))
                        {
                            if (!Regex.IsMatch(room.Address, DepPattern))
                            {
                                continue;
                            }
                            Logger.Info($"Salle : {room.Name} - formats : {room.Formats.Count}");
                            var depGroup = Regex.Match(room.Address, DepPattern).Groups["value"].Value;
                            // With value 75001 this gives 75, which must appear in _depts.
                            var dept = depGroup.Substring(0, 2);
                            if (_depts.All(b => b != dept))
                            {
                                continue;
                            }

                            foreach (var format in room.Formats)
                            {
                                Logger.Info($"Format : {format.Name} - Seances : {format.Seances.Count}");
                                foreach (var seance in format.Seances)
                                {
                                    try
                                    {
                                        Logger.Info($"Seance : {seance.Time}");
                                        var performer =
                                            new GaumontParsingPerformer(driver,
                                                new GaumontParsingPerformerRequest(movie, day, room, format, seance,
                                                    dept));
                                        Utility.TryAction(() =>
                                        {
                                            try
                                            {
                                                var response = performer.Perform();
                                                // Every seance overwrites isUpdated, so after the
                                                // loops it holds the result of the last seance whose
                                                // Perform returned; the cinema is already saved here
                                                // each time a seance reports a change.
                                                isUpdated = response.IsUpdated;
                                                if (isUpdated)
                                                {
                                                    MongoContext.Instance.CinemaFactory.Update(movie);
                                                }
                                            }
                                            catch (UnhandledAlertException)
                                            {
                                                // The pending browser alert is read, printed and
                                                // accepted so the page can be used again, then a new
                                                // UnhandledAlertException is thrown so the failure
                                                // still leaves the lambda for Utility.TryAction.
                                                var unexpectedAlert = driver.SwitchTo().Alert();
                                                Console.WriteLine(unexpectedAlert.Text);
                                                unexpectedAlert.Accept();
                                                throw new UnhandledAlertException();
                                            }
                                        }, 3);
                                    }
                                    catch (Exception e)
                                    {
                                        Logger.Error(e.ToString());
                                    }
                                }
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        Logger.Error(e.ToString());
                    }
                }
                //On met à jour Cinema si un changement a eu lieu
                if (isUpdated)
                {
                    MongoContext.Instance.CinemaFactory.Update(movie);
                }
            }
        }
    }
}
