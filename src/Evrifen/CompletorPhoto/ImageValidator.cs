/*
 * Wraps a Photo and holds private size and proportion checks on its Width and Length, exposing the
 * photo and a validation result.
 */
using Common.SharedObject;



namespace Evrifen.CompletorPhoto
{
    public class ImageValidator
    {
        private readonly Photo _photo;

        public ImageValidator(Photo photo)
        {
            _photo = photo;

        }

        public Photo Photo => _photo;

        private bool ITsCoherent()
        {
            // Strict comparison, so a square photo fails.
            return _photo.Width > _photo.Length;
        }

        private bool HasStandardSize()
        {
            // Both limits are exclusive, so 1000 fails.
            return _photo.Length < 1000 && _photo.Width< 1000;
        }
     

        private bool HasGoodRatio()
        {
            // Integer math truncates: Length 800 over Width 1000 gives 80 and passes, while 700
            // gives exactly 70 and fails.
            int ratio = (_photo.Length * 100) / _photo.Width;
            return ratio > 70 && ratio < 90;
        }

        public bool IsValidate()
        {
            return true;
        }
    }
}
