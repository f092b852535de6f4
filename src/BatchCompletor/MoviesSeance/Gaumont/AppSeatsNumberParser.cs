/*
 * Counts seats on the app version of the booking page. It waits for the seating-plan container,
 * reads the file name of each seat cell's image and adds the tallies into the shared
 * AvailableSeats, then takes a screenshot of the seat table. A missing container marks the step as
 * failed and nothing is counted.
 */
#region

using Common.PageParsers;
using Evrifen.Service.Utilities;
using OpenQA.Selenium;

#endregion

namespace BatchCompletor.MoviesSeance.Gaumont
{
	public class AppSeatsNumberParser : SeatsNumberParser
	{
		public AppSeatsNumberParser(IWebDriver driver, GaumontParsingRequest request, AvailableSeats availableSeats) : base(driver, request, availableSeats)
		{
		}
		public override void Parse()
		{
			this.WaitAllThingsLoaded(this.Driver, "//booking-seating-map-component//div[contains(@class, 'plan-container')]");

			var containerElt =
				Utility.FindElementIfExists(this.Driver, By.XPath("//booking-seating-map-component//div[contains(@class, 'plan-container')]"));

			if (containerElt == null)
			{
				WebPageParser.Logger.Error("plan-container div doesn't exist in app page");
				this.Request.StepSucceed = false;
			}
			else
			{
				// The XPath starts with ".//", so it searches only the container.
				var allSeats = containerElt.FindElements(By.XPath(".//table//tr//td"));

				if (allSeats == null)
				{
					WebPageParser.Logger.Error("this page not contains any td");
					this.Request.StepSucceed = false;
				}
				else
				{
					foreach (var seat in allSeats)
					{
						var polyTicket = Utility.FindElementIfExists(seat, By.TagName("img"));
						if (polyTicket == null) continue;

						var src = polyTicket.GetAttribute("src");

						if (src.IsNullOrEmpty()) continue;

						var currentSeatTypeImg = new System.Uri(src).Segments[4];

						if (currentSeatTypeImg == AppSeatImagesName.Empty) continue;

						// The counters are incremented and never reset here, so they add to
						// whatever the passed AvailableSeats already holds.
						this.AvailableSeats.TotalPlaceNumber++;

						// Every non-empty seat that is not allocated counts as free. Example: 10
						// seat images, 3 of them allocated and 2 of the rest duo, gives Total 10,
						// Global 7, Duo 2, and Standard 5 below.
						if (currentSeatTypeImg != AppSeatImagesName.ClassicAllocated && currentSeatTypeImg != AppSeatImagesName.DuoAllocated) this.AvailableSeats.GlobalSeatNumber++;

						if(currentSeatTypeImg == AppSeatImagesName.Duo) this.AvailableSeats.DuoSeatNumber++;
					}

					this.AvailableSeats.StandardSeatNumber = this.AvailableSeats.GlobalSeatNumber - this.AvailableSeats.DuoSeatNumber;
					// FindElement throws if the fix-zone table is absent, and by then the counts
					// are already stored.
					this.SetSreenShort(this.Driver, this.Driver.FindElement(By.XPath("//booking-seating-map-component//div[@class='fix-zone']//table")));
				}
			}
		}
	}
}
