/*
 * Checks the factories of MongoContext.Instance against collections filled by StandIns.Store. The
 * tests cover the date window and paging of movies, this week's projections, search by name,
 * replacement by id, and one stored commentator per link. Tests in one xUnit collection run one
 * after another, since they share one database context.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common.Datas;
using Common.SharedObject.Cinemas;
using Common.SharedObject.Critics;
using Common.SharedObject.PersonBases;
using Xunit;

namespace BatchCompletor.Tests
{
    /// <summary>
    /// The data layer on the MongoDB stand-in.
    /// </summary>
    [Collection("stand-ins")]
    public class DataTests
    {
        /// <summary>
        /// Builds a movie with no id whose projecting days hold only a date each.
        /// </summary>
        private static Cinema Movie(string name, DateTime releaseDate, params DateTime[] projectingDays)
        {
            return new Cinema
            {
                Name = name,
                ReleaseDate = releaseDate,
                ProjectingDays = projectingDays.Select(day => new ProjectingDay { Date = day }).ToList()
            };
        }

        [Fact]
        public void ProjectedMoviesAreThoseOfTheWindowPagedInReleaseOrder()
        {
            var from = new DateTime(2026, 3, 1);
            var to = new DateTime(2026, 3, 31);
            // Stores five movies: one the day before the window, one on each bound, one inside and
            // one the day after; both bounds count as inside.
            StandIns.Store("cinemas",
                Movie("Before", from.AddDays(-1)), Movie("Last", to), Movie("First", from),
                Movie("Middle", from.AddDays(10)), Movie("After", to.AddDays(1)));

            var all = MongoContext.Instance.CinemaFactory.GetProjectedMovies(from, to, 0, 10).Select(a => a.Name);
            // Skipping 1 and taking 1 of the three movies in release order leaves the middle one.
            var page = MongoContext.Instance.CinemaFactory.GetProjectedMovies(from, to, 1, 1).Select(a => a.Name);

            Assert.Equal(new[] { "First", "Middle", "Last" }, all);
            Assert.Equal(new[] { "Middle" }, page);
        }

        [Fact]
        public void MoviesOfTheWeekHaveAProjectingDayFromMondayToSunday()
        {
            // Uses the same Monday arithmetic as the factory: Sunday (0) gives (0+6)%7 = 6 days
            // back, and Wednesday (3) gives 2.
            var monday = DateTime.Today.AddDays(-(((int)DateTime.Today.DayOfWeek + 6) % 7));
            // The Sunday evening and the Monday afternoon fall inside the week. The evening before
            // Monday and the afternoon of the next Monday fall outside, because the end bound is
            // excluded.
            StandIns.Store("cinemas",
                Movie("Sunday", monday.AddMonths(-1), monday.AddDays(6).AddHours(20)),
                Movie("Monday", monday.AddMonths(-1), monday.AddHours(14)),
                Movie("Last week", monday.AddMonths(-1), monday.AddDays(-1).AddHours(20)),
                Movie("Next week", monday.AddMonths(-1), monday.AddDays(7).AddHours(14)));

            var names = MongoContext.Instance.CinemaFactory.GetMoviesProjectedThisWeek().Select(a => a.Name).OrderBy(a => a);

            Assert.Equal(new[] { "Monday", "Sunday" }, names);
        }

        [Fact]
        public void MoviesByNameHoldTheName()
        {
            // Contains matches a substring anywhere in the name, so both titles holding "Star
            // Wars" match and Dune does not.
            StandIns.Store("cinemas", Movie("Star Wars : Episode IV", DateTime.Today), Movie("Rogue One: A Star Wars Story", DateTime.Today), Movie("Dune", DateTime.Today));

            var names = MongoContext.Instance.CinemaFactory.GetCinemasByName("Star Wars").Select(a => a.Name).OrderBy(a => a);

            Assert.Equal(new[] { "Rogue One: A Star Wars Story", "Star Wars : Episode IV" }, names);
        }

        [Fact]
        public void UpdateReplacesTheMovieOfItsId()
        {
            StandIns.Store("cinemas", Movie("Dune", DateTime.Today), Movie("Alien", DateTime.Today));
            // Reading the movie back gives the id that Update needs.
            var dune = MongoContext.Instance.CinemaFactory.GetCinemasByName("Dune").Single();

            dune.SpectatorNote = 4.5;
            dune.Awards.Add("Oscar");
            MongoContext.Instance.CinemaFactory.Update(dune);

            var stored = MongoContext.Instance.CinemaFactory.GetItems().ToDictionary(a => a.Name);
            // Two documents after the update show that ReplaceOne replaced Dune instead of adding
            // a copy, and Alien is left unchanged.
            Assert.Equal(2, stored.Count);
            Assert.Equal(4.5, stored["Dune"].SpectatorNote);
            Assert.Equal(new[] { "Oscar" }, stored["Dune"].Awards);
            Assert.Empty(stored["Alien"].Awards);
        }

        [Fact]
        public void CommentatorsAreKeptOncePerLink()
        {
            StandIns.Store<Commentator>("commentators");
            var factory = MongoContext.Instance.CommentatorCollectionFactory;
            // The first Add inserts, because no id is set and the link is new. The second Add
            // finds that document by its link and replaces it, so one commentator remains, with
            // the new name.
            factory.Add(new List<Commentator> { new Commentator("www.imdb.com", CommentLanguage.EN) { Link = "https://www.imdb.com/user/ur1/", FullName = "First" } });

            factory.Add(new List<Commentator> { new Commentator("www.imdb.com", CommentLanguage.EN) { Link = "https://www.imdb.com/user/ur1/", FullName = "Renamed" } });

            Assert.Equal("Renamed", factory.GetItems().Single().FullName);
        }
    }
}
