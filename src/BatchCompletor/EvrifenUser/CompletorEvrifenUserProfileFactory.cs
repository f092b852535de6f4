/*
 * Refreshes stored user conversations with Facebook profile data. Compute takes each conversation
 * that has Facebook conversations, fetches its sender's profile, copies name and picture onto it
 * and saves it back.
 */
using System;
using System.Linq;
using NLog;
using Common.SharedObject.Conversations;
using MoreLinq;
using FacebookHttpLib;
using Common.Datas;

namespace BatchCompletor.EvrifenUser
{
    public class CompletorEvrifenUserProfileFactory : CompletorFactory
    {
        public CompletorEvrifenUserProfileFactory(int start, int offset)
            : base(start, offset)
        {
        }

        public override void Compute()
        {

            FacebookApiHandler sender = new FacebookApiHandler();
            ////just check evrifen userconversations and get some profilepic

            MongoContext.Instance.UserConversationFactory.GetItems().Where(a => a.FacebookConversations != null).ForEach(item =>
            {
                try
                {
                    var result = sender.GetFacebookProfile(item.GetSenderId());
                    // With no profile the item is skipped; return leaves only this lambda call, so
                    // the loop continues.
                    if (result == null)
                        return;
                    // For example, "Ann" and "Lee" give "Ann Lee".
                    item.Name = result.FirstName + " " + result.LastName;
                    item.Photo = result.ProfilePic;
                    Logger.Info(string.Format("Update facebook profile for {0}", item.Name));
                    MongoContext.Instance.UserConversationFactory.UpdateUser(item);
                }
                catch (Exception e)
                {
                    // A failed lookup or update is logged for that item and does not stop the
                    // rest.
                    Logger.Error(e.ToString());
                }
            });
        }
    }
}
