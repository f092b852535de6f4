using System;
using System.Collections.Generic;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.Net.Sockets;
using System.Threading;
using MongoDB.Driver;
using Xunit;

namespace BatchCompletor.Tests
{
    /// <summary>
    /// Starts the servers of stubs/ that the program's settings point at, with the tests' own data,
    /// for the tests of one collection, and stops them after.
    /// </summary>
    public class StandIns : IDisposable
    {
        /// <summary>
        /// Found once, by walking up from the test output folder to the first folder that contains
        /// stubs.
        /// </summary>
        public static readonly string Root = FindRoot();

        private readonly List<Process> _processes = new List<Process>();

        public StandIns()
        {
            // Each server must answer on its port before the next one starts. The FTP folder is
            // created before the FTP server that serves it.
            this.Start(27017, "node", $"\"{Root}/stubs/mongo/server.js\" --port 27017");
            this.Start(8090, "node", $"\"{Root}/stubs/web/server.js\" --port 8090 --data \"{Root}/tests/BatchCompletor.Tests/web.json\"");
            Directory.CreateDirectory(FtpFolder);
            // The -w flag allows uploads into the folder; the user name and password come from app
            // settings.
            this.Start(21, "/usr/bin/python3", $"-m pyftpdlib -i 127.0.0.1 -p 21 -w -d \"{FtpFolder}\" -u {ConfigurationManager.AppSettings["ftp-user"]} -P {ConfigurationManager.AppSettings["ftp-password"]}");
        }

        /// <summary>
        /// The files of the FTP server.
        /// </summary>
        public static string FtpFolder { get; } = Path.Combine(Path.GetTempPath(), $"batchcompletor-ftp-{Guid.NewGuid():N}");

        /// <summary>
        /// Creates a new client on every access, opening the database named in the mongo connection
        /// string.
        /// </summary>
        public static IMongoDatabase Database
        {
            get
            {
                var url = new MongoUrl(ConfigurationManager.ConnectionStrings["mongo"].ConnectionString);
                return new MongoClient(url).GetDatabase(url.DatabaseName);
            }
        }

        /// <summary>
        /// Empties the collection and stores the documents in it.
        /// </summary>
        public static void Store<T>(string collectionName, params T[] documents)
        {
            // Dropping first clears the documents of earlier tests. The insert is skipped for an
            // empty batch because InsertMany refuses one.
            Database.DropCollection(collectionName);
            if (documents.Length > 0) Database.GetCollection<T>(collectionName).InsertMany(documents);
        }

        protected void Start(int port, string program, string arguments)
        {
            // A taken port is refused rather than reused, because a server already running there
            // would not hold this run's data.
            if (Listening(port)) throw new InvalidOperationException($"port {port} is taken: stop the servers of stubs/start before the tests");
            this._processes.Add(Process.Start(new ProcessStartInfo(program, arguments) { UseShellExecute = false, WorkingDirectory = Root }));
            // Polls every 100 ms, up to 100 times, which gives a server about ten seconds to start
            // listening.
            for (var i = 0; i < 100 && !Listening(port); i++) Thread.Sleep(100);
            if (!Listening(port)) throw new InvalidOperationException($"{program} {arguments} does not listen on {port}");
        }

        private static bool Listening(int port)
        {
            try
            {
                // A successful connect means something listens on the port; the connection is
                // closed at once.
                using (new TcpClient("127.0.0.1", port)) return true;
            }
            catch (SocketException)
            {
                return false;
            }
        }

        private static string FindRoot()
        {
            var folder = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            while (!Directory.Exists(Path.Combine(folder.FullName, "stubs"))) folder = folder.Parent;
            return folder.FullName;
        }

        public void Dispose()
        {
            // Every server is killed and waited for before the FTP folder is removed, so the FTP
            // server has exited before its folder goes.
            foreach (var process in this._processes)
            {
                process.Kill();
                process.WaitForExit();
            }

            Directory.Delete(FtpFolder, true);
        }
    }

    /// <summary>
    /// Binds the collection name to the StandIns fixture, so classes marked with this name share
    /// one instance.
    /// </summary>
    [CollectionDefinition("stand-ins")]
    public class StandInsCollection : ICollectionFixture<StandIns>
    {
    }
}
