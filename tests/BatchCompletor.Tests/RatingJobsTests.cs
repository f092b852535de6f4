/*
 * Seeds movies and commentators, runs each rating mode as the program would, and reads the stored
 * movies back keyed by name. Per-site voter counts show which movies a mode's award or date window
 * took in and what each site reported. Movie builds the seeds, Run resets the commentators
 * collection before the job and returns the result, and VoterCounts flattens a movie's notes for
 * comparison. Every test reseeds the collections it reads, because the database is shared by the
 * whole collection of test classes.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Common.Datas;
using Common.SharedObject.Cinemas;
using Common.SharedObject.Critics;
using Common.SharedObject.PersonBases;
using Xunit;

namespace BatchCompletor.Tests
{
    /// <summary>
    /// The rating jobs, run as the program runs them, on the stand-ins: Google's rating panel, then
    /// each rating site.
    /// </summary>
    [Collection("stand-ins")]
    public class RatingJobsTests
    {
        /// <summary>
        /// The link the three-award movie is given, which is also the MovieLink its new review must
        /// be stored under.
        /// </summary>
        private const string DuneLink = "http://www.allocine.fr/film/fichefilm_gen_cfilm=178014.html";

        /// <summary>
        /// The link is derived from the lowercased name, so two calls with the same name give the
        /// same link, and the review checks rely on that. Awards holds the requested number of
        /// copies of one label, and the count is all the seeds vary. Without a release date the
        /// movie is one year old; without a projecting day its list is empty.
        /// </summary>
        private static Cinema Movie(string name, int awards = 0, DateTime? releaseDate = null, DateTime? projectingDay = null)
        {
            return new Cinema
            {
                Name = name,
                Link = $"http://www.allocine.fr/film/{name.ToLower()}.html",
                Awards = Enumerable.Repeat("Prix", awards).ToList(),
                ReleaseDate = releaseDate ?? DateTime.Today.AddYears(-1),
                ProjectingDays = projectingDay == null ? new List<ProjectingDay>() : new List<ProjectingDay> { new ProjectingDay { Date = projectingDay.Value } }
            };
        }

        /// <summary>
        /// Store with no commentators still drops the collection, so a test that passes none starts
        /// from an empty one. ToDictionary throws if two stored movies share a name.
        /// </summary>
        private static Dictionary<string, Cinema> Run(string mode, int start, int offset, params Commentator[] commentators)
        {
            StandIns.Store("commentators", commentators);
            new CompletorProcessor().Process(mode, start, offset);
            return MongoContext.Instance.CinemaFactory.GetItems().ToDictionary(a => a.Name);
        }

        private static Dictionary<string, double> VoterCounts(Cinema movie)
        {
            // Throws on a movie whose ExternalNotes is null or holds two notes from one site, so
            // call it only where notes are expected.
            return movie.ExternalNotes.ToDictionary(a => a.Site, a => a.VoterCount);
        }

        [Fact]
        public void NoteMovieRatesTheMoviesWithMostAwardsFirst()
        {
            // Awards of 0, 3, 2 and 1 with a window of three starting at zero. The movie without
            // awards falls outside the window, while the two-award one is inside it yet ends with
            // no notes, as asserted below.
            var dune = Movie("Dune", 3);
            dune.Link = DuneLink;
            StandIns.Store("cinemas", Movie("Alien"), dune, Movie("Paddington", 2), Movie("Heat", 1));
            // Jane Critic's review of Heat, as an earlier run stored it.
            var jane = new Commentator("www.imdb.com", CommentLanguage.EN) { Link = "https://www.imdb.com/user/ur1/", FullName = "Jane Critic" };
            // Movie(...).Link rebuilds the same link as the stored seed, which is how the job's
            // later review of that movie matches this entry.
            jane.Critics.Add(new EntityCritics { MovieLink = Movie("Heat").Link, Comment = "Too long." });

            var movies = Run(CompletorProcessorMode.CompleteNoteMovie, 0, 3, jane);

            // Eight sites report voter counts for the three-award movie.
            Assert.Equal(new Dictionary<string, double>
            {
                ["IMDb"] = 812345, ["AlloCiné"] = 12345, ["SensCritique"] = 1200, ["Rotten Tomatoes"] = 345,
                ["L'Internaute"] = 1234, ["Cap Cinéma"] = 1234, ["Comme au Cinema"] = 567, ["Télérama"] = 2345
            }, VoterCounts(movies["Dune"]));
            var imdb = movies["Dune"].ExternalNotes.Single(a => a.Site == "IMDb");
            // The note text is kept as the site shows it, with a comma decimal, while the review's
            // note is stored as a number over a base of 10.
            Assert.Equal("8,0/10", imdb.Note);
            Assert.Equal("https://www.imdb.com/title/tt1160419/", imdb.UrlSite);
            Assert.Null(movies["Paddington"].ExternalNotes);
            Assert.Null(movies["Alien"].ExternalNotes);

            // Sorted by link, the existing reviewer comes first, followed by a second reviewer the
            // job created.
            var commentators = MongoContext.Instance.CommentatorCollectionFactory.GetItems().OrderBy(a => a.Link).ToList();
            Assert.Equal(new[] { "https://www.imdb.com/user/ur1/", "https://www.imdb.com/user/ur2/" }, commentators.Select(a => a.Link));
            // She keeps both reviews, her Heat one updated in place.
            Assert.Equal(new[] { Movie("Heat").Link, DuneLink }, commentators[0].Critics.Select(a => a.MovieLink));
            // The existing entry's comment is replaced in place rather than a second entry being
            // added, and the new review is appended after it.
            Assert.Equal("The best heist film.", commentators[0].Critics[0].Comment);
            var critic = commentators[0].Critics[1];
            Assert.Equal("Jane Critic", commentators[0].FullName);
            Assert.Equal("www.imdb.com", commentators[0].Source);
            Assert.Equal(DuneLink, critic.MovieLink);
            Assert.Equal(8, critic.Note);
            Assert.Equal(10, critic.NoteBase);
            // The stored date comes back in UTC, so it is turned to local time before its day is
            // compared.
            Assert.Equal(new DateTime(2024, 3, 5), critic.Date.ToLocalTime().Date);
            Assert.Equal("A vast and patient film.", critic.Comment);
        }

        [Fact]
        public void NoteMovieOnDisplayRatesTheMoviesOfTheLastTwentyDays()
        {
            // Released 30, 5 and 15 days ago: only the two within twenty days get notes.
            StandIns.Store("cinemas", Movie("Heat", releaseDate: DateTime.Today.AddDays(-30)),
                Movie("Alien", releaseDate: DateTime.Today.AddDays(-5)), Movie("Oppenheimer", releaseDate: DateTime.Today.AddDays(-15)));

            var movies = Run(CompletorProcessorMode.CompleteNoteMovieOnDisplay, 0, 5);

            Assert.Equal(new Dictionary<string, double> { ["AlloCiné"] = 4321, ["Télérama"] = 210 }, VoterCounts(movies["Alien"]));
            Assert.Equal(new Dictionary<string, double> { ["SensCritique"] = 980 }, VoterCounts(movies["Oppenheimer"]));
            Assert.Null(movies["Heat"].ExternalNotes);
        }

        [Fact]
        public void NoteNextMovieRatesTheMoviesOfTheNextTwoMonths()
        {
            // Releases in 10 days, 40 days, three months and 20 days. The three inside two months
            // are rated; the three-month one is not.
            StandIns.Store("cinemas", Movie("Alien", releaseDate: DateTime.Today.AddDays(10)),
                Movie("Oppenheimer", releaseDate: DateTime.Today.AddDays(40)), Movie("Heat", releaseDate: DateTime.Today.AddMonths(3)),
                Movie("Fast & Furious", releaseDate: DateTime.Today.AddDays(20)));
            // Under a dot-decimal culture; Fast & Furious's rating is in the list layout, its SensCritique count "2.5K".
            var culture = CultureInfo.CurrentCulture;
            // Both settings are changed, so any thread the job starts also parses with a dot
            // decimal and reads 2.5K as 2500. The finally block restores them so later tests keep
            // their own culture.
            CultureInfo.DefaultThreadCurrentCulture = CultureInfo.CurrentCulture = CultureInfo.GetCultureInfo("en-US");
            Dictionary<string, Cinema> movies;
            try
            {
                movies = Run(CompletorProcessorMode.CompleteNoteNextMovie, 0, 5);
            }
            finally
            {
                CultureInfo.DefaultThreadCurrentCulture = null;
                CultureInfo.CurrentCulture = culture;
            }

            Assert.Equal(2, movies["Alien"].ExternalNotes.Count);
            Assert.Equal(new Dictionary<string, double> { ["SensCritique"] = 2500 }, VoterCounts(movies["Fast & Furious"]));
            Assert.Equal(980, Assert.Single(movies["Oppenheimer"].ExternalNotes).VoterCount);
            Assert.Null(movies["Heat"].ExternalNotes);
        }

        [Fact]
        public void NoteMovieThisWeekRatesTheMoviesProjectedThisWeek()
        {
            // Projected today, in eight days and in twelve hours. The eight-day one falls outside
            // the week.
            StandIns.Store("cinemas", Movie("Heat", projectingDay: DateTime.Today), Movie("Alien", projectingDay: DateTime.Today.AddDays(8)),
                Movie("Oppenheimer", projectingDay: DateTime.Today.AddHours(12)));

            var movies = Run(CompletorProcessorMode.CompleteNoteMovieThisWeek, 0, 5);

            Assert.Equal(new Dictionary<string, double> { ["IMDb"] = 700123, ["AlloCiné"] = 9876 }, VoterCounts(movies["Heat"]));
            Assert.Single(movies["Oppenheimer"].ExternalNotes);
            Assert.Null(movies["Alien"].ExternalNotes);
            // Run stored no commentators, so the single one found here, with its single review,
            // was written by the job.
            Assert.Equal("The best heist film.", MongoContext.Instance.CommentatorCollectionFactory.GetItems().Single().Critics.Single().Comment);
        }
    }
}
