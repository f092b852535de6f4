/*
 * Deletes past seance folders from an FTP server for a list of movies. Clean connects with a host
 * and credentials read from app settings. For each movie it lists /Movies/{Id}/Seances and removes
 * each subfolder whose name parses as a dd_MM_yyyy date older than the cutoff. Movies without that
 * directory are skipped. A folder whose name does not parse, or whose delete fails, is logged and
 * left in place. Connection errors are not caught and reach the caller.
 */
namespace BatchCompletor.MoviesSeance
{
    using System;
    using System.Collections.Generic;
    using System.Configuration;
    using System.Globalization;
    using System.Net;

    using Common.SharedObject;
    using Common.SharedObject.Cinemas;

    using Evrifen.Teamcity.Loggers;

    using FluentFTP;

    using MoreLinq;

    using NLog;

    public class MovieSeanceFolderCleaner
    {
        #region Static Fields

        private static readonly IProviderLogger Logger = new TeamcityLogger(LogManager.GetCurrentClassLogger());

        #endregion

        #region Fields

        private readonly IList<Cinema> _movies;

        private readonly FtpClient _client;

        #endregion

        #region Constructors and Destructors

        /// <summary>
        /// Private so that callers must supply the movie list; the public constructor chains here
        /// to create the FTP client.
        /// </summary>
        private MovieSeanceFolderCleaner()
        {
            this._client = new FtpClient();
        }

        public MovieSeanceFolderCleaner(IList<Cinema> movies) : this()
        {
            this._movies = movies;
        }

        #endregion

        #region Public Methods and Operators

        public void Clean()
        {
            this._client.Host = $"{ConfigurationManager.AppSettings["ftp-host"]}";
            this._client.Credentials = new NetworkCredential(ConfigurationManager.AppSettings["ftp-user"], ConfigurationManager.AppSettings["ftp-password"]);
            // Host and Credentials must be set before Connect, which is why the two assignments
            // come first.
            this._client.Connect();

            this._movies.ForEach(
                movie =>
                {
                    Logger.Info($"Clean past seances for {movie.Name}");
                    var path = $"/Movies/{movie.Id}/Seances";
                    if (!this._client.DirectoryExists(path))
                    {
                        return;
                    }

                    foreach (var item in this._client.GetListing(path))
                    {
                        try
                        {
                            // The parsed date is midnight of the named day. A name in any other
                            // format throws FormatException, which the catch below logs, and the
                            // folder is kept.
                            var date = DateTime.ParseExact(item.Name, "dd_MM_yyyy", CultureInfo.InvariantCulture);
                            // With now at 10:00 on day D, the cutoff is 10:00 on D-2. Folders for
                            // D-1, D and later days are kept, while D-2 and earlier are deleted.
                            if (date > DateTime.Now.AddDays(-2))
                            {
                                continue; // garde les seance de 2 dernier jour
                            }
                            Logger.Info($"delete at : {date:ddddd MMM yyyy}");
                            this._client.DeleteDirectory($"{path}/{item.Name}", FtpListOption.AllFiles);
                        }
                        catch (Exception exception)
                        {
                            Logger.Error(exception.ToString());
                        }
                    }
                });
        }

        #endregion
    }
}
