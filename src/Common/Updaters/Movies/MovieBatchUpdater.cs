using Common.Datas;
using Common.SharedObject.Cinemas;

namespace Common.Updaters.Movies
{
    /// <summary>
    /// Writes a movie completed by a batch job back to the database.
    /// </summary>
    public class MovieBatchUpdater
    {
        public void Update(Cinema movie)
        {
            MongoContext.Instance.CinemaFactory.Update(movie);
        }
    }
}
