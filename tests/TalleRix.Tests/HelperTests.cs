/*
 * Exercises the app's helper layer: the persisted and in-memory key-value stores, store-link
 * parsing, colour parsing, local text files, the two logging singletons and the store launcher.
 * Several tests share process-wide state. The settings store, MemoryDB, the log file and the
 * singletons persist across tests, so each test sets or clears the keys it reads first. The
 * launcher test observes Show by capturing Console output rather than checking a return value.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using TalleRix.Helper.DataBase;
using TalleRix.Helper.Function;
using TalleRix.Helper.Marketplace;
using Windows.UI;
using Xunit;

namespace TalleRix.Tests
{
    public class HelperTests
    {
        [Fact]
        public void SettingsDBReadsBackTypedValues()
        {
            Assert.True(SettingsDB.SetValue("Test_Bool", true));
            Assert.True(SettingsDB.SetValue("Test_Long", 5L));
            Assert.True(SettingsDB.SetValue("Test_String", "text"));

            Assert.True(SettingsDB.GetValue("Test_Bool", false));
            // A stored value is read back only when asked for with the same type it was stored as.
            Assert.Equal(5L, SettingsDB.GetValue("Test_Long", 0L));
            Assert.Equal("text", SettingsDB.GetValue("Test_String", string.Empty));
        }

        [Fact]
        public void SettingsDBFallsBackToDefaultAndRemoves()
        {
            SettingsDB.SetValue("Test_Long", 5L);

            Assert.Equal(7, SettingsDB.GetValue("Test_Missing", 7));
            // The key holds a long while the default here is an int, so the lookup misses and the
            // default is returned.
            Assert.Equal(7, SettingsDB.GetValue("Test_Long", 7));
            // An unsupported value type is refused with false rather than an exception.
            Assert.False(SettingsDB.SetValue("Test_List", new List<int>()));

            Assert.True(SettingsDB.RemoveKey("Test_Long"));
            Assert.Equal(0L, SettingsDB.GetValue("Test_Long", 0L));
            // Removing a key that is already gone still reports success.
            Assert.True(SettingsDB.RemoveKey("Test_Long"));

            SettingsDB.SetValue("Test_String", "text");
            Assert.True(SettingsDB.Clear());
            Assert.Equal("none", SettingsDB.GetValue("Test_String", "none"));
        }

        [Fact]
        public void MemoryDBStoresTheDefaultOnAMiss()
        {
            // Cleared first because MemoryDB is static and would keep values from earlier runs.
            MemoryDB.Clear();

            Assert.Equal(5, MemoryDB.GetValue("Test_Count", 5));
            // The first miss stored 5 under the key, so a different default no longer matters.
            Assert.Equal(5, MemoryDB.GetValue("Test_Count", 9));
            Assert.Equal("none", MemoryDB.GetValue("Test_Count", "none"));
            Assert.True(MemoryDB.SetValue("Test_Count", 6));
            Assert.Equal(6, MemoryDB.GetValue("Test_Count", 0));
            Assert.True(MemoryDB.RemoveKey("Test_Count"));
            Assert.True(MemoryDB.RemoveKey("Test_Count"));
        }

        [Fact]
        public void DictionaryHelpersDoNotShareValues()
        {
            var first = new DictionaryHelper();
            var second = new DictionaryHelper();

            Assert.True(first.SetValue("Test_Key", "first"));
            Assert.Equal("first", first.GetValue("Test_Key", string.Empty));
            // Each DictionaryHelper instance keeps its own store, unlike the static MemoryDB.
            Assert.Equal("none", second.GetValue("Test_Key", "none"));
        }

        [Fact]
        public void AppIdComesFromTheLastSegmentOfAStoreLink()
        {
            // Both parsers must agree on every case, so one set of assertions runs against each.
            foreach (var appIdFrom in new Func<string, string>[] { Functions.AppIdFromUrl, Functions.AppIdFromMarketUrl })
            {
                Assert.Equal("0a1b2c3d", appIdFrom("http://www.windowsphone.com/zh-cn/store/app/news/0a1b2c3d"));
                // A trailing slash leaves an empty last segment, which yields an empty id.
                Assert.Equal(string.Empty, appIdFrom("http://www.windowsphone.com/zh-cn/store/app/news/"));
                // The same path on another host is not treated as a store link.
                Assert.Equal(string.Empty, appIdFrom("http://www.example.com/store/app/news/0a1b2c3d"));
            }
        }

        [Fact]
        public void StringToColorReadsXamlColors()
        {
            var fallback = new Color { A = 1, R = 2, G = 3, B = 4 };

            Assert.Equal(new Color { A = 0x80, R = 0x12, G = 0x34, B = 0x56 }, Functions.StringToColor("#80123456", fallback));
            // Six hex digits imply full opacity, 0xFF.
            Assert.Equal(new Color { A = 0xFF, R = 0x12, G = 0x34, B = 0x56 }, Functions.StringToColor("#123456", fallback));
            Assert.Equal(new Color { A = 0xFF, R = 0xFF, G = 0, B = 0 }, Functions.StringToColor("Red", fallback));
            // Text that is neither hex nor a colour name returns the caller's fallback unchanged.
            Assert.Equal(fallback, Functions.StringToColor("no colour", fallback));
        }

        [Fact]
        public async Task TextFilesRoundTripInTheLocalFolder()
        {
            // The folder is relative to the app's local data folder and ends in a backslash;
            // success comes back as a bool.
            Assert.True(await Functions.WriteTextAsync("test\\", "text.txt", "新闻 news"));
            Assert.Equal("新闻 news", await Functions.ReadTextAsync("test\\", "text.txt"));

            // A file that another holds open can't be written, and the caller learns of it.
            using (File.Open(Path.Combine(Windows.Storage.ApplicationData.Current.LocalFolder.Path, "test", "text.txt"), FileMode.Open, FileAccess.Read, FileShare.None))
            {
                Assert.False(await Functions.WriteTextAsync("test\\", "text.txt", "news"));
            }

            // Writing an empty string replaces the old text instead of failing or leaving it in
            // place.
            Assert.True(await Functions.WriteTextAsync("test\\", "text.txt", string.Empty));
            Assert.Equal(string.Empty, await Functions.ReadTextAsync("test\\", "text.txt"));

            // A missing file reads as null, not as an empty string.
            Assert.Null(await Functions.ReadTextAsync("test\\", "missing.txt"));
        }

        [Fact]
        public async Task LogHelperKeepsLinesInOrder()
        {
            LogHelper.Instance.LogStart();
            LogHelper.Instance.Log("Tag", "message");
            LogHelper.Instance.LogEnd();

            // The log accumulates across runs, so only its last three lines are checked.
            var lines = (await LogHelper.Instance.ReadLog()).Split(new[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);
            // Each line starts with its tag and a full-width colon; a message follows after " - ".
            Assert.StartsWith("LogStart：", lines[lines.Length - 3]);
            Assert.StartsWith("Tag：", lines[lines.Length - 2]);
            Assert.EndsWith(" - message", lines[lines.Length - 2]);
            Assert.StartsWith("LogEnd：", lines[lines.Length - 1]);
        }

        [Fact]
        public void DebugHelperMarksTimeFromStartToEnd()
        {
            DebugHelper.Instance.LogStart();
            Assert.True(DebugHelper.Instance.StartTime > 0);
            DebugHelper.Instance.Log("Tag");
            Assert.True(DebugHelper.Instance.LastTime >= DebugHelper.Instance.StartTime);
            DebugHelper.Instance.LogEnd();
            // LogEnd resets the timing, which shows here as the two marks summing to zero.
            Assert.Equal(0, DebugHelper.Instance.StartTime + DebugHelper.Instance.LastTime);
        }

        [Fact]
        public void MarketplaceDetailTaskLaunchesTheStoreLink()
        {
            var output = new StringWriter();
            var console = Console.Out;
            // Show reports the launched link on the console, so output is redirected to capture
            // it.
            Console.SetOut(output);
            try
            {
                new MarketplaceDetailTask { ContentIdentifier = "0a1b2c3d" }.Show();
                new MarketplaceDetailTask { ContentIdentifier = "News.App_1", Market = MarketType.WindowsMarket }.Show();
                // This universal-market task writes no line, so only two links are expected.
                new MarketplaceDetailTask { ContentIdentifier = "0a1b2c3d", Market = MarketType.UniversalMarket }.Show();
            }
            finally
            {
                // Restoring in finally keeps a failed Show from leaving Console redirected for
                // later tests.
                Console.SetOut(console);
            }

            Assert.Equal(new[] { "ms-windows-store:navigate?appid=0a1b2c3d", "ms-windows-store:PDP?PFN=News.App_1" },
                output.ToString().Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries));
        }
    }
}
