/*
 * Base for the YouTube trailer parsers. It supplies a YoutubeVideoBuilder that turns a search
 * result node into a Video, and the site root that is prefixed to relative result links.
 */
namespace BatchCompletor.MoviesVod.Trailers
{
    using Common.PageParsers;

    using OpenQA.Selenium.Remote;
    using OpenQA.Selenium;

    public abstract class YoutubeTrailerWebPageParser : WebPageParser
    {
        #region Fields

        protected readonly IYoutubeVideoBuilder videoBuilder;

        #endregion

        #region Constructors and Destructors

        protected YoutubeTrailerWebPageParser()
        {
            this.videoBuilder = new YoutubeVideoBuilder();
        }

        #endregion

        #region Constants

        protected const string Baselink = "https://www.youtube.com";

        #endregion
    }
}
