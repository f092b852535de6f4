/*
 * Carries the arguments for GaumontParsing's browser search: film, room, place, date, showing
 * hour, projection type, account and seat count.
 */
using System;

namespace BatchCompletor.MoviesSeance.Gaumont
{
    public class GaumontParsingRequest
    {
        public string FilmId { get; set; }
        public string FilmName { get; set; }
        public string Room { get; set; }
        public string Dept { get; set; }
        public string City { get; set; }
        public DateTime Date { get; set; }
        public string SeanceHour { get; set; }
        public string FilmProjectionType { get; set; }
        public string UserName { get; set; }
        public string Password { get; set; }
        /// <summary>
        /// GaumontParsingPerformer always sets this to 1.
        /// </summary>
        public long SeatNumber { get; set; }
    }
}
