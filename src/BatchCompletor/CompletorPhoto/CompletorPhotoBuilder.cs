/*
 * Base for completors that gather photos for a list of names. Subclasses choose the names and
 * store the results, and Compute(Type) runs the fixed sequence between those two steps.
 */
using System;
using System.Collections.Generic;
using BatchCompletor.ProviderPhotos;

namespace BatchCompletor.CompletorPhoto
{
    public abstract class CompletorPhotoBuilder : CompletorBuilder
    {
        protected List<string> EntityNames { get; set; }

        protected ProviderPhotos.ProviderPhotos ProviderPhotos;

        protected CompletorPhotoBuilder(int start, int offset):base(start, offset)
        {
           
        }

        protected abstract void SetEntityNames();

        /// <summary>
        /// The order matters. SetEntityNames must fill EntityNames before the provider is built,
        /// the provider is picked by the caller's type, and Persist reads ProviderPhotos only after
        /// Compute has filled it.
        /// </summary>
        protected void Compute(Type type)
        {
            SetEntityNames();
            ProviderPhotos = ProviderPhotosFabric.Instance.Get(type, EntityNames);
            ProviderPhotos.Compute();
            Persist();
        }

        protected abstract void Persist();
    }
}
