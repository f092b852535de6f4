using MongoDB.Bson;
using MongoDB.Bson.Serialization.Attributes;

namespace Common.SharedObject.PersonBases
{
    /// <summary>
    /// What every stored person has: its id and its full name.
    /// </summary>
    public abstract class PersonBase
    {
        [BsonId]
        [BsonRepresentation(BsonType.ObjectId)]
        public string Id { get; set; }

        public string FullName { get; set; }
    }
}
