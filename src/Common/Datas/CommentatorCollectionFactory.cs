/*
 * Stores review authors in the commentators collection and matches them by their profile link.
 */
using System.Collections.Generic;
using Common.SharedObject.PersonBases;
using MongoDB.Driver;

namespace Common.Datas
{
    public class CommentatorCollectionFactory : CollectionFactory<Commentator>
    {
        public CommentatorCollectionFactory(IMongoDatabase database) : base(database, "commentators")
        {
        }

        public Commentator GetCommentatorByLink(string link)
        {
            return this.Collection.Find(a => a.Link == link).FirstOrDefault();
        }

        /// <summary>
        /// Stores each commentator; one already stored under the same link is replaced.
        /// </summary>
        public void Add(List<Commentator> commentators)
        {
            // Items are handled one at a time, so a later item with the same link finds the one
            // just inserted and replaces it. A commentator whose id is already set is replaced by
            // that id with no link lookup.
            foreach (var commentator in commentators)
            {
                commentator.Id = commentator.Id ?? this.GetCommentatorByLink(commentator.Link)?.Id;
                if (commentator.Id == null)
                    this.Collection.InsertOne(commentator);
                else
                    this.Collection.ReplaceOne(a => a.Id == commentator.Id, commentator);
            }
        }
    }
}
