/*
 * Opens the site's start page and, while a region prompt is shown, picks the department given by
 * the request. The city is used to choose between department entries with the same text. Then it
 * waits for the page header and reloads until no interstitial overlay is left. Errors are recorded
 * on Request and stop the remaining steps.
 */
using System.Linq;
using BatchCompletor.MoviesSeance.ParserAction;
using Common.PageParsers;
using Evrifen.Service.Utilities;
using Evrifen.Teamcity.Loggers;
using HtmlAgilityPack;
using NLog;
using OpenQA.Selenium;

namespace BatchCompletor.MoviesSeance.Gaumont
{
    public class GaumontParserInitialization : WebParserAction
    {
        private static readonly IProviderLogger Logger = new TeamcityLogger(LogManager.GetCurrentClassLogger());
        private readonly string _city;
        private readonly string _departement;

        public GaumontParserInitialization(IWebDriver driver, string dept, string city) : base(driver)
        {
            this._departement = dept;
            this._city = city;
        }

        public override void Parse()
        {
            Logger.Info("-------> Load page");
            LoadPage(this.Driver, this.Request.WebSiteUrl);

            // Keeps selecting a department while the region prompt is shown; the loop exits once a
            // selection has taken the prompt away, or once the selection has failed.
            if (this.NeedSelectRegion())
            {
                do
                {
                    Logger.Info("-------> Choice departement");
                    this.SelectDepartement(this._departement, this._city);
                } while (this.NeedSelectRegion() && !this.ErrorHappenned());
            }

            if (this.ErrorHappenned()) return;

            this.WaitAllThingsLoaded(this.Driver, "//div[@id='back-header']");
            this.RefreshPage();
        }

        /// <summary>
        /// The prompt counts as shown only if localisation-mini elements exist and an h6
        /// localisation-titre contains the text "cinémas en France".
        /// </summary>
        private bool NeedSelectRegion()
        {
            var localisations = this.Driver.FindElements(By.ClassName("localisation-mini"));

            if (!(localisations.Count > 0)) return false;

            var localisationTitle = this.FindNode("//div/h6[@id='localisation-titre']");

            if (!(localisationTitle?.Count > 0)) return false;

            var hasGaumontPathern = localisationTitle.Any(node => node.InnerText.Contains("cinémas en France"));

            return hasGaumontPathern;
        }

        private void SelectDepartement(string dept, string city)
        {
            // If the location popup is already open, its change-city button must be clicked first
            // to reach the department list. A missing button ends the step as failed.
            if (Utility.FindElementIfExists(this.Driver, By.XPath("//div[@id='mb_inline']//div[@class='popup popup-localisation']")) != null)
            {
                var changCityButton = Utility.FindElementIfExists(this.Driver, By.Id("changer_ville"));
                if (changCityButton == null)
                {
                    this.Request.StepSucceed = false;
                    this.Request.StepError = "Impossible to choice city";
                    return;
                }

                changCityButton.Click();
            }

            var departements = this.FindNode("//div/div/ul/li/a/span");

            // Returns without recording an error when no department spans exist, so Parse tries
            // again while the prompt remains.
            if (departements == null || !(departements.Count > 0)) return;

            HtmlNode departement = null;
            // A department text found once is taken directly. When it is found several times, the
            // entry whose parent text contains the city is used, and SingleOrDefault throws if
            // that still leaves more than one entry.
            if (departements.Select(a => a.InnerText).Count(a => a == dept) == 1)
                departement = departements.SingleOrDefault(a => a.InnerText == dept);
            else if (departements.Select(a => a.InnerText).Count(a => a == dept) > 1)
                departement =
                    departements.SingleOrDefault(a => a.InnerText == dept && a.ParentNode.InnerText.Contains(city));

            if (departement == null)
            {
                this.Request.StepSucceed = false;
                this.Request.StepError = "Could get the department url";
            }
            else
            {
                // The interstitial is cleared before clicking. The anchor is located in the live
                // page through the XPath that HtmlAgilityPack computed for the parent node.
                this.RefreshPage();
                this.Driver.FindElement(By.XPath(departement.ParentNode.XPath)).Click();
            }
        }

        /// <summary>
        /// Within this class, this method hides the base RefreshPage and keeps calling it while the
        /// sas-interstitial-bg element is present. The loop ends only when that element is gone.
        /// </summary>
        private void RefreshPage()
        {
            while (this.FindNode("//div[@id='sas-interstitial-bg']") != null) base.RefreshPage();
        }
    }
}
