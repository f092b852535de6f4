/*
 * Seeds movies or series, runs each YouTube job over a window, and reads them back by name to see
 * which gained a VOD offer or a trailer. Each test reseeds the collection it reads, because the
 * database is shared by the whole collection of test classes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common.Datas;
using Common.SharedObject;
using Common.SharedObject.Cinemas;
using Common.SharedObject.ESeries;
using Xunit;

namespace BatchCompletor.Tests
{
    /// <summary>
    /// The YouTube jobs, run as the program runs them, on the stand-ins.
    /// </summary>
    [Collection("stand-ins")]
    public class YoutubeJobsTests
    {
        /// <summary>
        /// ToDictionary needs the seeded names to be unique.
        /// </summary>
        private static Dictionary<string, Cinema> StoredMovies()
        {
            return MongoContext.Instance.CinemaFactory.GetItems().ToDictionary(a => a.Name);
        }

        [Fact]
        public void VodLinkMovieAddsTheYoutubeFilmsOffer()
        {
            // Spectator notes of 4, 3 and 5, where the third movie already has an offer.
            StandIns.Store("cinemas",
                new Cinema { Name = "Dune", SpectatorNote = 4 },
                new Cinema { Name = "Alien", SpectatorNote = 3 },
                new Cinema { Name = "Heat", SpectatorNote = 5, Vods = new List<Vod> { new Vod { Provider = "Canal VOD", Link = "https://vod.example/heat" } } });

            new CompletorProcessor().Process(CompletorProcessorMode.CompleteVodLinkMovie, 0, 5);

            var movies = StoredMovies();
            // Exactly one offer is added to the first movie.
            var vod = Assert.Single(movies["Dune"].Vods);
            Assert.Equal("Films YouTube", vod.Provider);
            Assert.Equal("https://www.youtube.com/watch?v=dune-vod", vod.Link);
            // The lower-noted movie gets no offer, and the movie that already had one keeps only
            // its own.
            Assert.Null(movies["Alien"].Vods);
            Assert.Equal("Canal VOD", Assert.Single(movies["Heat"].Vods).Provider);
        }

        [Fact]
        public void VodLinkTestMovieTakesTheStarWarsMoviesOnly()
        {
            // In this mode only the first movie gets an offer; the other keeps a null list.
            StandIns.Store("cinemas", new Cinema { Name = "Star Wars" }, new Cinema { Name = "Dune" });

            new CompletorProcessor().Process(CompletorProcessorMode.CompleteVodTestLinkMovie, 0, 5);

            var movies = StoredMovies();
            Assert.Equal("https://www.youtube.com/watch?v=star-wars-vod", Assert.Single(movies["Star Wars"].Vods).Link);
            Assert.Null(movies["Dune"].Vods);
        }

        [Fact]
        public void TrailerMovieAddsTheFirstResultToTheMoviesOfTheWindow()
        {
            // Released 10 days ago, in 30 days and two months ago. Only the first is inside the
            // job's window.
            StandIns.Store("cinemas",
                new Cinema { Name = "Dune", ReleaseDate = DateTime.Today.AddDays(-10) },
                new Cinema { Name = "Alien", ReleaseDate = DateTime.Today.AddDays(30) },
                new Cinema { Name = "Heat", ReleaseDate = DateTime.Today.AddMonths(-2) });

            new CompletorProcessor().Process(CompletorProcessorMode.CompleteTrailerMovie, 0, 5);

            var movies = StoredMovies();
            // The movie gets one trailer, taken from the first search result, with a duration of
            // 3:02 and 1 200 000 views read from that result.
            var video = Assert.Single(movies["Dune"].Videos);
            Assert.Equal("https://www.youtube.com/watch?v=dune-trailer", video.Link);
            Assert.Equal("Dune bande annonce VF", video.Title);
            Assert.Equal(new TimeSpan(0, 3, 2), video.Time);
            Assert.Equal(1200000, video.ViewNumber);
            Assert.Null(movies["Alien"].Videos);
            Assert.Null(movies["Heat"].Videos);
        }

        [Fact]
        public void TrailerSeriesAddsATrailerToEachSeason()
        {
            StandIns.Store("series",
                new Series { Name = "Dark", Seasons = new List<Season> { new Season { Position = 1 }, new Season { Position = 2 } } },
                new Series { Name = "Lost", Seasons = new List<Season> { new Season { Position = 1 } } });

            // A window of two starting at zero covers both series.
            new CompletorProcessor().Process(CompletorProcessorMode.CompleteTrailerSeries, 0, 2);

            var series = MongoContext.Instance.SeriesFactory.GetItems().ToDictionary(a => a.Name);
            // Each season gets its own trailer, in season order.
            Assert.Equal(new[] { "https://www.youtube.com/watch?v=dark-1", "https://www.youtube.com/watch?v=dark-2" },
                series["Dark"].Seasons.Select(season => Assert.Single(season.Videos).Link));
            // The other series' single season gets no video.
            Assert.Null(series["Lost"].Seasons.Single().Videos);
        }
    }
}
