/*
 * Builds the movie list for a notes-completion batch: movies projected from now through two months
 * ahead, read from the shared Mongo context's cinema factory.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common.Datas;

namespace BatchCompletor.MoviesNotes
{
    public class CompleteNoteNextMovieNotesFactory:CompletorMoviesNotesBuilder
    {
        public CompleteNoteNextMovieNotesFactory(int start, int offset)
            : base(start, offset)
        { }
        protected override IEnumerable<Common.SharedObject.Cinemas.Cinema> GetMovies()
        {
            // ToList runs the query right away, so the base class gets a fixed list; the 0 and 400
            // arguments are passed through unchanged.
            return MongoContext.Instance.CinemaFactory.GetProjectedMovies(DateTime.Now, DateTime.Now.AddMonths(2), 0, 400).ToList();
        }
    }
}
