/*
 * Runs a photo job as a template: a subclass fills EntityNames, a provider chosen by job type
 * fetches photos for those names, and then the subclass saves the results.
 */
using System.Collections.Generic;
using BatchCompletor.ProviderPhotos;

namespace BatchCompletor.CompletorPhoto
{
    public abstract class CompletorPhotoFactory : CompletorFactory
    {
        protected ProviderPhotos.ProviderPhotos ProviderPhotos;

        public List<string> EntityNames { get; protected set; }

        protected abstract void SetEntityNames();
        protected abstract void Persist();

        protected CompletorPhotoFactory(int start, int offset) : base(start, offset)
        {
        }

        /// <summary>
        /// SetEntityNames must run first because the provider is built from EntityNames. Persist
        /// runs last and reads ProviderPhotos, which is assigned only here.
        /// </summary>
        protected void Compute(System.Type type)
        {
            SetEntityNames();
            ProviderPhotos = ProviderPhotosFabric.Instance.Get(type, EntityNames);
            ProviderPhotos.Compute();
            Persist();
        }
    }
}
