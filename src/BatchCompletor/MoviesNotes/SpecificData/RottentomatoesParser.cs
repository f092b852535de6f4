/*
 * Loads the Rotten Tomatoes page and stores in VoterCount the number shown in the span after the
 * "Reviews Counted" label.
 */
using System;
using System.Linq;
using MoreLinq;
using OpenQA.Selenium.Chrome;

namespace BatchCompletor.MoviesNotes.SpecificData
{
    public class RottentomatoesParser : WebSiteParser
    {
        public RottentomatoesParser(ChromeDriver driver, string url, string allocineUrl) : base(driver, url, allocineUrl)
        {
        }

        public override void Parse()
        {
            Driver.Url = Url;

            var nodes = Driver.FindElementsByXPath("//div[@id='scoreStats']//div[@class='superPageFontColor']//span");

            // Spans are paired with their index so a label can reach its neighbour in the same
            // list.
            nodes?.Select((o, i) => new {obj = o, index = i})
                .ForEach(node =>
                {
                    if (!node.obj.Text.Contains("Reviews Counted")) return;
                    // The count is the next span, e.g. a label at index 2 reads index 3.
                    VoterCount = double.Parse(nodes[node.index + 1].Text);
                });
        }
    }
}
