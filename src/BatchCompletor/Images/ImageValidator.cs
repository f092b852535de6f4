/*
 * Scores a photo by how its width compares with its length, and accepts the photo when its image
 * path has an extension. IsValidate writes ProfileScore into the photo it was given, so the caller
 * sees the score through the Photo property or its own reference. The ratio is width times 100
 * divided by length, using integer division.
 */
using System.IO;
using Common.SharedObject;
using Common.SharedObject.Persons;

namespace BatchCompletor.Images
{
    public class ImageValidator
    {
        private readonly Common.SharedObject.Photo _photo;

        public ImageValidator(Common.SharedObject.Photo photo)
        {
            _photo = photo;
        }

        public Common.SharedObject.Photo Photo => _photo;

        bool ItsCoherent()
        {
            return  _photo.Width < _photo.Length;
        }

        bool HasStandardSize()
        {
            return _photo.Length < 1500 && _photo.Width < 1500;
        }

        bool HasGoodRatio()
        {
            int ratio = (_photo.Width * 100) / _photo.Length;
            return ratio > 60 && ratio < 80;
        }

        int GetRatio()
        {
            // A photo whose length is not known yet has no ratio and scores 0.
            if (_photo.Length == 0) return 0;
            return (_photo.Width * 100) / _photo.Length;
        }

        /// <summary>
        /// Returns false only when the image path has no extension, and then ProfileScore is left
        /// unchanged. Every other photo returns true, whatever score it gets.
        /// </summary>
        public bool IsValidate()
        {
            if (!Path.HasExtension(_photo.Image)) return false;

            var ratio = GetRatio();

            // For example, width 600 and length 800 give 60000 / 800 = 75, which scores 6. Width
            // 599 gives 74 after truncation, which also scores 6. Ratios below 60 or from 85 up
            // score 0, and so does an unknown length.
            if (ratio < 60) {_photo.ProfileScore = 0;}
            else if (ratio >=  60 && ratio < 65) {_photo.ProfileScore = 2;}
            else if (ratio >= 65 && ratio < 72) { _photo.ProfileScore = 3; }
            else if (ratio >= 72 && ratio < 79) { _photo.ProfileScore = 6; }
            else if (ratio >= 79 && ratio < 85) { _photo.ProfileScore = 4; }
            else if (ratio >= 85) { _photo.ProfileScore = 0; }

            return true;
        }
    }
}
