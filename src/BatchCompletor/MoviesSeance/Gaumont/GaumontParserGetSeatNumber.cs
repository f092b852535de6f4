/*
 * Collects seat counts for the current seance page. On the app page it hands the work to
 * AppSeatsNumberParser. On the older booking page it first fills the email form and continues
 * without an account, checks for the booking banner, and then hands the work to
 * StandardSeatsNumberParser. Both parsers receive the same request and AvailableSeats, so their
 * counts land in the object passed to this class.
 */
#region

using System.Linq;
using BatchCompletor.MoviesSeance.ParserAction;
using Common.Core.Images.Recorders;
using Common.PageParsers;
using Evrifen.Service.Utilities;
using HtmlAgilityPack;
using OpenQA.Selenium;

#endregion

namespace BatchCompletor.MoviesSeance.Gaumont
{
public class GaumontParserGetSeatNumber : WebParserAction
{
	private readonly GaumontParsingRequest _request;
	public AvailableSeats AvailableSeats;

	public GaumontParserGetSeatNumber(IWebDriver driver, GaumontParsingRequest request,
	AvailableSeats availableSeats)
		: base(driver)
	{
		this._request = request;
		this.AvailableSeats = availableSeats;
	}

	public override void Parse()
	{
		// The presence of the cgp-front-app tag tells the app page apart from the older booking
		// page.
		if (Utility.FindElementIfExists(this.Driver, By.TagName("cgp-front-app")) == null)
		{
			this.Connection();

			// When an error has already happened, NotConnected returns false and HasSeats then
			// fails, so the step ends with the no-seats warning.
			if (this.NotConnected())
			{
				this.Request.StepSucceed = false;
				WebPageParser.Logger.Warning("Couldn't connect.\nError Password.");
			}
			else if (!this.HasSeats())
			{
				this.Request.StepSucceed = false;
				WebPageParser.Logger.Warning("There is no seats available for this seance");
			}
			else
			{
				var parser = new StandardSeatsNumberParser(this.Driver, this._request, this.AvailableSeats);
				parser.Parse();
			}
		}
		else
		{
			var parser = new AppSeatsNumberParser(this.Driver, this._request, this.AvailableSeats);
			parser.Parse();
		}
	}

	private bool NotConnected()
	{
		if (this.ErrorHappenned()) return false;
		return this.FindNode("//span[@id='messageErreur']/p[@class='error']") != null;
	}

	private bool CanConnect()
	{
		if (this.ErrorHappenned()) return false;
		// The page must show either an email input in the connection part or the continue-order
		// button; otherwise the step is marked failed.
		var connectionForm = this.FindNode("//div[@class='connexionPart']//input[@type='email']") ??
		                     this.FindNode(
			                     "//div[@class='cadreSuite cadreConnecte']//input[@value='Continuer votre commande']");

		if (connectionForm != null) return true;
		this.Request.StepSucceed = false;
		WebPageParser.Logger.Error("Can't connect");
		return false;
	}

	private void Connection()
	{
		if (this.ErrorHappenned() || !this.CanConnect()) return;
		var emailField = Utility.FindElementIfExists(this.Driver, By.Id("email"));
		if (emailField == null)
		{
			this.Request.StepSucceed = false;
			this.Request.StepError = "Can't connect.\nEmail field not found.";
		}
		else
		{
			emailField.SendKeys(this._request.UserName);
			// JavaScript forces the continuation box to be visible and removes the overlay divs
			// matched by their z-index style, so the click below can reach the sansConnexion
			// input.
			var box = this.Driver.FindElement(
				By.XPath("//form[@id='reservationFirst']//div[contains(@class,'suiteConnexion')]"));
			((IJavaScriptExecutor) this.Driver).ExecuteScript("arguments[0].style.display = 'block'", box);

			var elts = this.Driver.FindElements(
				By.XPath("//div[contains(@style,'z-index: 2000000000')]"));

			if (elts != null && elts.Any())
			{
				foreach (var elt in elts)
				{
					((IJavaScriptExecutor) this.Driver).ExecuteScript("arguments[0].remove()", elt);
				}
			}
			// Indexing [0] throws when no sansConnexion input exists.
			this.Driver.FindElements(By.XPath("//input[@name='sansConnexion']"))[0].Click();
		}
	}

	private bool HasSeats()
	{
		if (this.ErrorHappenned()) return false;
		return this.FindNode("//div[@class='bandeau_resa etape']") != null;
	}
}
}
