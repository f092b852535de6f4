/*
 * Finds the stored person matching the entity's name, lets a selector pick photos for the entity,
 * then sets the chosen image as the person's photo, merges all the photos into its promotional set
 * and saves it.
 */
using System;
using System.Linq;
using Common.Datas;

namespace Evrifen.CompletorPhoto
{
    public class PersonPhotosPersister
    {
        private EntityPhotos _entity;
        public PersonPhotosPersister(EntityPhotos entity)
        {
            _entity = entity;
        }

        public void Persister()
        {
            try
            {
                var person = MongoContext.Instance.PersonFactory.GetPersonByName(_entity.Name);
                if (person == null)
                    return;
                var google = new EntityPhotosSelector(_entity);
                google.Select();
                
                // Nothing is written unless the selector found photos and also picked one.
                if (!google.Photos.Any())
                    return;
                if (google.PhotoSelected == null)
                    return;
                person.Photo = google.PhotoSelected.Image;
                person.PromotionalPhotos.UnionWith(google.Photos);
                Console.WriteLine("image updated \n");
                MongoContext.Instance.PersonFactory.Update(person);                
            }
            catch (Exception ex)
            {
                // Errors are printed and swallowed, so callers never see a failure.
                Console.WriteLine("##### error :" + ex.ToString());
            }
        }
    }
}
