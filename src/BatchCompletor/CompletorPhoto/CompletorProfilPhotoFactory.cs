/*
 * Photo job over every person read from MongoContext. It passes their full names to the provider
 * picked for this class and then walks the fetched photos in Persist.
 */
using System.Collections.Generic;
using System.Linq;
using Common.SharedObject.Persons;
using Common.Datas;

namespace BatchCompletor.CompletorPhoto
{
    public class CompletorProfilPhotoFactory : CompletorPhotoFactory
    {
        private IEnumerable<Person> _personsWithoutPhoto;

        public CompletorProfilPhotoFactory(int start, int offset) : base(start, offset)
        {
        }

        public override void Compute()
        {
            Compute(GetType());
        }

        protected override void SetEntityNames()
        {
            // Persons with the most filmography entries come first, and a null filmography counts
            // as zero. Ties are ordered by ParsedDate ascending. ToList takes a snapshot so the
            // query is not run again.
            _personsWithoutPhoto = MongoContext.Instance.PersonBaseFactory
                .GetItems()
                .OrderByDescending(a => a.Filmography?.Count ?? 0)
                .ThenBy(a => a.ParsedDate)
                .ToList();

            // With no persons, EntityNames keeps its earlier value, which is null on a fresh
            // instance, and that value is what reaches the provider.
            if (_personsWithoutPhoto.Any() == false)
                return;
            EntityNames = _personsWithoutPhoto.Select(a => a.FullName).ToList();
        }

        protected override void Persist()
        {
            if(this.ProviderPhotos.EntityPhotos.Any() == false)
                return;
            this.ProviderPhotos.EntityPhotos.ForEach(entity =>
            {
            });
        }
    }
}
