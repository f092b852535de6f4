/*
 * Base for photo providers: it keeps the entity names and seeds one empty EntityPhotos per name,
 * in the same order, for Compute to fill.
 */
using Common.PageParsers;
using System.Collections.Generic;

namespace Evrifen.CompletorPhoto
{
    public abstract class ProviderPhotos : WebPageParser
    {
        protected readonly List<string> EntityNames;
        public List<EntityPhotos> EntityPhotos; 
        public abstract void Compute();
        
        private ProviderPhotos()
        {
            EntityPhotos = new List<EntityPhotos>();
        }

        protected ProviderPhotos(List<string> entityNames):this()
        {
            EntityNames = entityNames;
            // A null list throws here; duplicate names yield duplicate entries.
            entityNames.ForEach(delegate(string entity)
            {
               EntityPhotos.Add(new EntityPhotos{ Name = entity});
            });
        }
    }
}
