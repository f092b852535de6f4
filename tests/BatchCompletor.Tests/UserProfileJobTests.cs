/*
 * Seeds five conversation users with varied Facebook data and runs the user profile job. It checks
 * that only the first user takes its full name, first and last names, photo and profile link from
 * the server on port 8090. The four others keep the name Old.
 */
using System.Linq;
using Common.Datas;
using Common.SharedObject.Conversations;
using Xunit;

namespace BatchCompletor.Tests
{
    /// <summary>
    /// The user profile job, run as the program runs it, on the Graph API stand-in.
    /// </summary>
    [Collection("stand-ins")]
    public class UserProfileJobTests
    {
        /// <summary>
        /// Every user starts named Old, so a changed name shows that the job wrote it.
        /// </summary>
        private static UserConversations User(string id, string senderId, bool toSynchronize)
        {
            return new UserConversations { Id = id, Name = "Old", FacebookConversations = new FacebookConversations { SenderId = senderId, ToSynchronize = toSynchronize } };
        }

        [Fact]
        public void UserProfileTakesTheFacebookProfileOfTheUsersToSynchronize()
        {
            // The seed holds one user to synchronize, one not to, two flagged users the job leaves
            // alone according to the assertions, and one with no Facebook data at all.
            StandIns.Store("userConversations",
                User("65a000000000000000000101", "100", true),
                User("65a000000000000000000102", "200", false),
                User("65a000000000000000000103", "999", true),
                User("5885fd2b4ecf0d266c10bc13", "300", true),
                new UserConversations { Id = "65a000000000000000000104", Name = "Old" });

            new CompletorProcessor().Process(CompletorProcessorMode.CompleteEvrifenUserProfile, 0, 5);

            var users = MongoContext.Instance.UserConversationFactory.GetItems().ToDictionary(a => a.Id);
            var camille = users["65a000000000000000000101"];
            Assert.Equal("Camille Martin", camille.Name);
            Assert.Equal("Camille", camille.FirstName);
            Assert.Equal("Martin", camille.LastName);
            Assert.Equal("http://127.0.0.1:8090/images/camille-200x200.png", camille.Photo);
            Assert.Equal("https://www.facebook.com/camille.martin", camille.FacebookConversations.Link);
            // All four other users keep the name Old.
            Assert.All(new[] { "65a000000000000000000102", "65a000000000000000000103", "5885fd2b4ecf0d266c10bc13", "65a000000000000000000104" },
                id => Assert.Equal("Old", users[id].Name));
            // The unflagged user gets no profile link either.
            Assert.Null(users["65a000000000000000000102"].FacebookConversations.Link);
        }
    }
}
