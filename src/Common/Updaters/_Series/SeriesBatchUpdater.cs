using Common.Datas;
using Common.SharedObject.ESeries;

namespace Common.Updaters._Series
{
    /// <summary>
    /// Writes a series completed by a batch job back to the database.
    /// </summary>
    public class SeriesBatchUpdater
    {
        public void Update(Series series)
        {
            MongoContext.Instance.SeriesFactory.Update(series);
        }
    }
}
