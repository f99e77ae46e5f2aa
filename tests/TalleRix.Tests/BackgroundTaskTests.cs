/*
 * Runs the tile background task from start to end and checks the XML that each tile is left
 * showing. For each test, the constructor resets the settings and tiles and starts a fresh
 * loopback listener on a free port. HttpClient.DefaultProxy points at that listener, so the task's
 * feed request for any host arrives there. The listener answers with the test's chosen status and
 * body and records each request line. RunTask plays the phone's part and waits up to thirty
 * seconds for the deferral, and Shown flattens each notification into template|src|text strings
 * for comparison.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using System.Xml.Linq;
using TalleRix.Helper.DataBase;
using TalleRix.WindowsPhone.BackgroundTask;
using Windows.ApplicationModel.Background;
using Windows.UI.Notifications;
using Windows.UI.StartScreen;
using Xunit;

// The settings, the tiles and the task's feed are process-wide, as on the phone.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace TalleRix.Tests
{
    /// <summary>
    /// Runs the task as the phone does, against a feed served on 127.0.0.1 through the HTTP proxy.
    /// </summary>
    public class BackgroundTaskTests : IDisposable
    {
        /// <summary>
        /// Matches the first feed item below: year 2014, month 3 of its postdate and newsid 871203.
        /// The tests expect _310.jpg for the wide picture and .jpg for the square one, appended to
        /// this path.
        /// </summary>
        private const string Images = "http://img.news-portal.example/NewsUploadFiles/thumbnail/2014/3/871203";
        /// <summary>
        /// The decoded form of the feed's "Phone &amp;amp; tablet"; text read back from the tile
        /// XML is compared after decoding.
        /// </summary>
        private const string Title = "Phone & tablet";

        /// <summary>
        /// xUnit makes a new class instance for each test, so each test gets its own server, and
        /// Dispose stops it.
        /// </summary>
        private readonly FeedServer server = new FeedServer();

        public BackgroundTaskTests()
        {
            // Settings outlive a run in LocalState/settings.json, so they are cleared before each
            // test.
            SettingsDB.Clear();
            // HttpClients made without a proxy of their own now go through the loopback server, so
            // the feed's real host is not contacted; a proxied request line carries the absolute
            // URL.
            System.Net.Http.HttpClient.DefaultProxy = new WebProxy("http://127.0.0.1:" + server.Port);
            // Two items: the first has a date and time, the second a date only. The assertions
            // check only the first item's headline.
            server.Body = "<rss><channel><item><newsid>871203</newsid><title>Phone &amp; tablet</title><postdate>2014-03-05 09:30:00</postdate></item>"
                + "<item><newsid>2</newsid><title>Second</title><postdate>2014-12-01</postdate></item></channel></rss>";
            // Updaters are process-wide and keep what they showed between tests; secondary tiles
            // pinned by an earlier test stay pinned, so their updaters are cleared too.
            AppTile.Clear();
            foreach (var tile in SecondaryTile.FindAllAsync().Result)
            {
                TileUpdateManager.CreateTileUpdaterForSecondaryTile(tile.TileId).Clear();
            }
        }

        /// <summary>
        /// TileUpdateManager returns the same updater for the same id, so this reads what was
        /// written under App.
        /// </summary>
        private static TileUpdater AppTile
        {
            get { return TileUpdateManager.CreateTileUpdaterForApplication("App"); }
        }

        public void Dispose()
        {
            server.Dispose();
        }

        [Fact]
        public void LiveTileShowsFirstHeadlineWithItsPictures()
        {
            RunTask();

            // One notification holds three bindings: wide with the _310 picture, square with the
            // plain .jpg, and the 71x71 logo, which has no text element, so its text part is
            // empty.
            Assert.Equal(new[]
            {
                "TileWide310x150PeekImage03|" + Images + "_310.jpg|" + Title,
                "TileSquare150x150PeekImageAndText04|" + Images + ".jpg|" + Title,
                "TileSquare71x71Image|ms-appx:///Assets/Square71x71Logo.png|"
            }, Shown(AppTile));
            Assert.Single(server.Requests);
            // Only the prefix is compared, which leaves the r parameter's value unchecked; the
            // absolute URL shows the request came through the proxy.
            Assert.StartsWith("GET http://api.news-portal.example/xml/win8/win8tile.xml?r=", server.Requests[0]);
        }

        [Fact]
        public void LiveTileWithoutPicturesShowsLogosAndTitle()
        {
            // With pictures off, the packaged logos take the place of the feed's pictures while
            // the headline stays.
            SettingsDB.SetValue("Settings_LiveTilePic", false);

            RunTask();

            Assert.Equal(new[]
            {
                "TileWide310x150PeekImage03|ms-appx:///Assets/Wide310x150Logo.png|" + Title,
                "TileSquare150x150PeekImageAndText04|ms-appx:///Assets/Square150x150Logo.png|" + Title,
                "TileSquare71x71Image|ms-appx:///Assets/Square71x71Logo.png|"
            }, Shown(AppTile));
        }

        [Fact]
        public void StaticTileShowsRedLogosWithoutThemeAndFetchesNothing()
        {
            // With both the live tile and the theme tile off, the tiles get red logos and no text,
            // and the feed is never requested.
            SettingsDB.SetValue("Settings_LiveTile", false);
            SettingsDB.SetValue("Settings_ThemeTile", false);

            RunTask();

            Assert.Equal(new[]
            {
                "TileWide310x150Image|ms-appx:///Assets/Wide310x150LogoRed.png|",
                "TileSquare150x150Image|ms-appx:///Assets/Square150x150LogoRed.png|",
                "TileSquare71x71Image|ms-appx:///Assets/Square71x71LogoRed.png|"
            }, Shown(AppTile));
            Assert.Empty(server.Requests);
        }

        [Fact]
        public async Task OnlyTheFirstPinnedSecondaryTileIsUpdated()
        {
            // RequestCreateAsync returns false for an id already pinned by an earlier test, so the
            // pin order first, second holds; FindAllAsync lists tiles in that order.
            await new SecondaryTile("first").RequestCreateAsync();
            await new SecondaryTile("second").RequestCreateAsync();

            RunTask();

            // The first secondary tile shows exactly the bindings the app tile shows.
            Assert.Equal(Shown(AppTile), Shown(TileUpdateManager.CreateTileUpdaterForSecondaryTile("first")));
            Assert.Empty(Shown(TileUpdateManager.CreateTileUpdaterForSecondaryTile("second")));
        }

        [Fact]
        public void FeedIsReusedForTenMinutes()
        {
            RunTask();
            RunTask();
            Assert.Single(server.Requests);

            // Setting the stored update time 11 minutes back makes the cached feed older than ten
            // minutes, so the third run fetches again: 2 requests in all.
            SettingsDB.SetValue("LastUpdateLiveTileTime", DateTime.Now.AddMinutes(-11).Ticks);
            RunTask();
            Assert.Equal(2, server.Requests.Count);
        }

        [Fact]
        public void FailedOrMalformedFeedUpdatesNothing()
        {
            // A 404 response, then a 200 response whose body is not XML; in both cases no tile is
            // updated.
            server.Status = "404 Not Found";
            RunTask();
            Assert.Empty(AppTile.Shown);

            server.Status = "200 OK";
            server.Body = "this is not xml";
            RunTask();
            Assert.Empty(AppTile.Shown);
            // Requests were made, so the tiles stayed empty because the responses were rejected,
            // not because the fetch was skipped.
            Assert.NotEmpty(server.Requests);
        }

        [Fact]
        public void ItemWithoutPostDateGetsEmptyPicture()
        {
            // An item with no postdate and no channel element around it.
            server.Body = "<rss><item><newsid>5</newsid><title>Undated</title></item></rss>";

            RunTask();

            // An empty picture src leaves nothing between the first two bars: template, empty src,
            // then the title Undated.
            Assert.Equal("TileWide310x150PeekImage03||Undated", Shown(AppTile)[0]);
            Assert.Equal("TileSquare150x150PeekImageAndText04||Undated", Shown(AppTile)[1]);
        }

        private static void RunTask()
        {
            // A fresh instance for each run, so each run gets its own deferral.
            var taskInstance = new BackgroundTaskInstance();
            new TileUpdateBackgroundTask().Run(taskInstance);
            // Wait returns false after 30 seconds if the deferral is never completed, so the test
            // fails instead of hanging.
            Assert.True(taskInstance.GetDeferral().Completed.Wait(TimeSpan.FromSeconds(30)));
        }

        /// <summary>
        /// Each binding the tile shows, as template|image src|text.
        /// </summary>
        private static string[] Shown(TileUpdater updater)
        {
            // A missing text element casts to null, and string.Join writes null as empty; a 71x71
            // binding therefore ends with a bare trailing bar.
            return updater.Shown.SelectMany(notification => XElement.Parse(notification.Content.GetXml()).Descendants("binding"))
                .Select(binding => string.Join("|", (string)binding.Attribute("template"), (string)binding.Element("image").Attribute("src"), (string)binding.Element("text")))
                .ToArray();
        }

        /// <summary>
        /// Answers every request with Status and Body, and records each request line.
        /// </summary>
        private sealed class FeedServer : IDisposable
        {
            /// <summary>
            /// Port 0 lets the system pick a free port, which Port reads back after Start.
            /// </summary>
            private readonly TcpListener listener = new TcpListener(IPAddress.Loopback, 0);

            public FeedServer()
            {
                Requests = new List<string>();
                Status = "200 OK";
                listener.Start();
                // Serve runs on the thread pool for the listener's lifetime; once Dispose stops
                // the listener, Serve ends through its catch.
                Task.Run(Serve);
            }

            public int Port
            {
                get { return ((IPEndPoint)listener.LocalEndpoint).Port; }
            }

            public List<string> Requests { get; private set; }
            public string Status { get; set; }
            /// <summary>
            /// Each response reads Status and Body when it is sent, so a test can change them
            /// between runs.
            /// </summary>
            public string Body { get; set; }

            public void Dispose()
            {
                listener.Stop();
            }

            private async Task Serve()
            {
                try
                {
                    while (true)
                    {
                        // One request per connection: the response says Connection: close, and the
                        // client is disposed after writing.
                        using (var client = await listener.AcceptTcpClientAsync())
                        using (var stream = client.GetStream())
                        {
                            // Reads the request line, then skips header lines up to the blank
                            // line; any request body is left unread.
                            var reader = new StreamReader(stream, Encoding.ASCII);
                            var requestLine = await reader.ReadLineAsync();
                            while (!string.IsNullOrEmpty(await reader.ReadLineAsync()))
                            {
                            }
                            // Requests is written here, on the serving task, and read by the test
                            // thread.
                            lock (Requests)
                            {
                                Requests.Add(requestLine);
                            }
                            // Content-Length is the UTF-8 byte count, not the character count, so
                            // bodies with non-ASCII text are framed by their true length.
                            var body = Encoding.UTF8.GetBytes(Body);
                            var head = string.Format("HTTP/1.1 {0}\r\nContent-Type: text/xml; charset=utf-8\r\nContent-Length: {1}\r\nConnection: close\r\n\r\n", Status, body.Length);
                            await stream.WriteAsync(Encoding.ASCII.GetBytes(head));
                            await stream.WriteAsync(body);
                        }
                    }
                }
                catch (Exception)
                {
                    // The listener was stopped.
                }
            }
        }
    }
}
