/*
 * Holds the state shared within one parsing step: the driver, the parsed page, the last matched
 * XPath, the site URL, and the step's error flag and message.
 */
using HtmlAgilityPack;
using OpenQA.Selenium;


namespace BatchCompletor.MoviesSeance.Gaumont
{
    public class WebPageParserRequest
    {
        public IWebDriver Driver { get; set; }
        public HtmlNode PageResult { get; set; }
        public string CurrentXPath { get; set; }

        public string WebSiteUrl { get; set; }

        public string StepError { get; set; }

        public bool StepSucceed { get; set; }

        /// <summary>
        /// Every step starts as succeeded and must set StepSucceed to false itself to report a
        /// failure.
        /// </summary>
        public WebPageParserRequest()
        {
            StepSucceed = true;
            WebSiteUrl = "http://www.cinemasgaumontpathe.com/";
        }

    }
}
