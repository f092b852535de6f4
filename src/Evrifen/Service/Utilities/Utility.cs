using System;
using System.Drawing;
using System.IO;
using System.Net;
using System.Text.RegularExpressions;
using System.Xml.Serialization;
using HtmlAgilityPack;
using OpenQA.Selenium;
using OpenQA.Selenium.Support.UI;

namespace Evrifen.Service.Utilities
{
    /// <summary>
    /// Helpers shared by the parsers: text, browser, retry, image and XML.
    /// </summary>
    public static class Utility
    {
        #region Strings

        public static bool IsNullOrEmpty(this string value)
        {
            return string.IsNullOrEmpty(value);
        }

        /// <summary>
        /// Every run of blank space, line breaks included, becomes one space; the ends are trimmed.
        /// </summary>
        public static string RemoveBlankSpace(this string value)
        {
            return Regex.Replace(value ?? string.Empty, @"\s+", " ").Trim();
        }

        /// <summary>
        /// Text of a page node: HTML entities decoded, then blank space reduced.
        /// </summary>
        public static string InnerTextCleaner(this string value)
        {
            return HtmlEntity.DeEntitize(value ?? string.Empty).Replace('\u00A0', ' ').RemoveBlankSpace();
        }

        public static bool CheckUrlValid(string url)
        {
            return Uri.TryCreate(url, UriKind.Absolute, out var uri)
                   && (uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps);
        }

        #endregion

        #region Selenium

        /// <summary>
        /// The first element found, or null where there is none.
        /// </summary>
        public static IWebElement FindElementIfExists(this ISearchContext context, By by)
        {
            var elements = context.FindElements(by);
            return elements.Count > 0 ? elements[0] : null;
        }

        /// <summary>
        /// Waits up to ten seconds for the element to be clickable; null when it never is.
        /// </summary>
        public static IWebElement WaitElementByIdTobeClickable(this IWebDriver driver, By by)
        {
            try
            {
                return new WebDriverWait(driver, TimeSpan.FromSeconds(10)).Until(ExpectedConditions.ElementToBeClickable(by));
            }
            catch (WebDriverTimeoutException)
            {
                return null;
            }
        }

        #endregion

        #region Retry

        /// <summary>
        /// Runs the action until it succeeds, at most times times; the last failure is thrown.
        /// </summary>
        public static void TryAction(Action action, int times)
        {
            for (var attempt = 1; ; attempt++)
            {
                try
                {
                    action();
                    return;
                }
                catch (Exception)
                {
                    if (attempt >= times) throw;
                }
            }
        }

        #endregion

        #region Images

        /// <summary>
        /// Downloads the image and gives its height (Item1) and width (Item2) in pixels.
        /// </summary>
        public static Tuple<int, int> GetHeigthWidthImage(string url)
        {
            using (var client = new WebClient())
            using (var image = Image.FromStream(new MemoryStream(client.DownloadData(url))))
            {
                return Tuple.Create(image.Height, image.Width);
            }
        }

        #endregion

        #region Xml

        public static T Deserialize<T>(string xml)
        {
            using (var reader = new StringReader(xml))
            {
                return (T)new XmlSerializer(typeof(T)).Deserialize(reader);
            }
        }

        #endregion
    }
}
