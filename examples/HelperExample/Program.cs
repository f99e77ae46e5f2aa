/*
 * Runs each of the helper library's jobs once, in order, on one text: the command-line arguments
 * joined by spaces, or a default mixed Chinese and English string. Each store writes a value and
 * reads it back. The encoders convert the text, and one of their results is fed back into the
 * decoder. Then it checks the network, writes a file and reads it back, logs, and last opens two
 * store pages. Calls that return tasks are waited on with Result, and every result goes to the
 * console.
 */
using System;
using TalleRix.Helper.DataBase;
using TalleRix.Helper.Encode;
using TalleRix.Helper.Function;
using TalleRix.Helper.Marketplace;

namespace HelperExample
{
    /// <summary>
    /// Calls each job of the helper library once, on the text given on the command line, and
    /// prints the result.
    /// </summary>
    internal static class Program
    {
        private static void Main(string[] args)
        {
            var text = args.Length > 0 ? string.Join(" ", args) : "新闻 news";

            SettingsDB.SetValue("Example_Text", text);
            Console.WriteLine("SettingsDB: " + SettingsDB.GetValue("Example_Text", string.Empty));
            MemoryDB.SetValue("Example_Text", text);
            Console.WriteLine("MemoryDB: " + MemoryDB.GetValue("Example_Text", string.Empty));
            var dictionary = new DictionaryHelper();
            // Stores the text's length rather than the text, and reads it back with 0 as the
            // fallback.
            dictionary.SetValue("Example_Length", text.Length);
            Console.WriteLine("DictionaryHelper: " + dictionary.GetValue("Example_Length", 0));

            Console.WriteLine("Utf8ToGb2312: " + EncodeConvert.Utf8ToGb2312(text).Result);
            var encoded = EncodeConvert.EncodeNonAsciiCharacters(text);
            Console.WriteLine("EncodeNonAsciiCharacters: " + encoded);
            Console.WriteLine("DecodeEncodedNonAsciiCharacters: " + EncodeConvert.DecodeEncodedNonAsciiCharacters(encoded.Replace("\\u", "%u")));
            Console.WriteLine("ConvertNoAsciiCharToHex: " + EncodeConvert.ConvertNoAsciiCharToHex(text));
            Console.WriteLine("ConvertStringToHex: " + EncodeConvert.ConvertStringToHex(text));

            // A store link whose last path segment is a GUID; the same link is parsed again for
            // the first detail task below.
            var storeLink = "http://www.windowsphone.com/zh-cn/store/app/news/0a1b2c3d-4e5f-6071-8293-a4b5c6d7e8f9";
            Console.WriteLine("AppIdFromUrl: " + Functions.AppIdFromUrl(storeLink));
            // A default Color is the fallback here; the result is printed as #AARRGGBB, two hex
            // digits for each channel.
            var color = Functions.StringToColor("Orange", new Windows.UI.Color());
            Console.WriteLine("StringToColor(Orange): #{0:X2}{1:X2}{2:X2}{3:X2}", color.A, color.R, color.G, color.B);
            Console.WriteLine("IsInternetConnected: " + Functions.IsInternetConnected());
            Console.WriteLine("IsWifiConnected: " + Functions.IsWifiConnected());
            Console.WriteLine("WriteTextAsync: " + Functions.WriteTextAsync("example\\", "text.txt", text).Result);
            // Reads back the file just written, using the same folder and file name.
            Console.WriteLine("ReadTextAsync: " + Functions.ReadTextAsync("example\\", "text.txt").Result);

            // LogStart and LogEnd bracket the entry before ReadLog reads the log back.
            LogHelper.Instance.LogStart();
            LogHelper.Instance.Log("Example", text);
            LogHelper.Instance.LogEnd();
            Console.WriteLine("ReadLog:\n" + LogHelper.Instance.ReadLog().Result);
            DebugHelper.Instance.LogStart();
            DebugHelper.Instance.Log("Example");
            // The tick difference is taken before LogEnd is called.
            Console.WriteLine("DebugHelper: {0} ticks from LogStart to Log", DebugHelper.Instance.LastTime - DebugHelper.Instance.StartTime);
            DebugHelper.Instance.LogEnd();

            Console.WriteLine("MarketplaceDetailTask.Show:");
            // The first detail task takes the id parsed from the link with the default market; the
            // second takes a package-style identifier with Market set to WindowsMarket.
            new MarketplaceDetailTask { ContentIdentifier = Functions.AppIdFromUrl(storeLink) }.Show();
            new MarketplaceDetailTask { ContentIdentifier = "News.App_0a1b2c3d4e5f6", Market = MarketType.WindowsMarket }.Show();
        }
    }
}
