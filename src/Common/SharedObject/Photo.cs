namespace Common.SharedObject
{
    /// <summary>
    /// A stored picture with its size in pixels; two photos of the same image address are equal, so
    /// a set of photos holds each image once.
    /// </summary>
    public class Photo
    {
        public string Image { get; set; }

        public string Link { get; set; }

        public int Length { get; set; }

        public int Width { get; set; }

        public int ProfileScore { get; set; }

        public override bool Equals(object obj)
        {
            return obj is Photo photo && photo.Image == this.Image;
        }

        public override int GetHashCode()
        {
            return this.Image?.GetHashCode() ?? 0;
        }
    }
}
