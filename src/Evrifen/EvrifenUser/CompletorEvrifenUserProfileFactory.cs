/*
 * Refreshes stored user conversations with their Facebook profile name and picture, saving each
 * updated record back through MongoContext.
 */
using System.Linq;
using Common.Datas;
using Common.SharedObject.Conversations;
using Evrifen.CompletorPhoto;
using FacebookHttpLib;
using MoreLinq;

namespace Evrifen.EvrifenUser
{
    public class CompletorEvrifenUserProfileFactory : CompletorFactory
    {
        public CompletorEvrifenUserProfileFactory(int start, int offset) : base(start, offset)
        {
        }

        public override void Compute()
        {
            var faceSender = new FacebookApiHandler();
            
            // Only conversations with non-null FacebookConversations are visited, with one
            // GetFacebookProfile call per visited item.
            MongoContext.Instance.UserConversationFactory.GetItems().Where(a => a.FacebookConversations != null)
                .ForEach(delegate(UserConversations item)
                {
                    var profileInfo = faceSender.GetFacebookProfile(item.GetSenderId());
                    // A null profile leaves the record untouched; otherwise the name becomes first
                    // and last name joined by one space.
                    if (profileInfo != null)
                    {
                        item.Name = profileInfo.FirstName + " " + profileInfo.LastName;
                        item.Photo = profileInfo.ProfilePic;
                        MongoContext.Instance.UserConversationFactory.UpdateUser(item);
                    }
                });
        }
    }
}
