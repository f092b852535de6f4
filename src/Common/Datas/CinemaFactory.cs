using System;
using System.Collections.Generic;
using System.Linq;
using Common.SharedObject.Cinemas;
using MongoDB.Driver;

namespace Common.Datas
{
    public class CinemaFactory : CollectionFactory<Cinema>
    {
        public CinemaFactory(IMongoDatabase database) : base(database, "cinemas")
        {
        }

        /// <summary>
        /// Movies released between from and to, both included, in release order; skip and take
        /// page through them.
        /// </summary>
        public IEnumerable<Cinema> GetProjectedMovies(DateTime from, DateTime to, int skip, int take)
        {
            return this.Collection.Find(a => a.ReleaseDate >= from && a.ReleaseDate <= to)
                .SortBy(a => a.ReleaseDate).Skip(skip).Limit(take).ToList();
        }

        /// <summary>
        /// Movies with a projecting day in the current week, from Monday to Sunday.
        /// </summary>
        public IEnumerable<Cinema> GetMoviesProjectedThisWeek()
        {
            var monday = DateTime.Today.AddDays(-(((int)DateTime.Today.DayOfWeek + 6) % 7));
            var nextMonday = monday.AddDays(7);
            return this.Collection.Find(a => a.ProjectingDays.Any(d => d.Date >= monday && d.Date < nextMonday)).ToList();
        }

        public IEnumerable<Cinema> GetCinemasByName(string name)
        {
            return this.Collection.Find(a => a.Name.Contains(name)).ToList();
        }

        public void Update(Cinema cinema)
        {
            this.Collection.ReplaceOne(a => a.Id == cinema.Id, cinema);
        }
    }
}
