/*
 * Copies a person's profile photo from a web address to the FTP server. SaveFileByFtpFromRemote
 * downloads the whole image into memory and hands the bytes to the inherited upload.
 */
using System;
using System.IO;
using System.Net;
using Common.SharedObject.Persons;

namespace Common.Core.Images.Recorders
{
    /// <summary>
    /// A person's profile photo, taken from its address and kept under /Persons/{person id}/.
    /// </summary>
    public class ProfilePhotoImageLocalRecorder : FtpImageLocalRecorder
    {
        private readonly Person _person;
        private readonly string _url;

        public ProfilePhotoImageLocalRecorder(Person person, string url)
        {
            this._person = person;
            this._url = url;
        }

        public void SaveFileByFtpFromRemote()
        {
            using (var client = new WebClient())
            {
                this.SaveFileByFtp(client.DownloadData(this._url));
            }
        }

        protected override string GetRemotePath()
        {
            // Only the file name of the address path is kept and any query is dropped: a path
            // ending in /img/abc.jpg gives /Persons/{id}/abc.jpg.
            return $"/Persons/{this._person.Id}/{Path.GetFileName(new Uri(this._url).AbsolutePath)}";
        }
    }
}
