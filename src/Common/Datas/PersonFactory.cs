/*
 * Reads and replaces persons in the persons collection; PersonBaseFactory reads the same documents
 * with the base methods only.
 */
using Common.SharedObject.Persons;
using MongoDB.Driver;

namespace Common.Datas
{
    public class PersonFactory : CollectionFactory<Person>
    {
        public PersonFactory(IMongoDatabase database) : base(database, MongoContext.PersonsCollection)
        {
        }

        public Person GetPersonByName(string fullName)
        {
            // Matches the exact full name. It gives null when no person has that name and the
            // first one found when several do.
            return this.Collection.Find(a => a.FullName == fullName).FirstOrDefault();
        }

        public void Update(Person person)
        {
            // Nothing is written when no person has this id.
            this.Collection.ReplaceOne(a => a.Id == person.Id, person);
        }
    }

    /// <summary>
    /// The persons read as a list, from the same collection as PersonFactory.
    /// </summary>
    public class PersonBaseFactory : CollectionFactory<Person>
    {
        public PersonBaseFactory(IMongoDatabase database) : base(database, MongoContext.PersonsCollection)
        {
        }
    }
}
