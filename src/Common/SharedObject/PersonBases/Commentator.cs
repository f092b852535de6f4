using System.Collections.Generic;
using Common.SharedObject.Critics;

namespace Common.SharedObject.PersonBases
{
    /// <summary>
    /// A reviewer of a site, known by the link of its profile, with the reviews read from it.
    /// </summary>
    public class Commentator : PersonBase
    {
        private Commentator()
        {
            this.Critics = new List<EntityCritics>();
        }

        public Commentator(string source, CommentLanguage language) : this()
        {
            this.Source = source;
            this.Language = language;
        }

        public string Source { get; set; }

        public CommentLanguage Language { get; set; }

        public string Link { get; set; }

        public List<EntityCritics> Critics { get; set; }
    }
}
