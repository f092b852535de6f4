/*
 * Turns one YouTube search result node into a Video of type Youtube stamped with the current time.
 * Each field is read from its own sub-node through an XPath and stays unset when that node is
 * missing: the image source, a link made of the site root plus the thumbnail href, a cleaned
 * title, a duration and a view count. The view count comes from the metadata span whose text
 * contains "vues". That text is stripped of whitespace, "vues" and any k or M, parsed as a
 * decimal, and then scaled by the suffix.
 */
namespace BatchCompletor.MoviesVod.Trailers
{
    using System;
    using System.Linq;
    using System.Text.RegularExpressions;

    using Common.SharedObject;

    using Evrifen.Service.Utilities;

    using HtmlAgilityPack;

    public class YoutubeVideoBuilder : IYoutubeVideoBuilder
    {
        #region Public Methods and Operators

        public Video Build(HtmlNode element, string baselink)
        {
            if (element == null)
            {
                throw new ArgumentNullException(nameof(element));
            }
            var video = new Video() { Type = VideoType.Youtube, Date = DateTime.Now };

            var imageNode = element.SelectSingleNode(".//yt-img-shadow//img");
            if (imageNode != null)
            {
                // An img node without a src attribute makes this line throw rather than leaving
                // Image unset; the trailer parsers catch that error per result.
                video.Image = imageNode.Attributes["src"].Value;
            }

            var thumbnailNode = element.SelectSingleNode(".//ytd-thumbnail//a[@id='thumbnail']");
            if (thumbnailNode != null)
            {
                video.Link = baselink + thumbnailNode.Attributes["href"].Value;
            }

            var descriptionNode = element.SelectSingleNode(".//div[contains(@class,'text-wrapper')]//h3//a");
            if (descriptionNode != null)
            {
                video.Title = descriptionNode.InnerText.InnerTextCleaner();
            }

            var timeNode = element.SelectSingleNode(".//ytd-thumbnail//ytd-thumbnail-overlay-time-status-renderer//span");
            if (timeNode != null)
            {
                // Only the first two parts are read, as minutes and seconds. For example "3:45"
                // gives 3 minutes 45 seconds, and a non-numeric part makes int.Parse throw.
                var time = timeNode.InnerText.InnerTextCleaner().Split(new[] {':'});
                var minutes = int.Parse(time[0]);
                var seconds = int.Parse(time[1]);
                video.Time = new TimeSpan(0, minutes, seconds);
            }

            var viewNumberNodes = element.SelectNodes(".//ytd-video-meta-block//div[@id='metadata-line']//span");
            if (viewNumberNodes != null && viewNumberNodes.Count > 0)
            {
                var viewNode = viewNumberNodes.FirstOrDefault(a => a.InnerText.Contains("vues"));
                if (viewNode != null)
                {
                    var viewNumber = viewNode.InnerText.InnerTextCleaner();
                    // Example: "1,2 k vues" loses its whitespace to become "1,2kvues", then "1,2"
                    // once "vues" and k are removed. The k branch then gives 1.2 × 1000 = 1200.
                    var numberNode = Regex.Replace(viewNode.InnerText.Replace("\r\n", string.Empty), @"\s+", "").Replace("vues", string.Empty).Replace("M", string.Empty).Replace("k", string.Empty).Trim();
                    // The suffix test runs on the cleaned text and checks k before M.
                    if (viewNumber.Contains("k"))
                    {
                        video.ViewNumber = Convert.ToInt32(TryParse(numberNode) * 1000);
                    }
                    else if (viewNumber.Contains("M"))
                    {
                        video.ViewNumber = Convert.ToInt32(TryParse(numberNode) * 1000000);
                    }
                    else
                    {
                        video.ViewNumber = Convert.ToInt32(TryParse(numberNode));
                    }
                }
            }

            return video;
        }

        #endregion

        #region Methods

        /// <summary>
        /// First tries the text with its comma turned into a dot. If that fails under the current
        /// culture, it parses the original text, so "1,2" can parse in both dot and comma cultures.
        /// A FormatException from the second attempt reaches the caller.
        /// </summary>
        private static decimal TryParse(string input)
        {
            try
            {
                var newInput = input.Replace(",", ".");
                return decimal.Parse(newInput);
            }
            catch (FormatException)
            {
                return decimal.Parse(input);
            }
        }

        #endregion
    }
}
