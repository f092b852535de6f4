/*
 * Seeds three persons, runs the profile photo job over a window of five, then reads the persons
 * back keyed by full name. It checks which photo each person ends with, which scored candidates
 * were recorded, and which files reached the FTP folder.
 */
using System.IO;
using System.Linq;
using Common.Datas;
using Common.SharedObject.Persons;
using Xunit;

namespace BatchCompletor.Tests
{
    /// <summary>
    /// The profile photo job, run as the program runs it, on the stand-ins.
    /// </summary>
    [Collection("stand-ins")]
    public class PhotoJobTests
    {
        [Fact]
        public void ProfilePhotoUploadsTheBestPhotoOfEachPerson()
        {
            // Ann Lee's uploads fail: her folder on the FTP server can't be made, a file stands in its place.
            const string annId = "65b000000000000000000001", annPhoto = "ftp://127.0.0.1/Persons/" + annId + "/ann-lee-old.png";
            // A file named after the third person's id takes the place of her folder, so the job
            // cannot create that folder and her upload fails.
            Directory.CreateDirectory(Path.Combine(StandIns.FtpFolder, "Persons"));
            File.WriteAllText(Path.Combine(StandIns.FtpFolder, "Persons", annId), "");
            StandIns.Store("persons", new Person { FullName = "Jane Doe" }, new Person { FullName = "John Smith" }, new Person { Id = annId, FullName = "Ann Lee", Photo = annPhoto });

            new CompletorProcessor().Process(CompletorProcessorMode.CompleteProfilePhoto, 0, 5);

            var persons = MongoContext.Instance.PersonFactory.GetItems().ToDictionary(a => a.FullName);
            var jane = persons["Jane Doe"];
            Assert.Equal($"ftp://127.0.0.1/Persons/{jane.Id}/jane-doe-600x800.png", jane.Photo);
            // The scores follow the portrait ratio rule checked in RulesTests: 600x800 scores 6,
            // 680x1000 scores 3 and 1200x800 scores 0. The 600x800 candidate wins and becomes the
            // photo.
            Assert.Equal(new[] { "jane-doe-1200x800.png:0", "jane-doe-600x800.png:6", "jane-doe-680x1000.png:3" },
                jane.PromotionalPhotos.Select(a => $"{Path.GetFileName(a.Image)}:{a.ProfileScore}").OrderBy(a => a));
            Assert.True(File.Exists(Path.Combine(StandIns.FtpFolder, "Persons", jane.Id, "jane-doe-600x800.png")));
            // The second person has no candidate at all, so both the photo and the candidate list
            // stay null.
            Assert.Null(persons["John Smith"].Photo);
            Assert.Null(persons["John Smith"].PromotionalPhotos);
            // The failed upload leaves the old photo address in place, yet the new candidate is
            // still recorded in the list.
            Assert.Equal(annPhoto, persons["Ann Lee"].Photo);
            Assert.Equal("ann-lee-600x800.png", Path.GetFileName(persons["Ann Lee"].PromotionalPhotos.Single().Image));
        }
    }
}
