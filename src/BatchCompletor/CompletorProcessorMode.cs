/*
 * Holds a fixed set of string constants that name processor modes, with no logic of its own; each
 * value is a lowercase, hyphen-separated key.
 */
namespace BatchCompletor
{
    /// <summary>
    /// Being const, each value is compiled into the code that uses it, so changing a string here
    /// needs those callers rebuilt.
    /// </summary>
    public static class CompletorProcessorMode
    {
        public const string CompleteProfilePhoto = "complete-profile-photo";
        public const string CompleteNoteMovie = "complete-note-movie";
        public const string CompleteNoteMovieOnDisplay = "complete-note-movie-on-display";
        public const string CompleteNoteMovieThisWeek = "complete-note-movie-this-week";
        public const string CompleteNoteNextMovie = "complete-note-next-movie";
        public const string CompleteEvrifenUserProfile = "complete-evrifen-user-profile";
        public const string CompleteVodLinkMovie = "complete-vod-link-movie";
        public const string CompleteTrailerMovie = "complete-trailer-movie";
        public const string CompleteTrailerSeries = "complete-trailer-series";
        /// <summary>
        /// The string places "test" after "link", unlike the order in the constant's name.
        /// </summary>
        public const string CompleteVodTestLinkMovie = "complete-vod-link-test-movie";
        public const string CompleteSeancesMovie = "complete-seances-movie";
    }

}
