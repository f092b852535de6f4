/*
 * Saves the photos gathered for one name onto the person record with that name. Persister looks up
 * the person and runs EntityPhotosSelector over the gathered photos. It then merges the selected
 * photos into PromotionalPhotos and uploads photos in descending score order until one gives a
 * public path, which becomes the person's Photo. The record is saved only after the person exists
 * and the selector yields both photos and a selected photo. Every exception is logged and the
 * method returns without rethrowing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BatchCompletor.Images;
using Common.Core.Images.Recorders;
using Common.Datas;
using Evrifen.CompletorPhoto;
using Evrifen.Service.Utilities;
using Common.SharedObject.Persons;
using NLog;

namespace BatchCompletor.PersisterPhoto
{
    public class PersonPhotosPersister 
    {
        private static readonly NLog.Logger Logger = LogManager.GetCurrentClassLogger();

        private readonly EntityPhotos _entity;

        private PersonPhotosPersister()
        {
        }

        public PersonPhotosPersister(EntityPhotos entity):this()
        {
            _entity = entity;
        }
        public void Persister()
        {
            try
            {
                var person = MongoContext.Instance.PersonFactory.GetPersonByName(_entity.Name);

                if (person == null)
                {
                    Logger.Info(string.Format("User {0} dosen't exist in data base\n", _entity.Name));
                    return;
                }

                var selector = new EntityPhotosSelector(_entity);
                selector.Select();

                // Each early return here leaves the database untouched.
                if(!selector.Photos.Any())
                {
                    Logger.Info("No photo has been validated");
                    return;
                }

                if (selector.PhotoSelected == null)
                {
                    Logger.Info("No photo has been selected");
                    return;
                }

                // Sorting by ProfileScore first means the highest-scored photo is the first one
                // the upload loop tries.
                selector.Photos =  selector.Photos.OrderByDescending(a => a.ProfileScore).ToList();

                if (person.PromotionalPhotos == null)
                    person.PromotionalPhotos = new HashSet<Common.SharedObject.Photo>();

                // UnionWith adds only the photos the set does not already hold, as judged by
                // Photo's equality. Promotional photos that are already stored are kept.
                person.PromotionalPhotos.UnionWith(selector.Photos);

                Logger.Info("image updated \n");

                string fileName = String.Empty;
                int i = 0;
                // Tries each photo in score order until one upload gives a public path. An upload
                // error is logged and moves on to the next photo.
                do
                {
                    try
                    {
                        // On the first pass i is 0, and that index is valid because Photos was
                        // checked to be non-empty above.
                        var imageRecorder = new ProfilePhotoImageLocalRecorder(person, selector.Photos.ElementAt(i).Image);
                        imageRecorder.SaveFileByFtpFromRemote();
                        fileName = imageRecorder.GetPublicPathFile();
                    }
                    catch (Exception ex)
                    {
                        Logger.Error("##### upload error :" + ex);
                    }
                    i++;
                } while (Utility.IsNullOrEmpty(fileName) && i < selector.Photos.Count);

                // If every upload failed, fileName is still empty and the stored profile picture stays.
                if (!Utility.IsNullOrEmpty(fileName)) person.Photo = fileName;
                // The update runs even when every upload failed, so the merged promotional photos
                // are still saved.
                MongoContext.Instance.PersonFactory.Update(person);
            }
            catch (Exception ex)
            {
               Logger.Error("##### error :" + ex);
            }
        }
    }
}
