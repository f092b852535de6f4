using System;
using System.Collections.Generic;
using MongoDB.Bson;
using MongoDB.Bson.Serialization.Attributes;

namespace Common.SharedObject.Cinemas
{
    /// <summary>
    /// A movie as its own record: its name, release date, link and the ratings of outside sites.
    /// </summary>
    public class Film
    {
        [BsonId]
        [BsonRepresentation(BsonType.ObjectId)]
        public string Id { get; set; }

        public string Name { get; set; }

        public DateTime ReleaseDate { get; set; }

        public string Link { get; set; }

        public List<ExternalNote> ExternalNotes { get; set; }

        public string GetLink()
        {
            return this.Link;
        }
    }

    /// <summary>
    /// A movie as the cinemas show it: its awards, videos, offers and projecting days.
    /// </summary>
    public class Cinema : Film
    {
        public Film Movie => this;

        public List<string> Awards { get; set; } = new List<string>();

        public double SpectatorNote { get; set; }

        public List<Vod> Vods { get; set; }

        public List<Video> Videos { get; set; }

        public List<ProjectingDay> ProjectingDays { get; set; } = new List<ProjectingDay>();
    }

    public class ProjectingDay
    {
        public DateTime Date { get; set; }

        public List<ProjectingRoom> Rooms { get; set; } = new List<ProjectingRoom>();
    }

    public class ProjectingRoom
    {
        public string Name { get; set; }

        public string Address { get; set; }

        public List<ProjectingFormat> Formats { get; set; } = new List<ProjectingFormat>();
    }

    public class ProjectingFormat
    {
        public string Name { get; set; }

        public List<Seance> Seances { get; set; } = new List<Seance>();
    }

    public class Seance
    {
        /// <summary>
        /// The starting time, as "HH:mm".
        /// </summary>
        public string Time { get; set; }

        public int GlobalSeatNumber { get; set; }

        public int StandardSeatNumber { get; set; }

        public int DuoSeatNumber { get; set; }

        public int TotalPlaceNumber { get; set; }

        public string ImageUrl { get; set; }

        public string Link { get; set; }
    }
}
