/*
 * Checks, without any server, the parsing and mapping rules the jobs depend on. These cover
 * projection codes, photo scoring, reading a YouTube result, extracting a rating panel entry,
 * translating room names, looking up site parsers, and how the entry point reports an unknown
 * mode. Each test builds its input in memory, or reads a file from the test output folder, and
 * calls one class directly.
 */
using System;
using System.IO;
using BatchCompletor;
using BatchCompletor.Images;
using BatchCompletor.MoviesNotes;
using BatchCompletor.MoviesNotes.SpecificData;
using BatchCompletor.MoviesSeance.Gaumont;
using BatchCompletor.MoviesSeance.Gaumont.Correspondance;
using BatchCompletor.MoviesVod.Trailers;
using Common.SharedObject;
using HtmlAgilityPack;
using Xunit;

namespace BatchCompletor.Tests
{
    /// <summary>
    /// The rules the jobs rest on that need no server.
    /// </summary>
    public class RulesTests
    {
        /// <summary>
        /// Longer codes must be matched before their prefixes: "VOSTF 3D" must not stop at VOST or
        /// VO, and "VO 3D" must not stay plain VO. A term containing no known code maps to an empty
        /// string.
        /// </summary>
        [Theory]
        [InlineData("VF", ProjectionType.Vf)]
        [InlineData("VF, 3D", ProjectionType.Vf3D)]
        [InlineData("VOSTF 3D", ProjectionType.Vostf3D)]
        [InlineData("VOSTFIMAX", ProjectionType.VostfImax)]
        [InlineData("VFIMAX 3D", ProjectionType.VfImax3D)]
        [InlineData("VOST", ProjectionType.Vost)]
        [InlineData("VO", ProjectionType.Vo)]
        [InlineData("VO 3D", ProjectionType.Vo3D)]
        [InlineData("Dolby Atmos", "")]
        public void ProjectionTypeMapsTheLongestCodeFirst(string term, string expected)
        {
            Assert.Equal(expected, ProjectionType.GetItem(term));
        }

        /// <summary>
        /// The score depends on width over length: 600/800 = 0.75 scores 6, 620/1000 = 0.62 scores
        /// 2, 680/1000 = 0.68 scores 3 and 800/1000 = 0.8 scores 4. Ratios of 0.5 and 0.9, and a
        /// zero length, score 0, yet every one of these photos is still valid.
        /// </summary>
        [Theory]
        [InlineData(600, 800, 6)]
        [InlineData(620, 1000, 2)]
        [InlineData(680, 1000, 3)]
        [InlineData(800, 1000, 4)]
        [InlineData(500, 1000, 0)]
        [InlineData(900, 1000, 0)]
        [InlineData(600, 0, 0)]
        public void ImageValidatorScoresThePortraitRatio(int width, int length, int score)
        {
            var photo = new Photo { Image = "http://images.example/a.png", Width = width, Length = length };

            Assert.True(new ImageValidator(photo).IsValidate());
            Assert.Equal(score, photo.ProfileScore);
        }

        [Fact]
        public void ImageValidatorRefusesAnAddressWithoutExtension()
        {
            // The same valid size fails once the address has no file extension.
            Assert.False(new ImageValidator(new Photo { Image = "http://images.example/a", Width = 600, Length = 800 }).IsValidate());
        }

        /// <summary>
        /// View counts use a comma decimal and an optional k or M suffix. "1,2 k" is 1.2 × 1000 =
        /// 1200, "2,5 M" is 2.5 × 1 000 000 = 2 500 000, and a bare number is read as it stands.
        /// </summary>
        [Theory]
        [InlineData("1,2 k vues", 1200)]
        [InlineData("2,5 M vues", 2500000)]
        [InlineData("850 vues", 850)]
        public void YoutubeVideoBuilderReadsAResult(string views, int expected)
        {
            var document = new HtmlDocument();
            // The markup mirrors one search result: a relative watch link, a padded duration, a
            // thumbnail, a title with a double space, and a metadata line whose first span holds
            // the views.
            document.LoadHtml("<ytd-video-renderer><ytd-thumbnail><a id='thumbnail' href='/watch?v=abc'></a>"
                + "<ytd-thumbnail-overlay-time-status-renderer><span> 3:45 </span></ytd-thumbnail-overlay-time-status-renderer></ytd-thumbnail>"
                + "<yt-img-shadow><img src='http://i.example/abc.jpg'></yt-img-shadow>"
                + "<div class='text-wrapper'><h3><a>Dune  bande annonce</a></h3></div>"
                + $"<ytd-video-meta-block><div id='metadata-line'><span>{views}</span><span>il y a 2 jours</span></div></ytd-video-meta-block></ytd-video-renderer>");

            // The base address passed here is joined to the relative href to form the link.
            var video = new YoutubeVideoBuilder().Build(document.DocumentNode.FirstChild, "https://www.youtube.com");

            Assert.Equal("https://www.youtube.com/watch?v=abc", video.Link);
            // The double space in the title is collapsed to a single one.
            Assert.Equal("Dune bande annonce", video.Title);
            Assert.Equal("http://i.example/abc.jpg", video.Image);
            // The padded " 3:45 " is trimmed and read as minutes and seconds.
            Assert.Equal(new TimeSpan(0, 3, 45), video.Time);
            Assert.Equal(expected, video.ViewNumber);
        }

        /// <summary>
        /// An entry is ready only when it has an href, a note span and a site span. Dropping either
        /// the href or the note makes it not ready.
        /// </summary>
        [Theory]
        [InlineData("<a href='https://www.imdb.com/title/tt1'><span class='IZACzd'>7,9/10</span><span class='wDgjf'>IMDb</span></a>", true)]
        [InlineData("<a><span class='IZACzd'>7,9/10</span><span class='wDgjf'>IMDb</span></a>", false)]
        [InlineData("<a href='https://www.imdb.com/title/tt1'><span class='wDgjf'>IMDb</span></a>", false)]
        public void ExternalNoteFactoryNeedsSiteNoteAndAddress(string html, bool ready)
        {
            var document = new HtmlDocument();
            document.LoadHtml(html);
            // The two XPath expressions select the note span and the site span inside the anchor.
            var factory = new ExternalNoteFactory(document.DocumentNode.FirstChild, ".//span[contains(@class,'IZACzd')]", ".//span[contains(@class,'wDgjf')]");

            factory.Compute();

            Assert.Equal(ready, factory.IsReady());
            // Model is checked only when the entry is ready.
            if (ready)
            {
                Assert.Equal("7,9/10", factory.Model.Note);
                Assert.Equal("IMDb", factory.Model.Site);
            }
        }

        [Fact]
        public void CorrespondanceRoomsHandlerTranslatesTheKnownRooms()
        {
            // The correspondence file is read from the test output folder, so it has to be present
            // there for this test to run.
            var handler = new CorrespondanceRoomsHandler(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "MoviesSeance", "Gaumont", "Correspondance", "RoomsCorrespondanceName.xml"));

            Assert.True(handler.Exists("Gaumont Opéra (côté Capucines)"));
            Assert.Equal("Gaumont Opéra Capucines", handler.GetGaumontCorrespondance("Gaumont Opéra (côté Capucines)"));
            // An unknown room is reported as absent, and its name is returned unchanged.
            Assert.False(handler.Exists("UGC Les Halles"));
            Assert.Equal("UGC Les Halles", handler.GetGaumontCorrespondance("UGC Les Halles"));
        }

        [Fact]
        public void WebSiteResolverFabricFindsTheParserOfTheLowerCasedSite()
        {
            // The lookup keys are lowercased site names, so each display name is lowercased before
            // the call. The remaining arguments are arbitrary values for these checks.
            Assert.IsType<CommeAuCinemaParser>(WebSiteResolverFabric.Instance.Get("Comme au Cinema".ToLower(), null, "u", "l"));
            Assert.IsType<LinternauteParser>(WebSiteResolverFabric.Instance.Get("L'Internaute".ToLower(), null, "u", "l"));
            Assert.IsType<ImdbWebSiteParser>(WebSiteResolverFabric.Instance.Get("IMDb".ToLower(), null, "u", "l"));
            // A site with no parser gives null rather than throwing.
            Assert.Null(WebSiteResolverFabric.Instance.Get("metacritic", null, "u", "l"));
        }

        [Fact]
        public void ProgramLogsAnUnknownModeAsAnError()
        {
            // Console output is redirected so the logged text can be inspected. It is restored in
            // the finally block so later output goes to the real console.
            var output = new StringWriter();
            var standardOutput = Console.Out;
            Console.SetOut(output);
            try
            {
                // The entry point is invoked by reflection with an unknown mode. If Main let the
                // exception escape, Invoke would throw and the test would fail, so the program
                // must catch the exception and log it.
                typeof(CompletorProcessor).Assembly.EntryPoint.Invoke(null, new object[] { new[] { "-mode", "no-such-mode", "-start", "0", "-offset", "5" } });
            }
            finally
            {
                Console.SetOut(standardOutput);
            }

            // The log names the exception type and marks the run's status as an error.
            Assert.Contains("KeyNotFoundException", output.ToString());
            Assert.Contains("status='ERROR'", output.ToString());
        }
    }
}
