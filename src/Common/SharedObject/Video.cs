using System;

namespace Common.SharedObject
{
    public enum VideoType
    {
        Youtube,
        TrailerMovie
    }

    /// <summary>
    /// A video found for a movie or a season.
    /// </summary>
    public class Video
    {
        public VideoType Type { get; set; }

        public DateTime Date { get; set; }

        public string Image { get; set; }

        public string Link { get; set; }

        public string Title { get; set; }

        public TimeSpan Time { get; set; }

        public int ViewNumber { get; set; }
    }
}
