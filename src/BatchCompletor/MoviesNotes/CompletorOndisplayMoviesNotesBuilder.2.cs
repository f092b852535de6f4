/*
 * Gives the notes-completion batch the movies projected over the two months up to now, read from
 * the shared Mongo context's cinema factory.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common.Datas;

namespace BatchCompletor.MoviesNotes
{
    public class CompletorOndisplayMoviesNotesBuilder : CompletorMoviesNotesBuilder
    {
        public CompletorOndisplayMoviesNotesBuilder(int start, int offset)
            : base(start, offset)
        { }

        protected override IEnumerable<Common.SharedObject.Cinemas.Cinema> GetMovies()
        {
            // AddMonths(-2) falls back to the last day of the target month when that month is
            // shorter, so a run on the 31st starts at the end of a shorter month.
            return MongoContext.Instance.CinemaFactory.GetProjectedMovies(DateTime.Now.AddMonths(-2), DateTime.Now, 0, 400).ToList();
        }
    }
}
