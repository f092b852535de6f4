/*
 * Replaces a chat user's whole stored document by id in the userConversations collection.
 */
using Common.SharedObject.Conversations;
using MongoDB.Driver;

namespace Common.Datas
{
    public class UserConversationFactory : CollectionFactory<UserConversations>
    {
        public UserConversationFactory(IMongoDatabase database) : base(database, "userConversations")
        {
        }

        public void UpdateUser(UserConversations user)
        {
            // No document is added when the id matches none.
            this.Collection.ReplaceOne(a => a.Id == user.Id, user);
        }
    }
}
