/*
 * Captures the browser page through the driver, crops it to one element's bounds and uploads the
 * cropped PNG through an image recorder, returning the recorder's public path. Any exception along
 * the way is logged and turned into an empty string, so callers never see a throw.
 */
using System;
using System.Drawing;
using System.IO;
using Common.Core.Images.Recorders;
using Evrifen.Teamcity.Loggers;
using NLog;
using OpenQA.Selenium;

namespace BatchCompletor
{
    public class ElementScreenShorter
    {
        private readonly IWebDriver _driver;

        public ElementScreenShorter(IWebDriver driver)
        {
            _driver = driver;
        }

        public string ScreenShort(IWebElement element, IImageLocalRecorder recorder)
        {
            try
            {
                var screenshot = ((ITakesScreenshot) _driver).GetScreenshot();
                using var screen = Image.FromStream(new MemoryStream(screenshot.AsByteArray)) as Bitmap;
                if (screen == null) throw new NullReferenceException();

                // The crop uses the element's position and size as pixel coordinates within the
                // screenshot; a rectangle reaching past the image makes Clone throw, which lands
                // in the catch below.
                var rect = new Rectangle(element.Location, element.Size);
                using var producToCopy = screen.Clone(rect, screen.PixelFormat);
                screen.Dispose();

                string temp = Path.Combine(Path.GetTempPath(), string.Format("{0}.png", Guid.NewGuid()));
                producToCopy.Save(temp, System.Drawing.Imaging.ImageFormat.Png);

                // The PNG goes to a temp file first and is uploaded as bytes read back from disk,
                // then the temp file is deleted.
                recorder.SaveFileByFtp(File.ReadAllBytes(temp));
                File.Delete(temp);

                return recorder.GetPublicPathFile();
            }
            catch (Exception ex)
            {
                Logger.Error(ex.ToString());
                // An empty string is the failure signal for callers.
                return string.Empty;
            }
        }

        static readonly IProviderLogger Logger = new TeamcityLogger(LogManager.GetCurrentClassLogger());
    }
}
