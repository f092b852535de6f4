using System.Collections.Generic;
using System.Linq;
using Common.Datas;
using Common.SharedObject.ESeries;

namespace Common.Providers._Series
{
    public class SeriesProvider
    {
        /// <summary>
        /// A page of series: start series skipped, offset series taken.
        /// </summary>
        public List<Series> GetSeries(int start, int offset)
        {
            return MongoContext.Instance.SeriesFactory.GetCollectionQuery().Skip(start).Take(offset).ToList();
        }
    }
}
