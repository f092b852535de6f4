/*
 * Describes a chat user as stored: the user's names and photo, and the Facebook conversation that
 * holds its sender id and a sync flag.
 */
using MongoDB.Bson;
using MongoDB.Bson.Serialization.Attributes;

namespace Common.SharedObject.Conversations
{
    /// <summary>
    /// A user of the chat bot, with the Facebook conversation it writes from.
    /// </summary>
    public class UserConversations
    {
        /// <summary>
        /// Kept as an ObjectId in the database and handled as a string here.
        /// </summary>
        [BsonId]
        [BsonRepresentation(BsonType.ObjectId)]
        public string Id { get; set; }

        public string Name { get; set; }

        public string FirstName { get; set; }

        public string LastName { get; set; }

        public string Photo { get; set; }

        public FacebookConversations FacebookConversations { get; set; }

        public string GetSenderId()
        {
            // Gives null instead of throwing when the user has no Facebook conversation.
            return this.FacebookConversations?.SenderId;
        }
    }

    public class FacebookConversations
    {
        public string SenderId { get; set; }

        public bool ToSynchronize { get; set; }

        public string Link { get; set; }
    }
}
