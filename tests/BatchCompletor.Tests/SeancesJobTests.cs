/*
 * Seeds a single movie with one projecting day tomorrow, made of rooms that each hold one seance,
 * runs the seances job, and reads every room's seance back by room name. The first test checks
 * seat counts, booking link and screenshot for each booking flow, and the pruning of dated folders
 * on the FTP server. The second checks that a room the site cannot place is left as it was,
 * without stalling the run.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Common.Datas;
using Common.SharedObject.Cinemas;
using Xunit;

namespace BatchCompletor.Tests
{
    /// <summary>
    /// The seances job, run as the program runs it, on the stand-ins.
    /// </summary>
    [Collection("stand-ins")]
    public class SeancesJobTests
    {
        /// <summary>
        /// A fixed id, so the test can find the FTP folder the job writes under
        /// Movies/{id}/Seances.
        /// </summary>
        private const string DuneId = "65a000000000000000000201";

        /// <summary>
        /// Builds one format holding one seance at the given time, the shape StoredSeances expects.
        /// </summary>
        private static ProjectingRoom Room(string name, string address, string format, string time)
        {
            return new ProjectingRoom
            {
                Name = name,
                Address = address,
                Formats = new List<ProjectingFormat> { new ProjectingFormat { Name = format, Seances = new List<Seance> { new Seance { Time = time } } } }
            };
        }

        /// <summary>
        /// Stores Dune, released ten days ago, with the rooms' seances tomorrow.
        /// </summary>
        private static void StoreDune(string id, params ProjectingRoom[] rooms)
        {
            StandIns.Store("cinemas", new Cinema
            {
                Id = id,
                Name = "Dune",
                ReleaseDate = DateTime.Today.AddDays(-10),
                ProjectingDays = new List<ProjectingDay> { new ProjectingDay { Date = DateTime.Today.AddDays(1), Rooms = rooms.ToList() } }
            });
        }

        /// <summary>
        /// The stored movie's seances, by room name.
        /// </summary>
        private static Dictionary<string, Seance> StoredSeances()
        {
            // Single throws if the job added a movie, a day, a format or a seance, so these reads
            // also guard the stored shape.
            return MongoContext.Instance.CinemaFactory.GetItems().Single().ProjectingDays.Single().Rooms
                .ToDictionary(a => a.Name, a => a.Formats.Single().Seances.Single());
        }

        [Fact]
        public void SeancesMovieCountsTheSeatsOfEachBookingFlow()
        {
            var tomorrow = DateTime.Today.AddDays(1);
            StoreDune(DuneId,
                Room("Gaumont Opéra (côté Capucines)", "2, boulevard des Capucines, 75009 Paris 9e arrondissement", "VOSTF", "20:00"),
                Room("Pathé La Villette", "30, avenue Corentin Cariou, 75019 Paris 19e arrondissement", "VF, 3D", "21:15"),
                Room("UGC Ciné Cité Les Halles", "7, place de la Rotonde, 75001 Paris 1er arrondissement", "VF", "20:00"));
            // The test makes a folder dated five days ago with a file in it and an empty folder
            // dated today, both named dd_MM_yyyy. The job deletes the old folder with its content
            // and keeps today's.
            var seances = Path.Combine(StandIns.FtpFolder, "Movies", DuneId, "Seances");
            var old = Path.Combine(seances, DateTime.Today.AddDays(-5).ToString("dd_MM_yyyy"));
            var recent = Path.Combine(seances, DateTime.Today.ToString("dd_MM_yyyy"));
            Directory.CreateDirectory(old);
            File.WriteAllText(Path.Combine(old, "old.png"), "old");
            Directory.CreateDirectory(recent);

            new CompletorProcessor().Process(CompletorProcessorMode.CompleteSeancesMovie, 0, 5);

            var rooms = StoredSeances();
            var standard = rooms["Gaumont Opéra (côté Capucines)"];
            // A total of 16 places: 13 seats in all, of which 11 are standard and 2 are duo (11 +
            // 2 = 13).
            Assert.Equal(new[] { 16, 13, 11, 2 }, new[] { standard.TotalPlaceNumber, standard.GlobalSeatNumber, standard.StandardSeatNumber, standard.DuoSeatNumber });
            Assert.EndsWith("www.cinemasgaumontpathe.com/reservation/dune/1", standard.Link);
            // The image name drops the parentheses, turns spaces and the colon of 20:00 into
            // hyphens, and adds the format; the file sits under tomorrow's dated folder.
            Assert.Equal($"ftp://127.0.0.1/Movies/{DuneId}/Seances/{tomorrow:dd_MM_yyyy}/Gaumont-Opéra-côté-Capucines-VOSTF-20-00.png", standard.ImageUrl);
            var app = rooms["Pathé La Villette"];
            // This room books through the app path and counts 10 standard plus 2 duo = 12 of 16.
            Assert.Equal(new[] { 16, 12, 10, 2 }, new[] { app.TotalPlaceNumber, app.GlobalSeatNumber, app.StandardSeatNumber, app.DuoSeatNumber });
            Assert.EndsWith("www.cinemasgaumontpathe.com/app/reservation/dune/2", app.Link);
            // "VF, 3D" becomes VF3D in the file name, with the comma and space removed.
            Assert.True(File.Exists(Path.Combine(seances, tomorrow.ToString("dd_MM_yyyy"), "Pathé-La-Villette-VF3D-21-15.png")));
            // The third room is given no booking link.
            Assert.Null(rooms["UGC Ciné Cité Les Halles"].Link);
            Assert.False(Directory.Exists(old));
            Assert.True(Directory.Exists(recent));
        }

        [Fact]
        public async Task SeancesMovieGoesOnWhenTheDepartmentIsNotOnTheSite()
        {
            // The site lists no department 31: this seance keeps its previous values.
            var wilson = Room("Gaumont Wilson", "3, place Wilson, 31000 Toulouse", "VF", "20:00");
            // A prior count of 40 lets the test tell an untouched seance from a recomputed one.
            wilson.Formats.Single().Seances.Single().TotalPlaceNumber = 40;
            StoreDune("65a000000000000000000202", wilson,
                Room("Gaumont Opéra (côté Capucines)", "2, boulevard des Capucines, 75009 Paris 9e arrondissement", "VOSTF", "20:00"));

            // The job runs on a worker so the three-minute delay can bound it. WhenAny returning
            // the job means it ended within that time.
            var job = Task.Run(() => new CompletorProcessor().Process(CompletorProcessorMode.CompleteSeancesMovie, 0, 5));

            Assert.Same(job, await Task.WhenAny(job, Task.Delay(TimeSpan.FromMinutes(3))));
            var rooms = StoredSeances();
            // The room in department 31 keeps its 40 and gets no link, while the Paris room is
            // still computed to 16.
            Assert.Equal(40, rooms["Gaumont Wilson"].TotalPlaceNumber);
            Assert.Null(rooms["Gaumont Wilson"].Link);
            Assert.Equal(16, rooms["Gaumont Opéra (côté Capucines)"].TotalPlaceNumber);
        }
    }
}
