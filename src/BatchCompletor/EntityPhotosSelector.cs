/*
 * Walks the candidate links of an EntityPhotos. It keeps each photo that downloads with an image
 * and passes ImageValidator, and records the first kept one as PhotoSelected. An exception on one
 * link is printed and the loop moves to the next.
 */
using System;
using System.Collections.Generic;
using BatchCompletor.Images;
using Common.SharedObject;
using Evrifen.CompletorPhoto;
using Evrifen.Service.Utilities;

namespace BatchCompletor
{
    public class EntityPhotosSelector
    {
        private EntityPhotosSelector()
        {
            Photos = new List<Photo>();
        }

        public EntityPhotosSelector(EntityPhotos entity):this()
        {
            _entity = entity;
        }

        public List<Photo> Photos { get; set; } 
        public Photo PhotoSelected { get;private set; }

        /// <summary>
        /// Nothing here clears Photos or PhotoSelected, so a second call appends the kept photos
        /// again and leaves PhotoSelected at its first value.
        /// </summary>
        public void Select()
        {
            foreach (var link in _entity.Photos)
            {
                try
                {
                    if(Utility.CheckUrlValid(link) == false)
                        continue;

                    var imageDownloader = new ImageDownloader(link);
                    imageDownloader.Download();
                    // ImageDownloader catches its own errors, so a failed fetch or decode shows up
                    // here as an empty Image and the link is skipped.
                    if(Utility.IsNullOrEmpty(imageDownloader.Photo.Image))
                        continue;

                    var mainPhotoValidator = new BatchCompletor.Images.ImageValidator(imageDownloader.Photo);

                    if (mainPhotoValidator.IsValidate() == false)
                        continue;

                    // PhotoSelected becomes the first photo that downloaded and validated.
                    if (PhotoSelected == null)
                        PhotoSelected = imageDownloader.Photo;

                    Photos.Add(mainPhotoValidator.Photo);
                }
                catch (Exception e)
                {
                    Console.WriteLine("##### error :"+ e.ToString());
                }
            }
        }

        private readonly EntityPhotos _entity;
    }
}
