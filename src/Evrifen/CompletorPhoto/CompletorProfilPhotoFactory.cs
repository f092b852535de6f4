/*
 * Fetches a page of persons from the bot service client and keeps their full names as entity
 * names, then hands the work to the base Compute, which is passed this type; Persist returns early
 * when no photos came back.
 */
using System.Collections.Generic;
using System.Linq;
using Common.SharedObject;

namespace Evrifen.CompletorPhoto
{
   public class CompletorProfilPhotoFactory :CompletorPhotoFactory
    {
       private IEnumerable<Person> _personsWithoutPhoto;

       public CompletorProfilPhotoFactory(int start, int offset):base(start,offset)
        {
            
        }
       public override void Compute()
       {
           Compute(GetType());
       }

       protected override void SetEntityNames()
       {
           // Start and OffSet, passed to the constructor, pick the page requested.
           _personsWithoutPhoto = BatchCompletor.BotServiceProxy.Instance.Client.GetPersons(Start, OffSet);
           // When the page is empty, EntityNames keeps its previous value.
           if (!_personsWithoutPhoto.Any())
               return;

           EntityNames = _personsWithoutPhoto.Select(a => a.FullName).ToList();
           
       }

       protected override void Persist()
       {
           if (!ProviderPhotos.EntityPhotos.Any())
               return;

           ProviderPhotos.EntityPhotos.ForEach(entity =>
           {
               
           });
       }
    }
}
