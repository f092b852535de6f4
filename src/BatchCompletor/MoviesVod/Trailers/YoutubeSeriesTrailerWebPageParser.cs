/*
 * Finds a YouTube trailer for each season of each series and saves the series. One Chrome driver
 * serves the whole list. For every season it searches the series name, "saison" and the season
 * position followed by "bande annonce", then parses the rendered result nodes. It keeps the first
 * result that yields a link and adds that link only when the season does not already hold it. Once
 * all seasons are handled, the whole series is saved once through SeriesBatchUpdater. Errors are
 * caught per result, per season and per series, so a failure skips only that unit.
 */
namespace BatchCompletor.MoviesVod.Trailers
{
    using System;
    using System.Collections.Generic;
    using System.Configuration;
    using System.Linq;

    using Common.PageParsers;
    using Common.SharedObject.ESeries;
    using Common.Updaters._Series;

    using Evrifen.Service.Utilities;

    using MoreLinq;

    using OpenQA.Selenium.Chrome;

    public class YoutubeSeriesTrailerWebPageParser : YoutubeTrailerWebPageParser
    {
        #region Fields

        private readonly List<Series> _seriesList;

        #endregion

        #region Constructors and Destructors

        public YoutubeSeriesTrailerWebPageParser(List<Series> series)
        {
            this._seriesList = series;
        }

        #endregion

        #region Public Methods and Operators

        public override void Parse()
        {
            using (var driver = new ChromeDriver(ConfigurationManager.AppSettings["chrome-driver-location"], ChromeOptionsProvider.GetChromeOptions()))
            {
                this._seriesList.Select((o, i) => new { obj = o, index = i }).ForEach(
                    series =>
                        {
                            try
                            {
                                // A series with null Seasons is skipped entirely and is not saved.
                                if (series.obj.Seasons == null)
                                {
                                    return;
                                }
                                series.obj.Seasons.ForEach(
                                    season =>
                                        {
                                            try
                                            {
                                                // For a season at position 2, the query is the
                                                // escaped name followed by " saison 2 bande
                                                // annonce". Only the name is escaped.
                                                var url = $"https://www.youtube.com/results?search_query={Uri.EscapeDataString(series.obj.Name)} saison {season.Position} bande annonce";
                                                driver.Url = url;
                                                this.SetPageResult(driver);
                                                var elements = this.PageResult.SelectNodes("//ytd-video-renderer");
                                                // This return leaves only the current season's
                                                // lambda, so the ForEach moves on to the next season
                                                // and the series is still saved.
                                                if (elements == null || !elements.Any())
                                                {
                                                    return;
                                                }
                                                // Videos is created on demand, so the duplicate
                                                // check and the Add below never see null.
                                                if (season.Videos == null)
                                                {
                                                    season.Videos = new List<Common.SharedObject.Video>();
                                                }
                                                foreach (var element in elements)
                                                {
                                                    try
                                                    {
                                                        var video = this.videoBuilder.Build(element, Baselink);
                                                        if (!video.Link.IsNullOrEmpty())
                                                        {
                                                            if (season.Videos.All(a => a.Link != video.Link))
                                                            {
                                                                season.Videos.Add(video);
                                                                Logger.Info($"add video : {video.Link}");
                                                            }
                                                            // Stops at the first result that has a link, whether
                                                            // or not that link was new to the season.
                                                            break;
                                                        }
                                                    }
                                                    catch (Exception exception)
                                                    {
                                                        Logger.Error(exception.ToString());
                                                    }
                                                }
                                            }
                                            catch (Exception exception)
                                            {
                                                // A failure in one season, such as a page load, is
                                                // logged and the remaining seasons are still
                                                // searched.
                                                Logger.Error(exception.ToString());
                                            }
                                        });

                                // The series is saved even when no season gained a video, as long
                                // as Seasons was not null.
                                var updater = new SeriesBatchUpdater();
                                updater.Update(series.obj);
                            }
                            catch (Exception exception)
                            {
                                // A failure that escapes the season loop or the save skips only
                                // this series.
                                Logger.Error(exception.ToString());
                            }
                        });
            }
        }

        #endregion
    }
}
