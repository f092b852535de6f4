/*
 * Turns one search-result link into a full-size image URL. Parse clicks the link's node in the
 * live browser and waits, then finds a span whose text contains "Afficher l" and follows its
 * parent's href. After a second wait it takes the first img's src. That URL becomes PhotoUrl only
 * when both dimensions from GetHeigthWidthImage exceed 400. If any of these steps finds nothing,
 * PhotoUrl stays null.
 */
using Common.PageParsers;
using Evrifen.Service.Utilities;
using OpenQA.Selenium;

namespace BatchCompletor.ProviderPhotos.Photo
{
    public class GoogleProviderPhoto : WebPageParser
    {
        private readonly GoogleProviderPhotoRequest _request;

        public string PhotoUrl { get; private set; }


        public GoogleProviderPhoto(GoogleProviderPhotoRequest request)
        {
            _request = request;
        }

        public override void Parse()
        {
            _request.Driver.FindElement(By.XPath(_request.PhotoNode.XPath)).Click();
           System.Threading.Thread.Sleep(1000);
            SetPageResult(_request.Driver);
            var aNodeRealSize = PageResult.SelectSingleNode("//span[contains(., 'Afficher l')]");

            if (aNodeRealSize == null) return;
            Utility.TryAction(delegate
            {
                var href = aNodeRealSize.ParentNode.Attributes["href"];
                if (href != null) _request.Driver.Url = href.Value;
            }, 5);
            System.Threading.Thread.Sleep(3000);
            SetPageResult(_request.Driver);
            var nodeImageFull = PageResult.SelectSingleNode("//img");
            if (nodeImageFull?.Attributes["src"] == null) return;
            var photourl = nodeImageFull.Attributes["src"].Value;
            var size = Utility.GetHeigthWidthImage(photourl);
            // Both values must be strictly greater than 400. For example, 500 by 450 is kept, but
            // 800 by 400 is rejected.
            if(size.Item1 > 400 && size.Item2 > 400)
                PhotoUrl = photourl;
        }

        protected override void WaitAllThingsLoaded(IWebDriver driver)
        {
        }
    }
}
