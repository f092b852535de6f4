/*
 * Maps a completor's type to a function that builds a photo provider for a list of names. The
 * constructor is private, so Instance is the only table, and it registers only
 * CompletorProfilPhotoBuilder.
 */
using System;
using System.Collections.Generic;
using BatchCompletor.CompletorPhoto;

namespace BatchCompletor.ProviderPhotos
{
    public class ProviderPhotosFabric : Dictionary<Type, Func<List<string>, ProviderPhotos>>
    {
        public static ProviderPhotosFabric Instance { get; } = new ProviderPhotosFabric();

        private ProviderPhotosFabric()
        {
            Add(typeof(CompletorProfilPhotoBuilder),(entityNames => new GoogleProviderPhotos(entityNames)));
        }

        /// <summary>
        /// Any other type makes the indexer throw KeyNotFoundException.
        /// </summary>
        public ProviderPhotos Get(Type type, List<string> entityNames)
        {
            return this[type](entityNames);
        }
    }
}
