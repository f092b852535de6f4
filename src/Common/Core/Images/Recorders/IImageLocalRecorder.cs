namespace Common.Core.Images.Recorders
{
    /// <summary>
    /// Puts an image on the image server and tells its public address.
    /// </summary>
    public interface IImageLocalRecorder
    {
        void SaveFileByFtp(byte[] data);

        string GetPublicPathFile();
    }
}
