/*
 * Defines the accepted mode strings and a processor that turns one mode into a factory and runs
 * it.
 */
using Evrifen.CompletorPhoto;

namespace Evrifen.CompletorPhoto
{
    public static class CompletorProcessorMode
    {
        public static string CompleteProfilePhoto = "complete-profile-photo";
        public static string CompleteNoteMovie = "complete-note-movie";
        public static string CompleteNoteMovieOnDisplay = "complete-note-movie-on-display";
        public static string CompleteNoteMovieThisWeek = "complete-note-movie-this-week";
        public static string CompleteEvrifenUserProfile = "complete-evrifen-user-profile";
    }

    public class CompletorProcessor
    {
        internal void Process(string mode, int start, int offset)
        {
            // An unknown mode fails here with KeyNotFoundException, and a null mode with
            // ArgumentNullException, before any factory work begins.
            CompletorFactory factory = CompletorFactoryFabric.Instance.Get(mode, start, offset);
            factory.Compute();
        }
    }
}
