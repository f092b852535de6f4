/*
 * Supplies movies for the notes-completion run by asking the container-resolved IMoviesProvider
 * for one page of movies dated from now up to two months ahead, paged by Start and OffSet.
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
    public class CompleteNoteNextMovieNotesBuilder : CompletorMoviesNotesBuilder
    {

        public CompleteNoteNextMovieNotesBuilder(int start, int offset) : base(start, offset)
        {
        }

        protected override IEnumerable<Cinema> GetMovies()
        {
            var startDate = DateTime.Now;
            var endDate = DateTime.Now.AddMonths(2);
            var provider = UnityContainerCommon.GetContainer().Resolve<IMoviesProvider>();
            return provider.GetMovies(startDate, endDate, Start, OffSet);
        }
    }
}
