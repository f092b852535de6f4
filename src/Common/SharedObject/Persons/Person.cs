using System;
using System.Collections.Generic;
using Common.SharedObject.PersonBases;

namespace Common.SharedObject.Persons
{
    /// <summary>
    /// A person of the movie database, with its profile photo and its promotional photos.
    /// </summary>
    public class Person : PersonBase
    {
        public List<string> Filmography { get; set; }

        public DateTime ParsedDate { get; set; }

        public string Photo { get; set; }

        public HashSet<Common.SharedObject.Photo> PromotionalPhotos { get; set; }
    }
}
