/*
 * Holds the seat counts by category, a total place number, a seance image URL and a link for one
 * seance, as plain settable properties with no logic.
 */
namespace BatchCompletor.MoviesSeance.Gaumont
{
    public class AvailableSeats
    {
        #region Public Properties

        public int StandardSeatNumber { get; set; }

        public int DuoSeatNumber { get; set; }

        public int GlobalSeatNumber { get; set; }

        public int TotalPlaceNumber { get; set; }

        public string SeanceImageUrl { get; set; }

        #endregion

        public string Link { get; set; }
    }
}
