namespace Common.SharedObject
{
    /// <summary>
    /// A video-on-demand offer of a movie.
    /// </summary>
    public class Vod
    {
        public string Link { get; set; }

        public string Provider { get; set; }
    }
}
