/*
 * Reports whether a seat search updated the showing's Seance.
 */
namespace BatchCompletor.MoviesSeance.Gaumont
{
    public class GaumontParsingPerformerResponse
    {
        public bool IsUpdated { get; set; }
    }
}
