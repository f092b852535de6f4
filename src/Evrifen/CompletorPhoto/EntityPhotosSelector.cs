/*
 * Downloads each of an entity's photo URLs in order and keeps those that pass image validation in
 * Photos. PhotoSelected records the first non-empty download as a fallback, whether or not it
 * validates. A bad URL, an empty download or a failed check skips that item, and any exception is
 * printed and skipped.
 */
using System;
using System.Collections.Generic;
using Common.SharedObject;
using Evrifen.Service.Utilities;

namespace Evrifen.CompletorPhoto
{
    public class EntityPhotosSelector
    {
        private readonly EntityPhotos _entity;

        public List<Photo> Photos { get; private set; }

        public Photo PhotoSelected { get; private set; }
        
        /// <summary>
        /// Chained from the public constructor, so Photos is never null, even before Select runs.
        /// </summary>
        private EntityPhotosSelector()
        {
            Photos = new List<Photo>();
        }
        public EntityPhotosSelector(EntityPhotos entity):this()
        {
            _entity = entity;
        }

        public void Select()
        {
            foreach (var p in _entity.Photos)
            {
                try
                {
                    if (!Utility.CheckUrlValid(p))
                        continue;
                    var dlImage = new ImageDownloader(p);

                    dlImage.Download();

                    if (Utility.IsNullOrEmpty(dlImage.Photo.Image))
                        continue;

                    var imageValidator = new ImageValidator(dlImage.Photo);

                    // This is set before the validity check, so it can hold an image that fails
                    // validation; later images never replace it.
                    if (PhotoSelected == null)
                    {
                        PhotoSelected = dlImage.Photo;
                    }

                    if (!imageValidator.IsValidate())
                        continue;

                    Photos.Add(imageValidator.Photo);
                }
                catch (Exception ex)
                {
                    // Errors are caught per photo, so one failure does not stop the loop.
                    Console.WriteLine("##### error :" + ex.ToString());
                }
            }

        }
    }
}
