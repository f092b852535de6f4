/*
 * Walks the site from the film list to a seance's booking page. It gathers new and showing film
 * links and opens the requested film. Next it checks for the wanted date, projection and room and
 * picks the seance block for that date and projection. Finally it opens the link whose text
 * contains the seance hour. Each step returns early once ErrorHappenned is true, and a failed
 * lookup marks the step as failed with a warning. The final URL is saved in AvailableSeats.Link
 * for the seat-counting step.
 */
#region

using System;
using System.Linq;
using BatchCompletor.MoviesSeance.Gaumont.Correspondance;
using BatchCompletor.MoviesSeance.ParserAction;
using Common.PageParsers;
using Evrifen.Service.Utilities;
using HtmlAgilityPack;
using MoreLinq;
using OpenQA.Selenium;


#endregion

namespace BatchCompletor.MoviesSeance.Gaumont
{
public class GaumontParserSelectFilm : WebParserAction
{
	private readonly GaumontParsingRequest _args;
	private readonly CorrespondanceRoomsHandler _correspondanceRoomsHandler;
	private HtmlNodeCollection _films;
	public readonly AvailableSeats AvailableSeats;

	public GaumontParserSelectFilm(IWebDriver driver, GaumontParsingRequest args, CorrespondanceRoomsHandler correspondanceRoomsHandler) : base(driver)
	{
		this._args = args;
		this._correspondanceRoomsHandler = correspondanceRoomsHandler;
		// Starts as an empty collection, so SearchFilm can still search it when no new films are
		// found.
		this._films = new HtmlNodeCollection(this.PageResult);
		this.AvailableSeats = new AvailableSeats();
	}

	public override void Parse()
	{
		WebPageParser.Logger.Info("--------->retrieve all the available films");
		this.GetAllfilms();
		WebPageParser.Logger.Info("--------->find the wanted film");
		this.SearchFilm();
		// Called after SearchFilm navigates and before the lookups on the film page.
		this.SetPageResult(this.Driver);
		this.WaitAllThingsLoaded(this.Driver, "//div[@class='film']//div[@class='top_gauche']");
		WebPageParser.Logger.Info("--------->go to the reservation page");
		this.GoToSceanceReservation();
	}

	private void GoToSceanceReservation()
	{
		if (this.ErrorHappenned()) return;

		var sceanceNode = this.GetSeanceNode();

		if (sceanceNode == null) return;

		this.WaitAllThingsLoaded(this.Driver, "//a[@class='bulle-horaire']");

		var times = sceanceNode.SelectNodes("./ul/li/a[@class='bulle-horaire']");
		if (times == null)
		{
			WebPageParser.Logger.Warning("Seances not found");
			this.Request.StepSucceed = false;
		}
		else
		{
			WebPageParser.Logger.Info("--------->find seance");
			var wantedTime =
				times.FirstOrDefault(node => node.InnerText.Contains(this._args.SeanceHour));

			if (wantedTime == null || wantedTime.GetAttributeValue("href", "") == "")
			{
				WebPageParser.Logger.Warning(
					$"Seance for {this._args.Date:dd/MM/yyyy} and the projection {this._args.FilmProjectionType} at {this._args.SeanceHour} not found");
				this.Request.StepSucceed = false;
			}
			else
			{
				this.Driver.Navigate().GoToUrl(wantedTime.GetAttributeValue("href", ""));

				// Only the older booking page gets its HTML reloaded and a wait on the booking
				// banner; the app page is left as it is.
				if (Utility.FindElementIfExists(this.Driver, By.TagName("cgp-front-app")) == null)
				{
					this.SetPageResult(this.Driver);
					this.WaitAllThingsLoaded(this.Driver, "//div//div[@class='bandeau_resa']");
				}

				// The URL is recorded for both kinds of page.
				this.AvailableSeats.Link = this.Driver.Url;
			}
		}
	}

	private HtmlNode GetSeanceNode()
	{
		if (this.ErrorHappenned()) return null;

		var wantedRoom = this.GetWantedRoom();
		if (wantedRoom == null) return null;

		var allSeances = wantedRoom.SelectNodes("./li/ul/li");
		if (allSeances == null)
		{
			WebPageParser.Logger.Warning("Seances not found");
			this.Request.StepSucceed = false;
			return null;
		}

		foreach (var seance in allSeances)
		{
			// The seance block's id must equal exactly "sceance-reserver_", plus the date as
			// yyyy-MM-dd, an underscore and the projection type with spaces removed. For example,
			// a type "X Y" gives the suffix "_XY".
			if (
				seance.GetAttributeValue("id", "") !=
				$"sceance-reserver_{this._args.Date:yyyy-MM-dd}_{this._args.FilmProjectionType.Replace(" ", string.Empty)}")
				continue;

			return seance;
		}

		WebPageParser.Logger.Warning(
			$"Seances for the date {this._args.Date} and projection {this._args.FilmProjectionType} not found");
		this.Request.StepSucceed = false;
		return null;
	}

	private HtmlNode GetWantedRoom()
	{
		if (!this.HasWantedDate() || !this.HasChoosenProjection()) return null;

		var rooms = this.FindNode("//li[@class='sceance-cin']");
		if (rooms == null)
		{
			this.Request.StepError = "Room List node not found";
			this.Request.StepSucceed = false;
			return null;
		}

		// Every listed room name is passed to GaumontRoomsCollector before matching, whether or
		// not it matches.
		rooms.ForEach(a => GaumontRoomsCollector.AddRoom(a.InnerText.InnerTextCleaner()));

		foreach (var room in rooms)
		{
			// The first room whose lowercased text contains the trimmed, lowercased correspondence
			// name for the request's room is chosen.
			if (!room.InnerText.ToLower()
				.Contains(this._correspondanceRoomsHandler.GetGaumontCorrespondance(this._args.Room).Trim().ToLower()))
				continue;

			// The parent is returned because GetSeanceNode looks for seance blocks as ./li/ul/li
			// under it, beside the room item.
			return room.ParentNode;
		}

		WebPageParser.Logger.Warning("Wanted room not found");
		this.Request.StepSucceed = false;
		return null;
	}

	private bool HasChoosenProjection()
	{
		if (this.ErrorHappenned()) return false;

		var choosenProjections =
			this.FindNode(
				"//div[@class='tt-rubrique-foot-film']//div[@id='projections']//select[@id='select_projections']");
		if (choosenProjections == null)
		{
			WebPageParser.Logger.Warning("Projections list node not found");
			this.Request.StepSucceed = false;
			return false;
		}

		// Here underscores in the projection type become spaces, while GetSeanceNode removes
		// spaces. Both forms of the same value must therefore appear on the page.
		if (choosenProjections.Any(
			proj =>
				Utility.RemoveBlankSpace(proj.InnerText)
					.Contains(this._args.FilmProjectionType.Replace("_", " "))))
			return true;
		WebPageParser.Logger.Warning("Wanted projection not found");
		this.Request.StepSucceed = false;
		return false;
	}

	private bool HasWantedDate()
	{
		if (this.ErrorHappenned()) return false;

		this.WaitAllThingsLoaded(this.Driver, "//ul[@class='sceance-horaire']");

		var dates =
			this.FindNode(
				"//div[@class='tt-rubrique-foot-film']//div[@class='form-fiche-film']//select[@id='select_dates']//option");
		if (dates == null)
		{
			WebPageParser.Logger.Warning("Dates sceance list node not found");
			this.Request.StepSucceed = false;
			return false;
		}

		// Each option must carry a class attribute. Attributes["class"] is null for an option that
		// lacks one, and the lambda then throws.
		if (dates.Any(date => date.Attributes["class"].Value.Contains(this._args.Date.ToString("yyyy-MM-dd"))))
		{
			return true;
		}
		WebPageParser.Logger.Warning("Wanted date not found");
		this.Request.StepSucceed = false;
		return false;
	}

	private void GetAllfilms()
	{
		if (this.ErrorHappenned()) return;

		var newFilms = this.FindNode("//div[@id='viewAllFilms']//div[@class='left']//ul[@class='newFilmList']//li//a");
		// New films replace the initial empty collection, and showing films are then appended to
		// it.
		if (newFilms != null) this._films = newFilms;

		var relFilms =
			this.FindNode("//div[@id='viewAllFilms']//div[@class='right']//ul[@class='showingFilmList']//li//a");
		if (relFilms != null)
		{
			foreach (var film in relFilms)
				this._films.Append(film);
		}

		// Showing films alone are enough. Otherwise at least one new film is needed.
		if (relFilms != null || this._films != null && this._films.Count > 0) return;
		WebPageParser.Logger.Warning("No films found");
		this.Request.StepSucceed = false;
	}

	private void SearchFilm()
	{
		if (this.ErrorHappenned()) return;

		// Dashes in the film name become colons before the case-insensitive substring search, e.g.
		// "title - part" looks for "title : part".
		var film =
			this._films.FirstOrDefault(
				node => node.InnerText.ToLower().Contains(this._args.FilmName.ToLower().Replace("-", ":")));

		if (film == null || film.GetAttributeValue("href", "") == "")
		{
			WebPageParser.Logger.Warning("Wanted film not found");
			this.Request.StepSucceed = false;
		}
		else
			this.Driver.Navigate().GoToUrl(film.GetAttributeValue("href", ""));
	}
}
}
