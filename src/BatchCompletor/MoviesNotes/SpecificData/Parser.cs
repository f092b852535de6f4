/*
 * Each site parser is given the shared Chrome driver, a page URL and a film link, opens the page
 * and reads how many people voted on the film there. ImdbWebSiteParser also gathers user reviews
 * as commentators holding critics. WebSiteResolverFabric maps site keys to parser constructors,
 * and Get returns null for an unknown key. The caller runs Parse on the parser from Get, then
 * reads VoterCount and Commentators. Each Parse first sets Driver.Url, leaving the browser on the
 * last page it visited. When an expected node is missing, Parse returns early with VoterCount
 * still 0.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Common.Datas;
using Common.PageParsers;
using Common.SharedObject;
using Common.SharedObject.Critics;
using Common.SharedObject.PersonBases;
using Evrifen.Service.Utilities;
using MicrosoftTranslatorApi;
using MoreLinq;
using OpenQA.Selenium;
using OpenQA.Selenium.Chrome;
using OpenQA.Selenium.Remote;

namespace BatchCompletor.MoviesNotes.SpecificData
{
    /// <summary>
    /// Keys are matched exactly against a site name the caller has lower-cased, so each is written
    /// in lower case with its accents, e.g. "allociné".
    /// </summary>
    public static class WebSiteType
    {
        public static string Imdb = "imdb";
        public static string SensCritique = "senscritique";
        public static string Allocine = "allociné";
        public static string RottenTomatoes = "rotten tomatoes";
        public static string LInternaute = "l'internaute";
        public static string CommeAuCinema = "comme au cinema";
        public static string CapCinema = "cap cinéma";
        public static string Telerama = "télérama";
    }

    /// <summary>
    /// The constructors only store their arguments; navigation happens in each subclass's Parse.
    /// </summary>
    public abstract class WebSiteParser : WebPageParser
    {
        protected ChromeDriver Driver { get; set; }
        protected string Url { get; set; }
        protected string AllocineUrl { get; set; }
        /// <summary>
        /// Stays 0 whenever the count node is not found.
        /// </summary>
        public double VoterCount { get; protected set; } = 0;
        /// <summary>
        /// Only ImdbWebSiteParser adds to this set; the other parsers return it empty.
        /// </summary>
        public readonly HashSet<Commentator> Commentators;
        protected ITranslator MicrosTranslator;

        protected WebSiteParser()
        {
            Commentators = new HashSet<Commentator>();
            MicrosTranslator = new MicrosoftTranslator();
        }
        /// <summary>
        /// url is the page to scrape; allocineUrl is the film key written as MovieLink on each
        /// critic.
        /// </summary>
        protected WebSiteParser(ChromeDriver driver, string url, string allocineUrl) : this()
        {
            Driver = driver;
            Url = url;
            AllocineUrl = allocineUrl;
        }

        protected override void WaitAllThingsLoaded(IWebDriver driver)
        {
        }
    }

    public class AllocineParser : WebSiteParser
    {
        public AllocineParser(ChromeDriver driver, string url, string allocineUrl) : base(driver, url, allocineUrl)
        {
        }

        public override void Parse()
        {
            // Setting Driver.Url navigates the browser; the rating-count element is checked for
            // null before use.
            Driver.Url = Url;
            var ratingNode = Driver.FindElementIfExists(By.XPath("//span[@itemprop='ratingCount']"));
            if(ratingNode == null)
                return;
            // Spaces are stripped so a grouped count such as "12 345" parses as 12345; any other
            // leftover character makes long.Parse throw out of Parse.
            VoterCount = long.Parse(ratingNode.Text.InnerTextCleaner().Replace(" ", string.Empty));
        }
    }

    public class ImdbWebSiteParser : WebSiteParser
    {
        private const string Radical = @"http://www.imdb.com/user/";
        public ImdbWebSiteParser(ChromeDriver driver, string url, string allocineUrl) : base(driver, url, allocineUrl)
        {
        }

        /// <summary>
        /// Sets VoterCount from the film page, then follows the "See all" link to the review list,
        /// expands it and turns each review into a critic filed under AllocineUrl.
        /// </summary>
        public override void Parse()
        {
            Driver.Url = Url;
            // The host of the film page becomes the source of each commentator created here.
            var uri = new Uri(Url);
            var ratingNode = Driver.FindElementIfExists(By.XPath("//span[@itemprop='ratingCount']"));
            if(ratingNode == null)
                return;
            // Spaces and commas are both stripped, e.g. "1,234,567" gives 1234567.
            VoterCount = long.Parse(ratingNode.Text.InnerTextCleaner().Replace(" ", string.Empty).Replace(",", string.Empty));
            var commentNode = Driver.FindElementIfExists(By.XPath("//div[@class='user-comments']"));
            if (commentNode == null)
            {
                Logger.Warning("impossible to reach comment by class 'user-comments'");
                return;
            }
            // The last link in the user-comments block is taken as the "See all" link; if its text
            // differs, no reviews are read, but VoterCount is already set.
            var lastOrDefault = commentNode.FindElements(By.TagName("a")).LastOrDefault();
            if (lastOrDefault == null || !lastOrDefault.Text.Contains("See all"))
            {
                Logger.Warning("impossible to reach link 'see all' by  text search 'sell all'");
                return;
            }
            Driver.Url = lastOrDefault.GetAttribute("href");
            // The load-more trigger is clicked until the wait helper returns null or any exception
            // occurs, so the reviews are loaded before they are read; an exception ends loading
            // but not Parse.
            var element = Driver.FindElementIfExists(By.Id("load-more-trigger"));
            if (element != null)
            {
                while (element != null)
                {
                    try
                    {
                        element.Click();
                        element = Driver.WaitElementByIdTobeClickable(By.Id("load-more-trigger"));
                    }
                    catch (Exception ke)
                    {
                        Logger.Warning(ke.ToString());
                        element = null;
                    }
                }
            }
            // Expanders for long and spoiler-marked reviews are clicked so their full text is
            // present; a failed click is logged and the rest still run.
            var nEle = Driver.FindElements(By.XPath("//div[@class='gradient-expander  show-more']")).Union(Driver.FindElements(By.XPath("//div[@class='ipl-expander spoiler-warning']"))).ToList();
            if (nEle.Any())
            {
                foreach (var ipl in nEle)
                {
                    try
                    {
                        ipl.Click();
                    }
                    catch(Exception e)
                    {
                        Logger.Warning(e.ToString());
                    }
                }
            }
            // Each matched item is one user review.
            var litemMode = Driver.FindElements(By.XPath("//section[@class='article']//div[@class='lister']//div[@class='lister-list']//div[contains(@class,'lister-item mode-detail')]"));
            if (litemMode == null || !litemMode.Any())
            {
                Logger.Error("No critics comment node found");
                return;
            }
            foreach (var iListItem in litemMode)
            {
                try
                {
                    var link = iListItem.FindElementIfExists(By.XPath(".//span[@class='display-name-link']//a"));
                    if (link == null)
                    {
                        Logger.Warning("impossible to get commentator link");
                        continue;
                    }
                    if (link.GetAttribute("href").IsNullOrEmpty())
                    {
                        Logger.Warning("impossible to get commentator link");
                        continue;
                    }
                    var llink = link.GetAttribute("href");
                    // The stored commentator with this profile link is reused when one exists;
                    // otherwise a new one is made with the site host and English as its comment
                    // language.
                    var commentator = MongoContext.Instance.CommentatorCollectionFactory.GetCommentatorByLink(llink);
                    if(commentator == null) 
                        commentator = new Commentator(uri.Host, CommentLanguage.EN) {Link = llink, FullName = link.Text.InnerTextCleaner()};
                    // The stored critics stay: this film's critic, when already listed, is updated in place.
                    var model =
                        commentator.Critics.SingleOrDefault(a => a.MovieLink == AllocineUrl) ??
                        new EntityCritics() {MovieLink = AllocineUrl};
                    // The first inner span is the rating, taken as out of 10; a review without a
                    // rating leaves Note as the model already had it.
                    var userRatingNode = iListItem.FindElementIfExists(By.XPath(".//span[@class='rating-other-user-rating']"));
                    var rating = userRatingNode?.FindElements(By.TagName("span")).FirstOrDefault();
                    if (rating != null)
                    {
                        model.Note = double.Parse(rating.Text.InnerTextCleaner());
                        model.NoteBase = 10;
                    }
                    var date = iListItem.FindElementIfExists(By.XPath(".//span[@class='review-date']"));
                    if (date != null)
                    {
                        try
                        {
                            // The two-digit-day pattern is tried first, then the one-digit-day
                            // pattern; if both fail, the outer handler logs it and the whole
                            // review is skipped.
                            model.Date = DateTime.ParseExact(date.Text.InnerTextCleaner().Trim(), "dd MMMM yyyy", new CultureInfo("en-US"));
                            }
                        catch (Exception)
                        {
                            model.Date = DateTime.ParseExact(date.Text.InnerTextCleaner().Trim(), "d MMMM yyyy", new CultureInfo("en-US"));
                            }
                    }
                    
                    var textNode = iListItem.FindElementIfExists(By.XPath(".//div[@class='content']//div[@class='text']"));
                    if (textNode != null)
                    {
                        // A critic is attached only when the review has text; a critic already
                        // found by MovieLink is in the list, so Contains keeps it from being added
                        // twice.
                        model.Comment = textNode.Text.InnerTextCleaner();
                        if (!commentator.Critics.Contains(model))
                            commentator.Critics.Add(model);
                    }

                    // Membership is decided by Link explicitly, so one profile is never added
                    // twice whatever Commentator's own equality does.
                    if (Commentators.All(a => a.Link != commentator.Link)) 
                        Commentators.Add(commentator);
                }
                catch (Exception ke)
                {
                    Logger.Warning(ke.ToString());
                }
            }
        }
    }

    public class SensCritiqueWebSiteParser : WebSiteParser
    {
        public SensCritiqueWebSiteParser(ChromeDriver driver, string url, string allocineUrl) : base(driver, url, allocineUrl)
        {
        }

        public override void Parse()
        {
            Driver.Url = Url;
            var node = Driver.FindElementIfExists(By.XPath("//b[@class='pvi-stats-number d-link-reverse']"));
            if(node == null)
                return;
            // A "K" suffix means thousands. The dot is the decimal point under any culture, e.g.
            // "1.2K" becomes 1.2 × 1000 = 1200.
            if (node.Text.Contains("K"))
                VoterCount = double.Parse(node.Text.InnerTextCleaner().Replace("K", string.Empty), CultureInfo.InvariantCulture) * 1000;
            else
                VoterCount = double.Parse(node.Text.InnerTextCleaner());
        }
    }

    public class RottenTomatoesParser : WebSiteParser
    {
        public RottenTomatoesParser(ChromeDriver driver, string url, string allocineUrl) : base(driver, url, allocineUrl)
        {
        }

        public override void Parse()
        {
            Driver.Url = Url;
            var nodes = Driver.FindElementsByXPath("//div[@id='scoreStats']//div[@class='superPageFontColor']//span");
            // Pairing each span with its index lets the label find its neighbour; if several spans
            // carry the label, the last one sets VoterCount.
            nodes?.Select((o, i) => new {obj = o, index = i}).ForEach(node =>
            {
                if (!node.obj.Text.Contains("Reviews Counted"))
                    return;
                // The count is the span right after the one labelled "Reviews Counted".
                VoterCount = long.Parse(nodes[node.index + 1].Text.InnerTextCleaner().Replace(" ", string.Empty));
            });
        }
    }

    public class CapcineParser : WebSiteParser
    {
        public CapcineParser(ChromeDriver driver, string url, string allocineUrl) : base(driver, url, allocineUrl)
        {
            
        }

        public override void Parse()
        {
             Driver.Url = Url;
            var node = Driver.FindElementIfExists(By.XPath("//span[@class='nbvote fn']"));
            if(node == null)
                return;
            // For example "1 234 votes" loses " votes", then its spaces, and parses as 1234.
            VoterCount = double.Parse(node.Text.InnerTextCleaner().Replace(" votes", string.Empty).Replace(" ", string.Empty));
        }
    }

    public class CommeAuCinemaParser : WebSiteParser
    {
        public CommeAuCinemaParser(ChromeDriver driver, string url, string allocineUrl) : base(driver, url, allocineUrl)
        {
        }

        public override void Parse()
        {
            Driver.Url = Url;
            // The count comes from the content attribute of a meta tag, not from visible text.
            var node = Driver.FindElementIfExists(By.XPath("//div[@class='rSnippet']//meta[@itemprop='reviewCount']"));
            if(node == null)
                return;
            VoterCount = long.Parse(node.GetAttribute("content").InnerTextCleaner().Replace(" ",string.Empty));
        }
    }

    public class TeleramaParser : WebSiteParser
    {
        public TeleramaParser(ChromeDriver driver, string url, string allocineUrl) : base(driver, url, allocineUrl)
        {
        }

        public override void Parse()
        {
            Driver.Url = Url;
            var node = Driver.FindElementIfExists(By.XPath("//span[@class='notation-nb-notes']"));
            if(node == null)
                return;
            // For example "1 234 notes" loses " notes", then its spaces, and parses as 1234.
            VoterCount = double.Parse(node.Text.InnerTextCleaner().Replace(" notes", string.Empty).Replace(" ", string.Empty));
        }
    }

    public class LInternauteParser : WebSiteParser
    {
        public LInternauteParser(ChromeDriver driver, string url, string allocineUrl) : base(driver, url, allocineUrl)
        {
        }

        public override void Parse()
        {
            
        }
    }

    /// <summary>
    /// Instance is built once per process, but Get creates a fresh parser on every call, so no
    /// VoterCount or Commentators carry over between films or sites.
    /// </summary>
    public class WebSiteResolverFabric : Dictionary<string, Func<ChromeDriver, string, string, WebSiteParser>>
    {
        public static WebSiteResolverFabric Instance { get; } = new WebSiteResolverFabric();
        public WebSiteResolverFabric()
        {
            Add(WebSiteType.Imdb, (driver, url, allocineUrl) => new ImdbWebSiteParser(driver, url, allocineUrl));
            Add(WebSiteType.SensCritique, (driver, url, allocineUrl) => new SensCritiqueWebSiteParser(driver, url, allocineUrl));
            Add(WebSiteType.Allocine, (driver, url, allocineUrl) => new AllocineParser(driver, url, allocineUrl));
            Add(WebSiteType.RottenTomatoes, (driver, url, allocineUrl) => new RottenTomatoesParser(driver, url, allocineUrl));
            Add(WebSiteType.LInternaute, (driver, url, allocineUrl) => new LinternauteParser(driver, url, allocineUrl));
            Add(WebSiteType.CapCinema, (driver, url, allocineUrl) => new CapcineParser(driver, url, allocineUrl));
            Add(WebSiteType.CommeAuCinema, (driver, url, allocineUrl) => new CommeAuCinemaParser(driver,url,allocineUrl));
            Add(WebSiteType.Telerama, (driver, url, allocineUrl) => new TeleramaParser(driver,url,allocineUrl));
        }

        public WebSiteParser Get(string mode, ChromeDriver driver, string url, string allocineUrl)
        {
            // Lookup uses the dictionary's default case-sensitive comparer, which is why the
            // caller lower-cases the site name first.
            if(!ContainsKey(mode))
                return null;
            return this[mode](driver,url,allocineUrl);
        }
    }
}
