/*
 * Base for photo providers. It holds the names to search and one EntityPhotos entry per name, in
 * the same order; subclasses fill the entries in Compute and callers read them afterwards.
 */
using System.Collections.Generic;
using Common.PageParsers;
using Evrifen.CompletorPhoto;

namespace BatchCompletor.ProviderPhotos
{
    public abstract class ProviderPhotos : WebPageParser
    {
        protected readonly List<string> EntityNames;
        public List<EntityPhotos> EntityPhotos;

        public abstract void  Compute();

        private ProviderPhotos()
        {
            EntityPhotos = new List<EntityPhotos>();
        }

        protected ProviderPhotos(List<string> entityNames):this()
        {
            EntityNames = entityNames;
            // A null list throws NullReferenceException here, and a repeated name gets a separate
            // entry of its own.
            entityNames.ForEach(entity => {EntityPhotos.Add(new EntityPhotos(){Name = entity});});
        }
    }
}
