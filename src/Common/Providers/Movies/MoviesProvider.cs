/*
 * Serves pages of movies by handing the date range and paging, unchanged, to the cinema
 * collection, which sorts by release date.
 */
using System;
using System.Collections.Generic;
using Common.Datas;
using Common.SharedObject.Cinemas;

namespace Common.Providers.Movies
{
    /// <summary>
    /// Takes the movies from the movie database.
    /// </summary>
    public class MoviesProvider : IMoviesProvider
    {
        public IEnumerable<Cinema> GetMovies(DateTime from, DateTime to, int skip, int take)
        {
            // Both dates are included; skip 20 and take 10 give the third page of ten.
            return MongoContext.Instance.CinemaFactory.GetProjectedMovies(from, to, skip, take);
        }
    }
}
