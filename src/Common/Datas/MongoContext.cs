/*
 * Opens the movie database once for the whole program and gives one factory per collection. The
 * single Instance is built on first use. Its constructor registers the convention first, so every
 * document type read later skips stored fields that have no matching property. It then takes the
 * database name from the connection string's URL. A missing "mongo" connection string makes that
 * first use throw.
 */
using System.Configuration;
using MongoDB.Bson.Serialization.Conventions;
using MongoDB.Driver;

namespace Common.Datas
{
    /// <summary>
    /// The movie database, reached through the "mongo" connection string of the settings, and its
    /// collections.
    /// </summary>
    public class MongoContext
    {
        /// <summary>
        /// Shared by PersonFactory and PersonBaseFactory, which read the same documents.
        /// </summary>
        internal const string PersonsCollection = "persons";

        public static MongoContext Instance { get; } = new MongoContext();

        private MongoContext()
        {
            // Stored documents may hold more fields than this program reads.
            ConventionRegistry.Register("evrifen", new ConventionPack { new IgnoreExtraElementsConvention(true) }, type => true);
            var url = new MongoUrl(ConfigurationManager.ConnectionStrings["mongo"].ConnectionString);
            var database = new MongoClient(url).GetDatabase(url.DatabaseName);
            this.CinemaFactory = new CinemaFactory(database);
            this.PersonFactory = new PersonFactory(database);
            this.PersonBaseFactory = new PersonBaseFactory(database);
            this.UserConversationFactory = new UserConversationFactory(database);
            this.CommentatorCollectionFactory = new CommentatorCollectionFactory(database);
            this.SeriesFactory = new SeriesFactory(database);
        }

        public CinemaFactory CinemaFactory { get; }

        public PersonFactory PersonFactory { get; }

        public PersonBaseFactory PersonBaseFactory { get; }

        public UserConversationFactory UserConversationFactory { get; }

        public CommentatorCollectionFactory CommentatorCollectionFactory { get; }

        public SeriesFactory SeriesFactory { get; }
    }
}
