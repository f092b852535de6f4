/*
 * Supplies movies for the notes-completion run by asking the container-resolved IMoviesProvider
 * for one page of movies dated from twenty days ago up to now, paged by Start and OffSet.
 */
using System;
using System.Collections.Generic;
using Common.Containers;
using Common.Datas;
using Common.Providers.Movies;
using Common.SharedObject.Cinemas;
using Unity;

namespace BatchCompletor.MoviesNotes
{
    public class CompletorOnDisplayMoviesNotesBuilder : CompletorMoviesNotesBuilder
    {
        public CompletorOnDisplayMoviesNotesBuilder(int start, int offset) : base(start, offset)
        {
        }

        protected override IEnumerable<Cinema> GetMovies()
        {
            // DateTime.Now is read twice, so the two bounds may differ by a few ticks.
            var startDate = DateTime.Now.AddDays(-20);
            var endDate = DateTime.Now;
            var provider = UnityContainerCommon.GetContainer().Resolve<IMoviesProvider>();
            return provider.GetMovies(startDate, endDate, Start, OffSet);
        }
    }
}
