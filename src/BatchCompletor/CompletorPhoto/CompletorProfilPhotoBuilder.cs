using System.Collections.Generic;
using System.Linq;
using BatchCompletor.Images;
using Common.Core.Images.Recorders;
using Common.Datas;
using Common.SharedObject.Persons;

namespace BatchCompletor.CompletorPhoto
{
    public class CompletorProfilPhotoBuilder : CompletorPhotoBuilder
    {
        IEnumerable<Person> _personsWithoutPhoto;

        public CompletorProfilPhotoBuilder(int start, int offset):base(start, offset)
        {
        }

        public override void Compute()
        {
            // Passes its own runtime type as the key into ProviderPhotosFabric. A subclass would
            // need its own registration there.
            Compute(GetType());
        }

        protected override void SetEntityNames()
        {
            // Persons with the largest filmography come first, and ties go to the earliest
            // ParsedDate. A null filmography counts as zero. Start persons are skipped and OffSet taken.
            _personsWithoutPhoto = MongoContext.Instance.PersonBaseFactory.GetItems()
               .OrderByDescending(a => a.Filmography?.Count ?? 0).ThenBy(a => a.ParsedDate).Skip(Start).Take(OffSet).ToList();
            // If no persons are found, EntityNames keeps its previous value.
            if (!_personsWithoutPhoto.Any()) return;
            EntityNames = _personsWithoutPhoto.Select(a => a.FullName).ToList();
        }

        protected override void Persist()
        {
            if (!ProviderPhotos.EntityPhotos.Any()) return;

            ProviderPhotos.EntityPhotos.ForEach(delegate(Evrifen.CompletorPhoto.EntityPhotos entity)
            {
            });
        }
    }
}
