/*
 * Describes a series as stored: its name and its seasons, each season numbered by Position and
 * holding its videos.
 */
using System.Collections.Generic;
using MongoDB.Bson;
using MongoDB.Bson.Serialization.Attributes;

namespace Common.SharedObject.ESeries
{
    public class Series
    {
        /// <summary>
        /// Stored as an ObjectId.
        /// </summary>
        [BsonId]
        [BsonRepresentation(BsonType.ObjectId)]
        public string Id { get; set; }

        public string Name { get; set; }

        public List<Season> Seasons { get; set; }
    }

    public class Season
    {
        public int Position { get; set; }

        public List<Video> Videos { get; set; }
    }
}
