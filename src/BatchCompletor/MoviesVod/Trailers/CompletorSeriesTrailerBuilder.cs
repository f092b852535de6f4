/*
 * Walks the series in pages of two and runs the YouTube series trailer parser on each page.
 */
namespace BatchCompletor.MoviesVod.Trailers
{
    using System.Collections.Generic;

    using Common.Providers._Series;
    using Common.SharedObject.ESeries;

    public class CompletorSeriesTrailerBuilder : CompletorBuilder
    {
        public CompletorSeriesTrailerBuilder(int start, int offset)
            : base(start, offset)
        {
        }

        public override void Compute()
        {
            // Paging starts at 0 rather than Start and steps by two while below OffSet. With
            // OffSet at 5 it fetches pages at 0, 2 and 4, and each page opens its own Chrome
            // driver inside Parse.
            for (var i = 0; i < this.OffSet; i += 2)
            {
                var series = GetSeries(i, 2);
                var webPageParser = new YoutubeSeriesTrailerWebPageParser(series);
                webPageParser.Parse();
            }


        }

        #region Methods

        private static List<Series> GetSeries(int start, int offset)
        {
            var seriesRepository = new SeriesProvider();
            var series = seriesRepository.GetSeries(start, offset);
            return series;
        }

        #endregion
    }
}
