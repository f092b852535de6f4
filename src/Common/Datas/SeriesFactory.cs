/*
 * Replaces whole series documents by id; nothing is written for a series whose id matches none.
 */
using Common.SharedObject.ESeries;
using MongoDB.Driver;

namespace Common.Datas
{
    public class SeriesFactory : CollectionFactory<Series>
    {
        public SeriesFactory(IMongoDatabase database) : base(database, "series")
        {
        }

        public void Update(Series series)
        {
            this.Collection.ReplaceOne(a => a.Id == series.Id, series);
        }
    }
}
