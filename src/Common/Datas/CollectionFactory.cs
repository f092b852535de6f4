/*
 * Binds one typed MongoDB collection for the factories that derive from it. GetItems reads every
 * document into a list at once, while GetCollectionQuery gives a LINQ query that runs only when it
 * is enumerated.
 */
using System.Collections.Generic;
using System.Linq;
using MongoDB.Driver;

namespace Common.Datas
{
    /// <summary>
    /// Reads one collection of the movie database as stored objects.
    /// </summary>
    public abstract class CollectionFactory<T>
    {
        protected readonly IMongoCollection<T> Collection;

        protected CollectionFactory(IMongoDatabase database, string collectionName)
        {
            this.Collection = database.GetCollection<T>(collectionName);
        }

        public IEnumerable<T> GetItems()
        {
            return this.Collection.Find(FilterDefinition<T>.Empty).ToList();
        }

        public IQueryable<T> GetCollectionQuery()
        {
            return this.Collection.AsQueryable();
        }
    }
}
