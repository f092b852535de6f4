/*
 * Looks up a YouTube trailer for each cinema in the supplied list and saves it on that cinema. One
 * Chrome driver is opened for the whole run and loads a search results page for each cinema's
 * name. The rendered results are read through PageResult with XPath, and the first result that has
 * a link becomes a Video. That Video is added to the cinema's Videos unless a video with the same
 * link is already there, and the cinema is then written back through MongoContext. Errors are
 * logged per result and per cinema, so one failure does not stop the batch.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Text.RegularExpressions;
using Common.Datas;
using Common.PageParsers;
using Common.SharedObject.Cinemas;
using MoreLinq;
using OpenQA.Selenium;
using OpenQA.Selenium.Chrome;
using Evrifen.Service.Utilities;

namespace BatchCompletor.MoviesVod
{
    public class YoutubeMovieTrailerWebPageParser : WebPageParser
    {
        /// <summary>
        /// Cinemas to enrich; each one is changed in place and then persisted.
        /// </summary>
        private readonly List<Cinema> _moviesList;
        /// <summary>
        /// YouTube result hrefs are relative, so this prefix turns them into full links.
        /// </summary>
        private const string Baselink = "https://www.youtube.com";

        public YoutubeMovieTrailerWebPageParser(List<Cinema> moviesList)
        {
            this._moviesList = moviesList;
        }

        public override void Parse()
        {
            // The driver is disposed only after every cinema has been processed, so all searches
            // share one browser session.
            using (var driver = new ChromeDriver(ConfigurationManager.AppSettings["chrome-driver-location"]))
            {
                _moviesList.Select((o, i) => new { obj = o, index = i }).ForEach(movie =>
                {
                    try
                    {
                        var link = $"https://www.youtube.com/results?search_query={Uri.EscapeDataString(movie.obj.Name)}  bande annonce";
                        driver.Url = link;
                        // The XPath queries below read PageResult, so it has to be filled from the
                        // page the driver just loaded.
                        SetPageResult(driver);
                        var container = PageResult.SelectNodes("//ytd-video-renderer");
                        // This return leaves only the current lambda call, so a cinema with no
                        // results is skipped and is not updated.
                        if (container == null || !container.Any()) return;
                        // Videos is created only when there are results to add to it.
                        if (movie.obj.Videos == null)
                        {
                            movie.obj.Videos = new List<Common.SharedObject.Video>();
                        }
                        foreach (var element in container)
                        {
                            // Any parse error in one result, such as a non-numeric duration, drops
                            // that result and moves on to the next one.
                            try
                            {
                                var video = new Common.SharedObject.Video
                                {
                                    Type = Common.SharedObject.VideoType.TrailerMovie,
                                    Date = DateTime.Now
                                };
                                var image = element.SelectSingleNode(".//yt-img-shadow//img");
                                if (image != null) video.Image = image.Attributes["src"].Value;

                                var link_el = element.SelectSingleNode(".//ytd-thumbnail//a[@id='thumbnail']");
                                if (link_el != null) video.Link = Baselink + link_el.Attributes["href"].Value;

                                var title = element.SelectSingleNode(".//div[contains(@class,'text-wrapper')]//h3//a");
                                if (title != null) video.Title = Utility.InnerTextCleaner(title.InnerText);

                                var time = element.SelectSingleNode(".//ytd-thumbnail//ytd-thumbnail-overlay-time-status-renderer//span");
                                if (time != null)
                                {
                                    // A duration such as "3:45" splits into minutes 3 and seconds
                                    // 45.
                                    var timeArr = Utility.InnerTextCleaner(time.InnerText).Split(':');
                                    var minutes = int.Parse(timeArr[0]);
                                    var seconds = int.Parse(timeArr[1]);
                                    video.Time = new TimeSpan(0, minutes, seconds);
                                }

                                var viewNode = element.SelectNodes(".//ytd-video-meta-block//div[@id='metadata-line']//span");
                                if (viewNode != null && viewNode.Count > 0)
                                {
                                    var vNode = viewNode.FirstOrDefault(a => a.InnerText.Contains("vues"));
                                    if (vNode != null)
                                    {
                                        var viewCountDirt = Utility.InnerTextCleaner(vNode.InnerText);
                                        // Whitespace, "vues" and the k/M suffixes are stripped to
                                        // leave only the number, while the cleaned text keeps the
                                        // suffix that picks the multiplier. For example, "1,2 k
                                        // vues" gives the number "1,2" and a multiplier of 1000,
                                        // so the view count is 1200.
                                        var viewCount = Regex.Replace(vNode.InnerText.Replace("\r\n", string.Empty), @"\s+", "").Replace("vues", string.Empty).Replace("M", string.Empty).Replace("k", string.Empty).Trim();
                                        if (viewCountDirt.Contains("k"))
                                        {
                                            video.ViewNumber = Convert.ToInt32(TryParse(viewCount) * 1000);   
                                        }
                                        else if (viewCountDirt.Contains("M"))
                                        {
                                            video.ViewNumber = Convert.ToInt32(TryParse(viewCount) * 1000000);
                                        }
                                        else
                                        {
                                            video.ViewNumber = Convert.ToInt32(TryParse(viewCount));
                                        }
                                    }
                                }
                                // Results without a link are skipped and the next result is tried.
                                if (!Utility.IsNullOrEmpty(video.Link))
                                {
                                    if (movie.obj.Videos.All(a => a.Link != video.Link))
                                    {
                                        movie.obj.Videos.Add(video);
                                        Logger.Info($@"add video : {video.Link}");
                                    }

                                    // The loop stops at the first linked result, even when that
                                    // video was already present, so at most one video is added per
                                    // cinema per run.
                                    break;
                                }
                            }
                            catch (Exception e)
                            {
                                Logger.Error(e.ToString());
                            }
                        }
                        // The cinema is saved whenever results were found, whether or not a video
                        // was added.
                        MongoContext.Instance.CinemaFactory.Update(movie.obj);
                    }
                    catch (Exception e)
                    {
                        Logger.Error(e.ToString());
                    }
                });
            }
        }

        /// <summary>
        /// The comma is first swapped for a dot and parsed with the current culture. If that fails,
        /// the raw input is parsed as it is. For example, "1,2" becomes "1.2" and parses to 1.2.
        /// </summary>
        private decimal TryParse(string input)
        {
            try
            {
                return decimal.Parse(input.Replace(",", "."));
            }
            catch (FormatException)
            {
                return decimal.Parse(input);
            }
        }


        /// <summary>
        /// No wait is done for this parser, so the page is read as soon as the URL has been set.
        /// </summary>
        protected override void WaitAllThingsLoaded(IWebDriver driver)
        {
        }
    }
}
