using System;
using System.Collections.Generic;
using BatchCompletor.MoviesNotes;
using BatchCompletor.MoviesSeance;
using BatchCompletor.MoviesVod;
using BatchCompletor.MoviesVod.Trailers;
using BatchCompletor.MoviesVod.Vods;
using BatchCompletor.Users;

namespace BatchCompletor.CompletorPhoto
{
    /// <summary>
    /// Maps a job mode name to a builder factory that takes (start, offset).
    /// </summary>
    public class CompletorFactoryFabric : Dictionary<string, Func<int, int, CompletorBuilder>>
    {
        public static CompletorFactoryFabric Instance { get; } = new CompletorFactoryFabric();
        public CompletorFactoryFabric()
        {
            Add("complete-profile-photo", ((start, offset) => new CompletorProfilPhotoBuilder(start, offset)));
            Add("complete-evrifen-user-profile",  ((start, offset) => new CompletorEvrifenUserProfileFactory(start, offset)));
            Add("complete-note-movie"   ,       ((start, offset) => new CompletorAllMoviesNotesBuilder(start, offset)));
            Add("complete-note-movie-on-display",       ((start, offset) => new CompletorOnDisplayMoviesNotesBuilder(start, offset)));
            Add("complete-note-next-movie"   ,       ((start, offset) => new CompleteNoteNextMovieNotesBuilder(start, offset)));
            Add("complete-note-movie-this-week"   , ((start, offset) => new CompletorThisWeekMoviesNotesBuilder(start, offset)));
            Add("complete-vod-link-movie",      ((start, offset) => new CompletorVodLinkAllMoviesNoSetBuilder(start, offset)));
            Add("complete-trailer-movie", ((start, offset) => new CompletorMovieTrailerBuilder(start, offset)));
            Add("complete-trailer-series", ((start, offset) => new CompletorSeriesTrailerBuilder(start, offset)));
            Add("complete-vod-link-test-movie", ((start, offset) => new CompletorVodLinkTestBuilder(start, offset)));
            Add("complete-seances-movie", ((start, offset) => new CompletorMoviesSeancesFactory(start, offset)));
        }

        public CompletorBuilder Get(string mode, int start, int offset)
        {
            // An unknown mode throws KeyNotFoundException.
            return this[mode](start, offset);
        }
    }
}
