/*
 * Fetches one URL, decodes it as an image to read its size, and fills Photo with the URL and
 * dimensions. Any error is printed, and Photo keeps its defaults.
 */
using System;
using System.Drawing;
using System.IO;
using System.Net;
using Common.SharedObject;

namespace Evrifen.CompletorPhoto
{
    public class ImageDownloader
    {
        private ImageDownloader()
        {
            Photo=new Photo();
        }

        public ImageDownloader(string url) : this()
        {
            _url = url;
        }

        public Photo Photo { get; private set; }

        public void Download()
        {
            try
            {
                using var wClient = new WebClient();
                var data = wClient.DownloadData(_url);
                using var ms = new MemoryStream(data);
                using var image = Image.FromStream(ms);

                // These fields are set only after the image decodes, so a non-image response
                // leaves Image unset for callers to check.
                Photo.Image = _url;
                Photo.Link = _url;
                // Length receives the image height.
                Photo.Length = image.Height;
                Photo.Width = image.Width;
            }
            catch (Exception e)
            {
                Console.Write("############error : "+ e.ToString());
            }
        }

        private string _url;
    }
}
