/*
 * Supplies the notes job with movies projected from two months before the run up to the run time.
 * It uses fixed arguments 0 and 400 rather than Start and OffSet.
 */
using Common.Datas;
using Common.SharedObject;
using Common.SharedObject.Cinemas;
using System.Linq;
using System;

namespace BatchCompletor.MoviesNotes
{
    public class CompletorOndisplayMoviesNotesFactory : CompletorMoviesNotesFactory
    {
        public CompletorOndisplayMoviesNotesFactory(int start, int offset) : base(start, offset)
        {
        }

        protected override System.Collections.Generic.List<Cinema> GetMovies() =>
            MongoContext.Instance.CinemaFactory.GetProjectedMovies(DateTime.Now.AddMonths(-2), DateTime.Now, 0, 400).ToList();
    }
}
