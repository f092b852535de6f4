/*
 * Serves as the base for the two seat counters and keeps the Gaumont request, the AvailableSeats
 * to fill and a screenshot helper. SetSreenShort saves an image of the given element, keyed by
 * film, date, room, projection type and hour, and stores the returned URL in
 * AvailableSeats.SeanceImageUrl.
 */
#region

using Common.Core.Images.Recorders;
using OpenQA.Selenium;
using WebParserAction = BatchCompletor.MoviesSeance.ParserAction.WebParserAction;

#endregion

namespace BatchCompletor.MoviesSeance.Gaumont
{
public abstract class SeatsNumberParser : WebParserAction
{
	public AvailableSeats AvailableSeats;
	protected readonly GaumontParsingRequest GaumontRequest;
	protected readonly ElementScreenShorter ElementScreenShorter;

	protected SeatsNumberParser(IWebDriver driver, GaumontParsingRequest request, AvailableSeats availableSeats)
		: base(driver)
	{
		this.GaumontRequest = request;
		this.AvailableSeats = availableSeats;
		this.ElementScreenShorter = new ElementScreenShorter(driver);
	}

	protected void SetSreenShort(IWebDriver driver, IWebElement element)
	{
		var request = new MovieSeanceImageRequest(this.GaumontRequest.FilmId, this.GaumontRequest.Date, this.GaumontRequest.Room, this.GaumontRequest.FilmProjectionType, this.GaumontRequest.SeanceHour);
		this.AvailableSeats.SeanceImageUrl = this.ElementScreenShorter.ScreenShort(element, new MovieSeanceImageLocalRecorder(request));
	}
}
}
