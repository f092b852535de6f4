/*
 * Holds the inputs of one GaumontParsingPerformer run: the cinema, day, room, format and seance,
 * and the two-character address code. Also holds the single flag the run returns.
 */
using Common.Datas;
using Common.SharedObject;
using Common.SharedObject.Cinemas;
using Evrifen.Service.Utilities;
using Evrifen.Teamcity.Loggers;
using NLog;

namespace BatchCompletor.MoviesSeance
{
    public class GaumontParsingPerformerRequest
    {
        public GaumontParsingPerformerRequest(Cinema movie, ProjectingDay day, ProjectingRoom room, ProjectingFormat format, Seance seance, string dept)
        {
            Movie = movie;
            Day = day;
            Room = room;
            Format = format;
            Seance = seance;
            Dept = dept;
        }

        public Cinema Movie { get; set; }

        public ProjectingDay Day { get; set; }

        public ProjectingRoom Room { get; set; }
        
        public ProjectingFormat Format { get; set; }

        public Seance Seance { get; set; }

        public string Dept { get; set; }
    }

    public class GaumontParsingPerformerResponse
    {
        /// <summary>
        /// False by default; set to true only when seat counts were copied onto the seance.
        /// </summary>
        public bool IsUpdated { get; set; }
    }
}
