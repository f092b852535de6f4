/*
 * Refreshes the name, photo and link of conversation users from their Facebook profiles. Compute
 * walks every UserConversations that has FacebookConversations set and skips those not flagged
 * ToSynchronize. For each remaining item it fetches the profile by sender id through one shared
 * FacebookApiHandler. It then copies the names, picture and link onto the item before UpdateUser
 * saves it. An exception on one item is logged and the walk moves on to the next. Start and offset
 * are passed to the base class but are not used here.
 */
using System;
using System.Linq;
using FacebookHttpLib;
using BatchCompletor.MoviesNotes;
using Common;
using Evrifen.Service.Utilities;
using Common.Datas;
using Common.SharedObject.Conversations;
using MoreLinq;

namespace BatchCompletor.Users
{
    public class CompletorEvrifenUserProfileFactory : CompletorBuilder
    {
        public CompletorEvrifenUserProfileFactory(int start, int offset):base(start, offset)
        {
            
        }

        public override void Compute()
        {
            var envoyer = new FacebookApiHandler();
            
            MongoContext.Instance.UserConversationFactory.GetItems()
                .Where(a => a.FacebookConversations != null)
                .ForEach(delegate(UserConversations item)
            {
                try
                {
                    if (!item.FacebookConversations.ToSynchronize) return;
                    var facebookInfos = envoyer.GetFacebookProfile(item.GetSenderId());
                    // A missing or incomplete profile is logged, and that item is left unchanged.
                    if (facebookInfos == null || !facebookInfos.IsComplete())
                    {
                        Logger.Error(string.Format("Impossible to get Facebook profile for {0}",
                            item.GetSenderId()));
                        return;
                    }
                    // The record with this id is never updated, although its profile has already
                    // been fetched at this point.
                    if (item.Id == "5885fd2b4ecf0d266c10bc13") return;
                    // The first and last names are joined with one space, so "First" and "Last"
                    // give "First Last".
                    item.Name = facebookInfos.FirstName + " " + facebookInfos.LastName;
                    item.FirstName = facebookInfos.FirstName;
                    item.LastName = facebookInfos.LastName;                                       
                    item.Photo = facebookInfos.ProfilePic;
                    if (item.FacebookConversations != null) item.FacebookConversations.Link = facebookInfos.Link;                    
                    Logger.Info(string.Format("Update facebook profile for {0}",item.Name));                    
                    MongoContext.Instance.UserConversationFactory.UpdateUser(item);
                }
                catch (Exception ex)
                {
                    Logger.Error(ex.ToString());   
                }
            });
        }
    }
}
