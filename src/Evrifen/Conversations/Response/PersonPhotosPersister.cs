/*
 * Looks up a person by the entity's name and runs a photo selector over the entity. If the
 * selector yields validated photos and a chosen one, it sets the person's main photo, adds the
 * validated photos to the promotional set and sends the update. The lookup uses the shared
 * BotServiceProxy client, while the write uses this instance's own client. Every failure path,
 * including exceptions, only writes to the console.
 */
using Evrifen.CompletorPhoto;
using System;
using System.Linq;
using Common.SharedObject.Persons;
using Common.SharedObject;
using BatchCompletor.BotService;
using BatchCompletor;

namespace Evrifen.Conversations.Response
{
    public class PersonPhotosPersister
    {
        private readonly EntityPhotos _entity;

        protected BotServiceClient Proxy;

        /// <summary>
        /// The public constructor chains here, so Proxy exists before Persister runs.
        /// </summary>
        private PersonPhotosPersister()
        {
            Proxy = new BotServiceClient();
        }
        public PersonPhotosPersister(EntityPhotos entity) : this()
        {
            _entity = entity;
        }

        public void Persister()
        {
            try
            {
                var p = BotServiceProxy.Instance.Client.GetPersonByName(_entity.Name);
                if (p == null)
                {
                    Console.WriteLine($"User {_entity.Name} dosen't exist in data base\n");
                    return;
                }
                var pfp = new EntityPhotosSelector(_entity);
                pfp.Select();
                if (!pfp.Photos.Any())
                {
                    Console.WriteLine("No photo has been validated");
                    return;
                }
                if (pfp.PhotoSelected == null)
                {
                    Console.WriteLine("No photo has been selected");
                    return;
                }
                p.Photo = pfp.PhotoSelected.Image;
                // UnionWith keeps existing promotional photos and adds only ones the set does not
                // already hold.
                p.PromotionalPhotos.UnionWith(pfp.Photos);
                Console.WriteLine("image updated \n");
                Proxy.UpdatePerson(p);
            }
            catch (Exception exception)
            {
                Console.WriteLine("##### error :" + exception.ToString());
            }
        }
    }
}
