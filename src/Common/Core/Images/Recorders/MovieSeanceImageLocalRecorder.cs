/*
 * Places the seat-map screenshot of one seance on the FTP server. MovieSeanceImageRequest holds
 * the seance's film id, day, room, projection type and hour. The recorder turns them into one
 * remote path, which both the inherited upload and the public address use, so the two name the
 * same file.
 */
using System;
using System.Text.RegularExpressions;

namespace Common.Core.Images.Recorders
{
    /// <summary>
    /// The seance a seat-map screenshot belongs to.
    /// </summary>
    public class MovieSeanceImageRequest
    {
        public MovieSeanceImageRequest(string filmId, DateTime date, string room, string projectionType, string seanceHour)
        {
            this.FilmId = filmId;
            this.Date = date;
            this.Room = room;
            this.ProjectionType = projectionType;
            this.SeanceHour = seanceHour;
        }

        public string FilmId { get; }

        public DateTime Date { get; }

        public string Room { get; }

        public string ProjectionType { get; }

        public string SeanceHour { get; }
    }

    /// <summary>
    /// A seat-map screenshot, kept under /Movies/{movie id}/Seances/{dd_MM_yyyy}/, the folders that
    /// MovieSeanceFolderCleaner deletes once old.
    /// </summary>
    public class MovieSeanceImageLocalRecorder : FtpImageLocalRecorder
    {
        private readonly MovieSeanceImageRequest _request;

        public MovieSeanceImageLocalRecorder(MovieSeanceImageRequest request)
        {
            this._request = request;
        }

        protected override string GetRemotePath()
        {
            // Room, projection type and hour are joined by spaces, then every run of non-word
            // characters or underscores becomes one dash and the end dashes are trimmed: "Salle
            // 3", "VF" and "20:30" give "Salle-3-VF-20-30".
            var name = Regex.Replace($"{this._request.Room} {this._request.ProjectionType} {this._request.SeanceHour}", @"[\W_]+", "-").Trim('-');
            return $"/Movies/{this._request.FilmId}/Seances/{this._request.Date:dd_MM_yyyy}/{name}.png";
        }
    }
}
