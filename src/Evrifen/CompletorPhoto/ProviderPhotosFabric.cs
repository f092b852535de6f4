/*
 * Maps a factory type to a constructor of the provider that should fetch its photos.
 */
using System;
using System.Collections.Generic;
using BatchCompletor.CompletorPhoto;
using Evrifen.CompletorPhoto;

namespace Evrifen.CompletorPhoto
{
    public class ProviderPhotosFabric : Dictionary<Type, Func<List<string>,ProviderPhotos>>
    {
        public static ProviderPhotosFabric Instance { get; } = new ProviderPhotosFabric();
        private ProviderPhotosFabric()
        {
            // Only CompletorProfilPhotoFactory is registered, so Get with any other type throws
            // KeyNotFoundException.
            this.Add(typeof(CompletorProfilPhotoFactory), delegate (List<string> entityNames) {
                return new GoogleProviderPhotos(entityNames);
            });
        }

        public ProviderPhotos  Get(Type type, List<string> entityNames)
        {

            return this[type](entityNames);
        }
    }
}
