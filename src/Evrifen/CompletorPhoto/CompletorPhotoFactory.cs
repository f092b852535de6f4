/*
 * Base for photo completors: subclasses name their entities and persist results, while Compute
 * drives a provider chosen by the factory's type.
 */
using System;
using System.Collections.Generic;
using Common.SharedObject.Person;

namespace Evrifen.CompletorPhoto
{
    public abstract class CompletorPhotoFactory : CompletorFactory
    {
        protected ProviderPhotos ProviderPhotos;

        public List<string> EntityNames { get; protected set; }

        protected CompletorPhotoFactory(int start, int offset) : base(start, offset)
        {
        }

        protected abstract void SetEntityNames();
        protected abstract void Persist();

        /// <summary>
        /// Order matters: names must be set before the provider is built from them, and Persist
        /// runs only after the provider has filled its photos.
        /// </summary>
        protected void Compute(Type type)
        {
            SetEntityNames();
            ProviderPhotos = ProviderPhotosFabric.Instance.Get(type, EntityNames);
            ProviderPhotos.Compute();
            Persist();
        }
    }
}
