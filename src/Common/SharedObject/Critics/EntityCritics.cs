using System;

namespace Common.SharedObject.Critics
{
    public enum CommentLanguage
    {
        FR,
        EN
    }

    /// <summary>
    /// One review of a movie, tied to the movie by its link.
    /// </summary>
    public class EntityCritics
    {
        public string MovieLink { get; set; }

        public double Note { get; set; }

        public double NoteBase { get; set; }

        public DateTime Date { get; set; }

        public string Comment { get; set; }
    }
}
