/*
 * Holds an entity's name and its candidate photo URLs. The URL list starts empty.
 */
using System.Collections.Generic;

namespace Evrifen.CompletorPhoto
{
    public class EntityPhotos
    {
        public EntityPhotos()
        {
            Photos=new List<string>();
        }

        public string Name { get; set; }
        public List<string> Photos { get; set; }
    }
}
