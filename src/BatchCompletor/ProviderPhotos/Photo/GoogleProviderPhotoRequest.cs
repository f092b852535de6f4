/*
 * Carries what GoogleProviderPhoto needs for one result: the Chrome driver for the name, the name
 * itself, and the parsed node whose XPath locates the link on the live page.
 */
using HtmlAgilityPack;
using OpenQA.Selenium.Chrome;

namespace BatchCompletor.ProviderPhotos.Photo
{
    public class GoogleProviderPhotoRequest
    {
        public GoogleProviderPhotoRequest(ChromeDriver driver,string entityName, HtmlNode photoNode)
        {
            Driver = driver;
            EntityName = entityName;
            PhotoNode = photoNode;
        }

        public string EntityName { get; set; }

        public HtmlNode PhotoNode { get; set; }

        public ChromeDriver Driver { get; set; }
    }
}
