namespace Common.SharedObject
{
    /// <summary>
    /// A rating given to a movie by an outside site, with the page it comes from.
    /// </summary>
    public class ExternalNote
    {
        public string Site { get; set; }

        public string Note { get; set; }

        public string UrlSite { get; set; }

        public double VoterCount { get; set; }
    }
}
