/*
 * Counts seats on the older booking page. It opens the seat-number select and moves on to the
 * seating plan through whichever button is present. After a fixed two-second wait, it tallies the
 * plan's seat items into AvailableSeats by their class and rel attributes, then takes a screenshot
 * of the plan.
 */
#region

using System.Linq;
using System.Threading;
using Common.PageParsers;
using Evrifen.Service.Utilities;
using HtmlAgilityPack;
using OpenQA.Selenium;

#endregion

namespace BatchCompletor.MoviesSeance.Gaumont
{
public class StandardSeatsNumberParser : SeatsNumberParser
{
	public StandardSeatsNumberParser(IWebDriver driver, GaumontParsingRequest request, AvailableSeats availableSeats)
		: base(driver, request, availableSeats)
	{
	}

	public override void Parse()
	{
		if (this.ErrorHappenned()) return;

		var listPlaces = this.FindNode("//select[@id='nbPlace']/option");
		if (listPlaces == null)
		{
			this.Request.StepSucceed = false;
			WebPageParser.Logger.Warning("Can't select seat number");
		}
		else
		{
			this.Driver.FindElement(By.Id("nbPlace")).Click();

			// The check uses Contains on the option's text value, so a SeatNumber of 1 also
			// matches an option "10". When any option matches, item "1" is selected.
			if (listPlaces.Any(
				place =>
					place.GetAttributeValue("value", "")
						.Contains(this.GaumontRequest.SeatNumber.ToString())))
			{
				this.SelectItem("nbPlace", "1");
			}

			this.WaitAllThingsLoaded(this.Driver,
				"//button[@rel='pageChoixPlace'] | //div[@class='blockForm']//div[@class='fleche_right']");

			var plan =
				Utility.FindElementIfExists(this.Driver,
					By.XPath("//button[@rel='pageChoixPlace']"));

			// The plan button is tried first, then the arrow. With neither present, the step fails
			// and nothing is counted.
			if (plan != null) plan.Click();
			else
			{
				var click =
						Utility.FindElementIfExists(this.Driver,
									By.XPath("//div[@class='blockForm']//div[@class='fleche_right']"));
				if (click != null) click.Click();
				else
				{
					this.Request.StepSucceed = false;
					WebPageParser.Logger.Warning(
						"Not possible to shoose seat.\nAt least the wanted seat number is available");
					return;
				}
			}

			Thread.Sleep(2000);

			var seats = this.FindNode("//div[@class='blockGeneralPlacement']//ul[@class='programmationSeatingList programmationMapList ']/li/ul/li");

			if (seats == null)
			{
				this.Request.StepSucceed = false;
				WebPageParser.Logger.Warning("Can't retrieve the seats number");
			}
			else
			{
				foreach (var seat in seats)
				{
					// Enabled seats count toward the total, enabled seats that are not locked are
					// free, and free seats whose rel contains "_duo" are duo. Example: 8 enabled
					// seats, 2 of them locked and 1 free duo, gives Total 8, Global 6, Duo 1,
					// Standard 5.
					if(seat.GetAttributeValue("class", "").Contains("enabled")) this.AvailableSeats.TotalPlaceNumber++;

					if (seat.GetAttributeValue("class", "").Contains("locked")
						|| !seat.GetAttributeValue("class", "").Contains("enabled")) continue;

					this.AvailableSeats.GlobalSeatNumber++;

					if (!seat.GetAttributeValue("rel", "").Contains("_duo")) continue;
					this.AvailableSeats.DuoSeatNumber++;
				}

				this.AvailableSeats.StandardSeatNumber = this.AvailableSeats.GlobalSeatNumber - this.AvailableSeats.DuoSeatNumber;
				this.SetSreenShort(this.Driver, this.Driver.FindElement(By.Id("programmationSeatingMapBig")));
			}
		}
	}
}
}
