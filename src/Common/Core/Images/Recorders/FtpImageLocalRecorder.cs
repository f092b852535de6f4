using System.Configuration;
using System.Net;
using FluentFTP;

namespace Common.Core.Images.Recorders
{
    /// <summary>
    /// Uploads by FTP to the server of the settings ftp-host, ftp-user and ftp-password; the public
    /// address is the setting image-public-url followed by the path on that server.
    /// </summary>
    public abstract class FtpImageLocalRecorder : IImageLocalRecorder
    {
        /// <summary>
        /// Where the image goes on the FTP server, from its root.
        /// </summary>
        protected abstract string GetRemotePath();

        public void SaveFileByFtp(byte[] data)
        {
            using (var client = new FtpClient(ConfigurationManager.AppSettings["ftp-host"]))
            {
                client.Credentials = new NetworkCredential(ConfigurationManager.AppSettings["ftp-user"], ConfigurationManager.AppSettings["ftp-password"]);
                client.Connect();
                client.Upload(data, this.GetRemotePath(), FtpRemoteExists.Overwrite, true);
            }
        }

        public string GetPublicPathFile()
        {
            return ConfigurationManager.AppSettings["image-public-url"] + this.GetRemotePath();
        }
    }
}
