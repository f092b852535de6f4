using System;
using System.Collections.Generic;
using Common.SharedObject.Cinemas;

namespace Common.Providers.Movies
{
    public interface IMoviesProvider
    {
        /// <summary>
        /// Movies released between from and to, paged by skip and take.
        /// </summary>
        IEnumerable<Cinema> GetMovies(DateTime from, DateTime to, int skip, int take);
    }
}
