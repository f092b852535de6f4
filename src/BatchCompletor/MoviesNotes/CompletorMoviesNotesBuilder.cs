/*
 * Defines the steps shared by the movie-notes builders: Compute gets movies from the subclass's
 * GetMovies, copies them into a list and hands that list to a GoogleMovieWebPageParser, whose
 * Parse does the work.
 */
using System.Collections.Generic;
using Common.SharedObject.Cinemas;
using Evrifen.Service.Utilities;
using System.Linq;
using Common.Datas;
using NLog;
using IProviderLogger = Evrifen.Teamcity.Loggers.IProviderLogger;
using TeamcityLogger = Evrifen.Teamcity.Loggers.TeamcityLogger;

namespace BatchCompletor.MoviesNotes
{
    public abstract class CompletorMoviesNotesBuilder : CompletorBuilder
    {
        /// <summary>
        /// Each subclass chooses which movies to process, usually paged by the Start and OffSet
        /// passed to the base constructor.
        /// </summary>
        protected abstract IEnumerable<Cinema> GetMovies();


        protected CompletorMoviesNotesBuilder(int start, int offset) : base(start, offset)
        {

        }

        public override void Compute()
        {
            var movies = GetMovies();
            var parser = new GoogleMovieWebPageParser(movies.ToList());
            parser.Parse();
        }

    }
}
