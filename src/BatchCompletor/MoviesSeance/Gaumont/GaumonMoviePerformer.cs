/*
 * Drives one Chrome session through the next two upcoming projecting days of a cinema and runs a
 * GaumontParsingPerformer for every seance of every format. Each room is first filtered by the
 * correspondence file, the address pattern and the postcode prefix list. Rooms that pass get a
 * department prefix and a city derived from their address, and both go into the parsing request.
 * When a seance reports an update, the cinema is written through MovieBatchUpdater, and it is
 * written once more after all dates if the last result was an update. Failures of a single seance
 * or of a whole date are logged and processing continues.
 */
#region

using System;
using System.Collections.Generic;
using System.Configuration;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using BatchCompletor.MoviesSeance.Gaumont.Correspondance;
using Common.PageParsers;
using Common.SharedObject.Cinemas;
using Common.Updaters.Movies;
using Evrifen.Service.Utilities;
using Evrifen.Teamcity.Loggers;
using NLog;
using OpenQA.Selenium;
using OpenQA.Selenium.Chrome;
using OpenQA.Selenium.Remote;

#endregion

namespace BatchCompletor.MoviesSeance.Gaumont
{
public class GaumonMoviePerformer
{
	/// <summary>
	/// The dept group captures exactly five digits, and the city group takes the rest of the
	/// address after them.
	/// </summary>
	private const string AdressPattern = "[0-9]+,s*.+(?<dept>[0-9]{5})(?<city>s*.+)";
	private const string CityPattern = "";
	private static readonly IProviderLogger Logger = new TeamcityLogger(LogManager.GetCurrentClassLogger())
	;
	private readonly CorrespondanceRoomsHandler _correspondanceRoomsHandler;
	/// <summary>
	/// Only rooms whose postcode starts with one of these two-digit prefixes are processed.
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
		"95",
	}
	;

	public GaumonMoviePerformer()
	{
		this._correspondanceRoomsHandler = new CorrespondanceRoomsHandler("MoviesSeance\\Gaumont\\Correspondance\\RoomsCorrespondanceName.xml");
	}

	public void Perform(Cinema movie)
	{
		using (var driver = new ChromeDriver(ConfigurationManager.AppSettings["chrome-driver-location"], ChromeOptionsProvider.GetChromeOptions()))
		{
			var isUpdated = false;

			// Days are filtered to today or later, and the first two in list order are kept.
			foreach (var date in movie.ProjectingDays.Where(a => a.Date.Date >= DateTime.Today.Date).Take(2).ToList())
			{
				var name = date.Date.ToString("dddd", new CultureInfo("fr-FR"));
				Logger.Info($"Date : {name} - salles de projection : {date.Rooms.Count}");

				try
				{
					foreach (var room in date.Rooms)
					{
						string dept;
						if (!this._correspondanceRoomsHandler.Exists(room.Name)) continue;

						if (!Regex.IsMatch(room.Address, AdressPattern)) continue;
						Logger.Info($"Salle : {room.Name} - formats : {room.Formats.Count}");

						var tdept = Regex.Match(room.Address, AdressPattern).Groups["dept"].Value.Trim();
						// The prefix is the first two digits of the five-digit match, e.g. 69003
						// gives "69".
						dept = tdept.Substring(0, 2);

						if (this._depts.All(b => b != dept)) continue;

						var city = Regex.Match(room.Address, AdressPattern).Groups["city"].Value.Trim();
						if (!city.IsNullOrEmpty())
						{
							// Strips a trailing arrondissement part, e.g. "Lyon 3e arrondissement"
							// becomes "Lyon".
							if (Regex.IsMatch(city, "(?<city>s*.+) [0-9]+e arrondissement"))
								city = Regex.Match(city, "(?<city>s*.+) [0-9]+e arrondissement").Groups["city"].Value
									.Trim();
						}
						else
						{
							Logger.Error($"No city in room address");
							continue;
						}

						if (city == "Ivry-sur-Seine") city = "Ivry";

						foreach (var format in room.Formats)
						{
							Logger.Info($"Format : {format.Name} - Seances : {format.Seances.Count}");

							foreach (var seance in format.Seances)
							{
								try
								{
									Logger.Info($"Seance : {seance.Time}");
									var performer = new GaumontParsingPerformer(driver,
										new GaumontParsingPerformerRequest(movie, date, room, format, seance, dept, city),
										this._correspondanceRoomsHandler);

									Utility.TryAction(() =>
									{
										try
										{
											var response = performer.Perform();

											// Each seance overwrites isUpdated, so it holds the
											// latest result. The update after the date loop runs
											// only when that last result was true.
											isUpdated = response.IsUpdated;

											if (isUpdated)
											{
												var batchUpdater = new MovieBatchUpdater();
												batchUpdater.Update(movie);
											}
										}
										catch (UnhandledAlertException)
										{
											// The open alert is read, written to the console and
											// accepted so the browser can continue. The exception
											// is then rethrown to Utility.TryAction.
											var alert = driver.SwitchTo().Alert();
											Console.WriteLine(alert.Text);
											alert.Accept();
											throw new UnhandledAlertException();
										}
									}, 3);
								}
								catch (Exception ex)
								{
									Logger.Error(ex.ToString());
								}
							}
						}
					}
				}
				catch (Exception ex)
				{
					// An exception outside a seance's own try block skips only the remaining rooms
					// of this date.
					Logger.Error(ex.ToString());
				}
			}

			if (isUpdated)
			{
				var batchUpdater = new MovieBatchUpdater();
				batchUpdater.Update(movie);
			}
		}
	}
}
}
