/*
 * Crops a browser screenshot to one element and publishes it. The driver's capture is decoded into
 * a bitmap and cut to the element's location and size. The crop is saved as a temporary PNG,
 * uploaded through the recorder, and the recorder's public path is returned.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using Common.Core.Images.Recorders;
using Evrifen.Teamcity.Loggers;
using OpenQA.Selenium;

namespace BatchCompletor.MoviesSeance.Gaumont
{
    public class ElementScreenShorter
    {
        private static readonly IProviderLogger Logger = new TeamcityLogger(NLog.LogManager.GetCurrentClassLogger());
        private readonly IWebDriver _driver;

        public ElementScreenShorter(IWebDriver driver)
        {
            _driver = driver;
        }

        public string ScreenShort(IWebElement element, IImageLocalRecorder recorder)
        {
            try
            {
                var screenshotStorage = ((ITakesScreenshot)_driver).GetScreenshot();
                // If the decoded image is not a Bitmap, the cast gives null, which is thrown and
                // handled by the catch like any other failure.
                using var img = Image.FromStream(new MemoryStream(screenshotStorage.AsByteArray)) as Bitmap;
                if (img == null)
                {
                    throw new NullReferenceException();
                }

                // The element's coordinates are used directly as screenshot pixels; a rectangle
                // that reaches outside the image makes Clone throw.
                using var screen = img.Clone(new Rectangle(element.Location, element.Size), img.PixelFormat);
                img.Dispose();

                var tempFile = Path.Combine(Path.GetTempPath(), string.Format("{0}.png", Guid.NewGuid()));
                screen.Save(tempFile, ImageFormat.Png);

                recorder.SaveFileByFtp(File.ReadAllBytes(tempFile));
                File.Delete(tempFile);

                return recorder.GetPublicPathFile();
            }
            catch (Exception ex)
            {
                Logger.Error(ex.ToString());
                // On failure, callers get an empty string rather than an exception.
                return string.Empty;
            }
        }
    }
}
