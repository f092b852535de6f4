/*
 * Finds one YouTube trailer per movie and saves the movie. A single Chrome driver serves the whole
 * list. For each movie it loads a search for the name followed by "bande annonce", reads the
 * rendered page through SetPageResult and walks the video result nodes. The first result that
 * yields a non-empty link is taken. It is added only if no existing video of the movie has the
 * same link, and the search stops there either way. The movie is then saved through
 * MovieBatchUpdater. Failures are logged per result and per movie, so the loop continues.
 */
namespace BatchCompletor.MoviesVod.Trailers
{
    using System;
    using System.Collections.Generic;
    using System.Configuration;
    using System.Linq;

    using Common.PageParsers;
    using Common.SharedObject.Cinemas;
    using Common.Updaters.Movies;

    using Evrifen.Service.Utilities;

    using MoreLinq;

    using OpenQA.Selenium.Chrome;
    using OpenQA.Selenium.Remote;

    public class YoutubeMovieTrailerWebPageParser : YoutubeTrailerWebPageParser
    {
        #region Fields

        private readonly List<Cinema> _moviesList;

        #endregion

        #region Constructors and Destructors

        public YoutubeMovieTrailerWebPageParser(List<Cinema> moviesList)
        {
            this._moviesList = moviesList;
        }

        #endregion

        #region Methods

        #endregion

        #region Public Methods and Operators

        public override void Parse()
        {
            using (var driver = new ChromeDriver(ConfigurationManager.AppSettings["chrome-driver-location"], ChromeOptionsProvider.GetChromeOptions()))
            {
                this._moviesList.Select((o, i) => new { obj = o, index = i }).ForEach(
                    movie =>
                        {
                            try
                            {
                                // Only the movie name is escaped; the spaces and the suffix after
                                // it are inserted as written.
                                var url = $"https://www.youtube.com/results?search_query={Uri.EscapeDataString(movie.obj.Name)}  bande annonce";
                                driver.Url = url;
                                this.SetPageResult(driver);
                                // Each ytd-video-renderer node is taken as one video result on the
                                // rendered search page.
                                var elements = this.PageResult.SelectNodes("//ytd-video-renderer");
                                // With no results the movie returns before the updater runs, so it
                                // is not saved.
                                if (elements == null || !elements.Any())
                                {
                                    return;
                                }
                                // Videos is created on demand, so the duplicate check and the Add
                                // below never see null.
                                if (movie.obj.Videos == null)
                                {
                                    movie.obj.Videos = new List<Common.SharedObject.Video>();
                                }
                                foreach (var element in elements)
                                {
                                    try
                                    {
                                        var video = this.videoBuilder.Build(element, Baselink);
                                        if (!video.Link.IsNullOrEmpty())
                                        {
                                            if (movie.obj.Videos.All(a => a.Link != video.Link))
                                            {
                                                movie.obj.Videos.Add(video);
                                                Logger.Info($"add video : {video.Link}");
                                            }
                                            // The break applies even when the link was already
                                            // known, so later results are never tried.
                                            break;
                                        }
                                    }
                                    catch (Exception exception)
                                    {
                                        // If building one result fails, the loop moves on to the
                                        // next result instead of dropping the movie.
                                        Logger.Error(exception.ToString());
                                    }
                                }
                                // Runs whenever the search returned results, even if no video was
                                // added.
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
    }
}
