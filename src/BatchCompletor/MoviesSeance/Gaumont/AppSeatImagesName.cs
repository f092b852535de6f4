/*
 * Holds the image file names that the app seating map uses for each seat type.
 * AppSeatsNumberParser compares each seat image's file name with these values.
 */
namespace BatchCompletor.MoviesSeance.Gaumont
{
	public class AppSeatImagesName
	{ 
		public const string Empty = "empty.svg";
		public const string Handicapped = "handicapped.svg";
		public const string Classic = "classic.svg";
		public const string ClassicAllocated = "classic-allocated.svg";
		public const string Duo = "duo.svg";
		public const string DuoAllocated = "duo-allocated.svg";
	}
}
