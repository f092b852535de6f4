/*
 * Base for the browser parsing steps. It wraps a Selenium driver with click, select, XPath lookup
 * and refresh helpers, and owns a new WebPageParserRequest whose StepSucceed flag is read by
 * ErrorHappenned. FindNode re-reads the current page into PageResult through SetPageResult before
 * each query, so results reflect the live browser state.
 */
using System;
using System.Text.RegularExpressions;
using System.Threading;
using BatchCompletor.MoviesSeance.Gaumont;
using Common.PageParsers;
using HtmlAgilityPack;
using OpenQA.Selenium;
using OpenQA.Selenium.Support.UI;

namespace BatchCompletor.MoviesSeance.ParserAction
{
    public class WebParserAction : WebPageParser
    {
        protected IWebDriver Driver;
        public WebPageParserRequest Request;

        public WebParserAction(IWebDriver driver)
        {
            Driver = driver;
            Request = new WebPageParserRequest();
          

        }

        public void Click(string xpath)
        {
            Driver.FindElement(By.XPath(xpath)).Click();
        }

        public string FormatXPath(string xpath, string endpath = "")
        {
            // Removes every digit and hyphen, then the empty brackets left behind, to make an
            // indexed path generic. For example, /div[2]/span[10] becomes /div/span before endpath
            // is appended. Digits inside element names such as h1 are removed too.
            var sample = Regex.Replace(xpath, @"[\d-]", String.Empty).Replace("[]", "");
            return sample + endpath;
        }

        public void SelectItem(string id, string value)
        {
            var elmt = Driver.FindElement(By.Id(id));
            if (elmt == null) return;
            var selectElmnt = new SelectElement(elmt);
            selectElmnt.SelectByValue(value);
        }

        public HtmlNodeCollection FindNode(string xpath)
        {
            try
            {
                SetPageResult(Driver);
                var r = PageResult.SelectNodes(xpath);

                // Records the XPath of the first match, or an empty string when nothing matched.
                Request.CurrentXPath = r == null ? "" : r[0].XPath;
                return r;
            }
            catch (Exception ex)
            {
                // Any failure is logged and reported as null, the same result as no match.
                Logger.Warning(ex.ToString());
                return null;
            }
        }

        public void RefreshPage()
        {
            Driver.Navigate().Refresh();
        }

        public override void Parse()
        {
        }

        public bool ErrorHappenned()
        {
            return !Request.StepSucceed;
        }

        protected override void WaitAllThingsLoaded(IWebDriver driver)
        {
            // Waiting is a fixed two-second pause, whatever state the page is in.
            Thread.Sleep(2000);
        }
    }
}
