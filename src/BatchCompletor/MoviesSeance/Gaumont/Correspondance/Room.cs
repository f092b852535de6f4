/*
 * Maps room names from Allocine naming to Gaumont naming, using an XML file whose Correspondance
 * root holds Items made of Item entries. The handler deserializes the file once in its
 * constructor. Later lookups return the given name unchanged when no entry matches.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using Evrifen.Service.Utilities;

namespace BatchCompletor.MoviesSeance.Gaumont.Correspondance
{
    [XmlRoot("Correspondance")]
    public class CorrespondanceRooms
    {
        [XmlArray("Items")]
        [XmlArrayItem("Item")]
        public List<CorrespondanceRoom> Items { get; set; }
    }

    [System.Serializable]
    public class CorrespondanceRoom
    {
        public string Allocine { get; set; }
        public string Gaumont { get; set; }
    }


    public class CorrespondanceRoomsHandler
    {
        private readonly CorrespondanceRooms _correspondance;

        public CorrespondanceRoomsHandler(string path)
        {
            // A null or empty path throws NullReferenceException before any file access.
            if (path.IsNullOrEmpty()) throw new System.NullReferenceException();

            _correspondance = Utility.Deserialize<CorrespondanceRooms>(File.ReadAllText(path));

        }

        public string GetGaumontCorrespondance(string item)
        {
            if (!_correspondance.Items.Any()) return item;
            // SingleOrDefault throws if two entries share the same Allocine name.
            var itemFound = _correspondance.Items.SingleOrDefault(a => a.Allocine == item);
            return itemFound == null ? item : itemFound.Gaumont;
        }

        public bool Exists(string item)
        {
            return _correspondance.Items.Any(a => a.Allocine == item);
        }
    }
}
