/*
 * Looks for a YouTube movie offer for each movie and records it as a Vod. One Chrome driver is
 * opened for the whole list. For each movie it searches the name, waits two seconds, parses the
 * page and walks the result list items. A result is accepted only if its normalised title contains
 * the lower-cased movie name and its byline contains ProviderName. A Vod made of the site root
 * plus the title href is then added, unless the movie already has one for that provider. Movies
 * that end with no Vod are not saved; the others are saved through MovieBatchUpdater.
 */
namespace BatchCompletor.MoviesVod
{
    using System;
    using System.Collections.Generic;
    using System.Configuration;
    using System.Linq;
    using System.Threading;

    using Common.PageParsers;
    using Common.SharedObject;
    using Common.SharedObject.Cinemas;
    using Common.Updaters.Movies;

    using MoreLinq;

    using OpenQA.Selenium.Chrome;
    using OpenQA.Selenium.Remote;

    public class YoutubeMovieVodWebPageParser : WebPageParser
    {
        #region Fields

        private readonly List<Cinema> _moviesList;

        #endregion

        #region Constructors and Destructors

        public YoutubeMovieVodWebPageParser(List<Cinema> movieList)
        {
            this._moviesList = movieList;
        }

        #endregion

        #region Properties

        #endregion

        #region Public Methods and Operators

        public override void Parse()
        {
            using (var driver = new ChromeDriver(ConfigurationManager.AppSettings["chrome-driver-location"], ChromeOptionsProvider.GetChromeOptions()))
            {
                // ToList lets List.ForEach run over the indexed pairs; the index is used only in
                // the log line before saving.
                this._moviesList.Select((o, i) => new { obj = o, index = i }).ToList().ForEach(
                    movie =>
                        {
                            try
                            {
                                // The name is URL-encoded into the query, so reserved characters
                                // in a title stay part of the search.
                                var url = $"https://www.youtube.com/results?search_query={Uri.EscapeDataString(movie.obj.Name)}";
                                driver.Url = url;
                                // A fixed two-second pause before the page source is read.
                                Thread.Sleep(2000);
                                this.SetPageResult(driver);
                                // The XPath expects li items inside the item-section list of the
                                // results div. If none match, SelectNodes gives null and the movie
                                // is skipped.
                                var elements = this.PageResult.SelectNodes("//div[@id='results']//ol[@class='item-section']//li");
                                if (elements == null || !elements.Any())
                                {
                                    return;
                                }
                                if (movie.obj.Vods == null)
                                {
                                    movie.obj.Vods = new List<Vod>();
                                }
                                foreach (var element in elements)
                                {
                                    try
                                    {
                                        // The @class test compares the whole attribute, trailing
                                        // space included, so only an exact class value matches.
                                        var titleNode = element.SelectSingleNode(".//h3[@class='yt-lockup-title ']//a");
                                        if (titleNode == null)
                                        {
                                            continue;
                                        }
                                        // Example: the title "Film: Part Two" becomes "film - part
                                        // two", which contains the lower-cased name of a movie
                                        // called "Film - Part Two".
                                        var title = titleNode.InnerText.ToLower().Replace(": ", " - ");
                                        if (!title.Contains(movie.obj.Name.ToLower()))
                                        {
                                            continue;
                                        }
                                        var detailNode = element.SelectSingleNode(".//div[@class='yt-lockup-byline ']");
                                        if (detailNode == null)
                                        {
                                            continue;
                                        }
                                        if (!detailNode.InnerText.Contains(ProviderName))
                                        {
                                            continue;
                                        }
                                        // Only one Vod per provider is kept. Later matching
                                        // results leave the first one in place, though the loop
                                        // keeps scanning.
                                        if (movie.obj.Vods.All(v => v.Provider != ProviderName))
                                        {
                                            movie.obj.Vods.Add(new Vod { Link = Baselink + titleNode.Attributes["href"].Value, Provider = ProviderName });
                                        }
                                    }
                                    catch (Exception exception)
                                    {
                                        Logger.Error(exception.ToString());
                                    }
                                }
                                // The count includes Vods the movie held before, so a movie that
                                // already had Vods is saved again even if this search added none.
                                if (movie.obj.Vods.Count == 0)
                                {
                                    return;
                                        }
                                Logger.Info($"Update movie {movie.obj.Name} - {movie.index}");
                                var updater = new MovieBatchUpdater();
                                updater.Update(movie.obj);
                            }
                            catch (Exception exception)
                            {
                                Logger.Error(exception.ToString());
                            }
                        });
            }
        }

        #endregion

        /// <summary>
        /// Matched against the byline text and stored as the provider of each Vod added.
        /// </summary>
        private const string ProviderName = "Films YouTube";

        private const string Baselink = "https://www.youtube.com";
    }
}
