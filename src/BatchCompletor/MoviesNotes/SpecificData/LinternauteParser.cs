/*
 * Loads the Linternaute page in the shared Chrome driver and stores the vote count shown beside
 * the movie rating in VoterCount.
 */
using System.Text.RegularExpressions;
using Evrifen.Service.Utilities;
using OpenQA.Selenium.Chrome;

namespace BatchCompletor.MoviesNotes.SpecificData
{
    public class LinternauteParser : WebSiteParser
    {
        public LinternauteParser(ChromeDriver driver, string url, string allocineUrl) : base(driver, url, allocineUrl)
        {
        }

        public override void Parse()
        {
            // Setting Url navigates the browser, and the XPath lookup below reads this loaded
            // page.
            Driver.Url = Url;

            var nodes = Driver.FindElementsByXPath("//div[@class='cine_movie__rating']//span");

            if (nodes == null) return;
            // Each span whose cleaned text holds e.g. "(1234 votes)" sets VoterCount to 1234, and
            // a later matching span overwrites an earlier one.
            foreach (var node in nodes)
                if (Regex.IsMatch(node.Text.InnerTextCleaner().Trim(), @"\s*\((?<value>[0-9]+) votes\)"))
                {
                    var res = Regex.Match(node.Text.InnerTextCleaner().Trim(), @"\s*\((?<value>[0-9]+) votes\)");
                    var voterCount = res.Groups["value"];
                    if (voterCount != null)
                        VoterCount = double.Parse(voterCount.Value);
                }
        }
    }
}
