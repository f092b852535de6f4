using System;
using Evrifen.Teamcity.Loggers;
using HtmlAgilityPack;
using NLog;
using OpenQA.Selenium;
using OpenQA.Selenium.Support.UI;

namespace Common.PageParsers
{
    /// <summary>
    /// Base of the parsers that read pages through a browser: PageResult holds the parsed snapshot
    /// of the page the browser shows, taken by SetPageResult.
    /// </summary>
    public abstract class WebPageParser
    {
        public static readonly IProviderLogger Logger = new TeamcityLogger(LogManager.GetCurrentClassLogger());

        protected HtmlNode PageResult { get; private set; }

        public virtual void Parse()
        {
        }

        protected void SetPageResult(IWebDriver driver)
        {
            var document = new HtmlDocument();
            document.LoadHtml(driver.PageSource);
            this.PageResult = document.DocumentNode;
        }

        protected virtual void LoadPage(IWebDriver driver, string url)
        {
            driver.Url = url;
            this.WaitAllThingsLoaded(driver);
            this.SetPageResult(driver);
        }

        protected virtual void WaitAllThingsLoaded(IWebDriver driver)
        {
        }

        /// <summary>
        /// Waits up to ten seconds for an element of the XPath, then goes on whether it came or not.
        /// </summary>
        protected void WaitAllThingsLoaded(IWebDriver driver, string xpath)
        {
            try
            {
                new WebDriverWait(driver, TimeSpan.FromSeconds(10)).Until(d => d.FindElements(By.XPath(xpath)).Count > 0);
            }
            catch (WebDriverTimeoutException)
            {
                Logger.Warning($"{xpath} not found in the page");
            }
        }
    }
}
