using System;
using System.Xml.Linq;
using TalleRix.Helper.DataBase;
using TalleRix.WindowsPhone.BackgroundTask;
using Windows.ApplicationModel.Background;
using Windows.UI.Notifications;
using Windows.UI.StartScreen;

namespace BackgroundTaskHost
{
    /// <summary>
    /// Does the phone's part for the background task: an argument such as Settings_LiveTile=false
    /// is stored as the app stores it, any other pins a secondary tile of that id. Then it runs
    /// the task until the task completes its deferral, and prints what each tile now shows.
    /// </summary>
    internal static class Program
    {
        private static void Main(string[] args)
        {
            foreach (var arg in args)
            {
                var setting = arg.Split('=');
                if (setting.Length == 2)
                {
                    SettingsDB.SetValue(setting[0], bool.Parse(setting[1]));
                }
                else
                {
                    new SecondaryTile(arg).RequestCreateAsync().Wait();
                }
            }

            var taskInstance = new BackgroundTaskInstance();
            new TileUpdateBackgroundTask().Run(taskInstance);
            taskInstance.GetDeferral().Completed.Wait();

            Print("App", TileUpdateManager.CreateTileUpdaterForApplication("App"));
            foreach (var tile in SecondaryTile.FindAllAsync().Result)
            {
                Print(tile.TileId, TileUpdateManager.CreateTileUpdaterForSecondaryTile(tile.TileId));
            }
        }

        private static void Print(string tileId, TileUpdater updater)
        {
            Console.WriteLine("Tile {0}:", tileId);
            if (updater.Shown.Count == 0)
            {
                Console.WriteLine("shows nothing");
            }
            foreach (var notification in updater.Shown)
            {
                Console.WriteLine(XElement.Parse(notification.Content.GetXml()));
            }
        }
    }
}
