/*
 * For each film in the list given at construction, the parser runs Google searches in one Chrome
 * session and retries with several query variants until a results page shows a rating panel. Each
 * rating link on that page becomes an ExternalNote on the film. Notes are then deduplicated by
 * site, and each note goes to the parser WebSiteResolverFabric supplies for its site. That parser
 * sets the note's VoterCount and may return commentators. Commentators with critics are stored
 * through MongoContext, and the film is saved through MovieBatchUpdater. PageResult is shared:
 * Parse reads the page that the last TryLoad call accepted.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Threading;
using BatchCompletor.MoviesNotes.SpecificData;
using Common.Datas;
using Common.PageParsers;
using Common.SharedObject;
using Common.SharedObject.Cinemas;
using Common.SharedObject.PersonBases;
using Common.Updaters.Movies;
using HtmlAgilityPack;
using MoreLinq;
using OpenQA.Selenium;
using OpenQA.Selenium.Chrome;

namespace BatchCompletor.MoviesNotes
{
    public class GoogleMovieWebPageParser : WebPageParser
    {
        /// <summary>
        /// The caller's own list object is kept, so notes and vote counts set during Parse land on
        /// the caller's Cinema objects.
        /// </summary>
        private readonly List<Cinema> _moviesList;
        /// <summary>
        /// Sites whose notes are dropped; AddExternalNoteToMovie compares the names
        /// case-insensitively.
        /// </summary>
        private readonly List<string> _toIgnore = new List<string>{ "Sens Critique" };
        // TryLoad accepts a page by the same paths that Parse reads.
        private const string RatingLinksXPath = "//a[@class='NY3LVe kno-fb-ctx'] | //div[@class='_VIf _UIf _EJf']//a";
        /// <summary>
        /// Fallback layout: only its first match is read, and only when RatingLinksXPath matches
        /// nothing.
        /// </summary>
        private const string DefaultLinkXPath = "//div[@class='_VIf _aJf _vLf']//a";

        public GoogleMovieWebPageParser(List<Cinema> movieList)
        {
            _moviesList = movieList;
        }

        public override void Parse()
        {
            // One browser session serves every search and every site parser; the driver path comes
            // from the "chrome-driver-location" app setting, and the session is disposed after the
            // last film.
            using (var driver = new ChromeDriver(ConfigurationManager.AppSettings["chrome-driver-location"], ChromeOptionsProvider.GetChromeOptions()))
            {
                // The index is paired with each film only for the progress log line.
                _moviesList.Select((o, i) => new {obj = o, index = i}).ToList()
                    .ForEach(movie =>
                    {
                        try
                        {
                            List<Commentator> commentators = new List<Commentator>();
                            // ExternalNotes must be non-null before AddExternalNoteToMovie
                            // searches and appends to it.
                            if (movie.obj.ExternalNotes == null)
                                movie.obj.ExternalNotes = new List<ExternalNote>();
                            // Queries are tried in order, stopping at the first page with a rating
                            // panel; for a film "X" released in 2017 the tries are "X", "X film",
                            // "X (film)", "X film 2016", "X film 2017". Each try sleeps 10
                            // seconds, so a film with no match costs about 50 seconds and is
                            // skipped.
                            if (!TryLoad(driver, movie.obj.Name))
                                if (!TryLoad(driver, $"{movie.obj.Name} film"))
                                   if(!TryLoad(driver, $"{movie.obj.Name} (film)"))
                                    if (!TryLoad(driver, $"{movie.obj.Name} film {movie.obj.ReleaseDate.Year - 1}"))
                                       if (!TryLoad(driver, $"{movie.obj.Name} film {movie.obj.ReleaseDate.Year}"))
                                          return;
                            // Each matched anchor, of either rating links layout, is one rating
                            // panel entry. Its site name and rating are read through the span
                            // classes passed in AddExternalNoteToMovie.
                            var nodes = PageResult.SelectNodes(RatingLinksXPath);
                            // HtmlAgilityPack's SelectNodes returns null, not an empty collection,
                            // when nothing matches, hence both checks.
                            if (nodes != null && nodes.Any())
                            {
                                foreach (var node in nodes)
                                {
                                    AddExternalNoteToMovie(movie.obj, node);
                                }
                            }
                            else
                            {
                                var defaultNode = PageResult.SelectSingleNode(DefaultLinkXPath);
                                if(defaultNode == null)
                                    return;
                                AddExternalNoteToMovie(movie.obj, defaultNode);
                            }
                            // Notes the film already had before this search also count, so the
                            // site parsing and save run even if the search added nothing.
                            if (movie.obj.ExternalNotes != null && movie.obj.ExternalNotes.Any())
                            {
                                Logger.Info($"movie : {movie.obj.Name} index : {movie.index} ");
                                // DistinctBy keeps the first note per exact site name.
                                movie.obj.ExternalNotes = movie.obj.ExternalNotes.DistinctBy(a => a.Site).ToList();
                                // Every site parser drives the same browser away from the Google
                                // page; a failure on one site is logged and the remaining sites
                                // still run.
                                movie.obj.ExternalNotes.ForEach(externalNote => 
                                {
                                    try
                                    {
                                        // The film's link is passed as the key under which a site
                                        // parser files the critics it collects.
                                        var entityCriticses = ParseExternalSite(externalNote, movie.obj.GetLink(), driver);
                                        if (entityCriticses != null && entityCriticses.Any())
                                            commentators.AddRange(entityCriticses);
                                    }
                                    catch (Exception e)
                                    {
                                        Logger.Warning(e.ToString());
                                    }
                                });

                                Logger.Info($"update external movie's comments : {movie.obj.Movie.Link}");
                                // Commentators with an empty Critics list are not stored.
                                MongoContext.Instance.CommentatorCollectionFactory.Add(
                                    commentators.Where(a => a.Critics.Any()).ToList());
                                Logger.Info($"update movie : {movie.obj.Movie.Link}");
                                var movieBatchUpdater = new MovieBatchUpdater();
                                // Saving comes after the site parsers, so the VoterCount each one
                                // wrote onto its note is included.
                                movieBatchUpdater.Update(movie.obj);
                            }
                        }
                        catch (Exception ke)
                        {
                            Logger.Error($"Error : {ke}");
                        }
                    });
            }
        }

        /// <summary>
        /// Loads the results for keys into PageResult and reports whether either rating layout is
        /// present; on false PageResult still holds this page until the next try replaces it.
        /// </summary>
        private bool TryLoad(IWebDriver driver, string keys)
        {
            // Any '+' is turned into a space, then the query is URL-encoded into the URL.
            driver.Navigate().GoToUrl($"https://www.google.fr/search?q={Uri.EscapeDataString(keys.Replace("+", " "))}");
            // A fixed pause lets the page render before its HTML is captured, since
            // WaitAllThingsLoaded does nothing here.
            Thread.Sleep(10000);
            SetPageResult(driver);
            return PageResult.SelectNodes(RatingLinksXPath) != null
                || PageResult.SelectSingleNode(DefaultLinkXPath) != null;
        }

        /// <summary>
        /// Looks up a parser by the note's site name lower-cased; for a site without one it returns
        /// null, which the caller skips. Otherwise it runs the parser, copies its VoterCount onto
        /// the note and returns its commentators.
        /// </summary>
        public HashSet<Commentator> ParseExternalSite(ExternalNote externalNote, string link, ChromeDriver driver)
        {
            var parser =
                WebSiteResolverFabric.Instance.Get(externalNote.Site.ToLower(), driver, externalNote.UrlSite,
                    link);
            if (parser == null)
                return null;
            parser.Parse();
            externalNote.VoterCount = parser.VoterCount;
            return parser.Commentators;
        }

        private void AddExternalNoteToMovie(Film movie, HtmlNode node)
        {
            // The factory reads the site name and rating from the two span classes inside the
            // anchor; a note it cannot complete is dropped.
            var externalNoteFactory = new ExternalNoteFactory(node, ".//span[contains(@class,'IZACzd')]", ".//span[contains(@class,'wDgjf')]");
            externalNoteFactory.Compute();
            if (!externalNoteFactory.IsReady())
                return;
            if(_toIgnore.Any(a => string.Equals(a, externalNoteFactory.Model.Site, StringComparison.CurrentCultureIgnoreCase)))
                return;
            // A note replaces any earlier one with the exact same site name, so the last match on
            // the page wins for that site.
            if (movie.ExternalNotes.Any(a => a.Site == externalNoteFactory.Model.Site))
                movie.ExternalNotes.RemoveAll(a => a.Site == externalNoteFactory.Model.Site);
            movie.ExternalNotes.Add(externalNoteFactory.Model);
        }

        protected override void WaitAllThingsLoaded(IWebDriver driver)
        {
        }
    }
}
