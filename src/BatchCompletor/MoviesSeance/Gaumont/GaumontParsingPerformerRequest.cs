/*
 * Bundles what identifies one showing to check for GaumontParsingPerformer: the movie, day, room,
 * format, seance, department and city.
 */
using Common.SharedObject.Cinemas;

namespace BatchCompletor.MoviesSeance.Gaumont
{
    public class GaumontParsingPerformerRequest
    {

        public GaumontParsingPerformerRequest(Cinema movie, ProjectingDay day, ProjectingRoom room, ProjectingFormat format, Seance seance, string dept, string city)
        {
            Movie = movie;
            Day = day;
            Room = room;
            Format = format;
            Seance = seance;
            Dept = dept;
            City = city;
        }

        public Cinema Movie { get; set; }
        public ProjectingDay Day { get; set; }
        public ProjectingRoom Room { get; set; }
        public ProjectingFormat Format { get; set; }
        /// <summary>
        /// The performer writes the seat figures it finds into this Seance, so the caller sees them
        /// through its own object.
        /// </summary>
        public Seance Seance { get; set; }
        public string Dept { get; set; }
        public string City { get; set; }
    }
}
