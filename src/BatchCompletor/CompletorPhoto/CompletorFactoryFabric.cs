/*
 * Maps each mode string to a function that builds a completor from a start index and an offset.
 * The constructor registers eleven modes, and Get looks the mode up and calls its function with
 * the given start and offset. A new builder is created on every call, so callers never share
 * builder state. If two mode constants held the same string, the second Add would throw
 * ArgumentException while Instance is being built.
 */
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
    public class CompletorFactoryFabric : Dictionary<string, Func<int, int, CompletorBuilder>>
    {
        /// <summary>
        /// Instance is built once when the type is first used. The public constructor can still
        /// create other tables, and each one registers the same eleven modes.
        /// </summary>
        public static CompletorFactoryFabric Instance { get; } = new CompletorFactoryFabric();
        public CompletorFactoryFabric()
        {
            Add(CompletorProcessorMode.CompleteProfilePhoto, ((start, offset) => new CompletorProfilPhotoBuilder(start, offset)));
            Add(CompletorProcessorMode.CompleteEvrifenUserProfile, ((start, offset) => new CompletorEvrifenUserProfileFactory(start, offset)));
            Add(CompletorProcessorMode.CompleteNoteMovie, ((start, offset) => new CompletorAllMoviesNotesBuilder(start, offset)));
            Add(CompletorProcessorMode.CompleteNoteMovieOnDisplay, ((start, offset) => new CompletorOnDisplayMoviesNotesBuilder(start, offset)));
            Add(CompletorProcessorMode.CompleteNoteNextMovie, ((start, offset) => new CompleteNoteNextMovieNotesBuilder(start, offset)));
            Add(CompletorProcessorMode.CompleteNoteMovieThisWeek, ((start, offset) => new CompletorThisWeekMoviesNotesBuilder(start, offset)));
            Add(CompletorProcessorMode.CompleteVodLinkMovie, ((start, offset) => new CompletorVodLinkAllMoviesNoSetBuilder(start, offset)));
            Add(CompletorProcessorMode.CompleteTrailerMovie, ((start, offset) => new CompletorMovieTrailerBuilder(start, offset)));
            Add(CompletorProcessorMode.CompleteTrailerSeries, ((start, offset) => new CompletorSeriesTrailerBuilder(start, offset)));
            Add(CompletorProcessorMode.CompleteVodTestLinkMovie, ((start, offset) => new CompletorVodLinkTestBuilder(start, offset)));
            Add(CompletorProcessorMode.CompleteSeancesMovie, ((start, offset) => new CompletorMoviesSeancesFactory(start, offset)));
        }

        /// <summary>
        /// A mode that is not registered makes the indexer throw KeyNotFoundException. Nothing
        /// falls back to a default builder.
        /// </summary>
        public CompletorBuilder Get(string mode, int start, int offset)
        {
            return this[mode](start, offset);
        }
    }
}
