/*
 * Refreshes the app's primary tile and a secondary tile with news headlines in the background. Run
 * asks CreateTileNotification for a notification twice, once for each kind of tile. That method
 * reads user settings and reuses the static tileInfoList when it was refreshed less than ten
 * minutes ago. Otherwise it calls ReadXmlOnline, which downloads the feed through GetWebString and
 * parses each item element into a TileInfo. With the live tile setting off, a fixed logo
 * notification is built and no network call is made. Failures at every stage are swallowed, so the
 * worst outcome is no update.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

using TalleRix.Helper.DataBase;
using TalleRix.Helper.Notifications.TileContent;

using Windows.ApplicationModel.Background;
using Windows.Data.Xml.Dom;
using Windows.UI.Notifications;
using Windows.UI.StartScreen;
using Windows.Web.Http;

namespace TalleRix.WindowsPhone.BackgroundTask
{
    public sealed class TileUpdateBackgroundTask : IBackgroundTask
    {
        #region Fields

        /// <summary>
        /// Static so that cached headlines can survive between Run calls while the process stays
        /// alive. Together with the stored LastUpdateLiveTileTime value, it forms the ten-minute
        /// cache.
        /// </summary>
        private static List<TileInfo> tileInfoList;

        #endregion

        #region Public Methods and Operators

        public async void Run(IBackgroundTaskInstance taskInstance)
        {
            // The deferral keeps the task alive across the awaits below. It is completed at the
            // end whatever happens, because both try blocks swallow their exceptions.
            var deferral = taskInstance.GetDeferral();

            // Initialised here because CreateTileNotification reads Count without a null check.
            if (tileInfoList == null)
            {
                tileInfoList = new List<TileInfo>();
            }

            try
            {
                TileNotification notification = await CreateTileNotification();
                if (notification != null)
                {
                    var updater = TileUpdateManager.CreateTileUpdaterForApplication("App");
                    // Clear drops earlier notifications before the queue is enabled and the new
                    // one is added.
                    updater.Clear();
                    updater.EnableNotificationQueue(true);

                    updater.Update(notification);
                }
            }
            catch (Exception)
            {
                // ignored
            }

            try
            {
                // This second call normally finds tileInfoList filled by the first call moments
                // earlier, so it reuses that data instead of downloading again.
                TileNotification notification = await CreateTileNotification();
                if (notification != null)
                {
                    // This only runs when a notification was built. An empty result from
                    // FindAllAsync leaves the loop without updating anything.
                    var secondaryTiles = await SecondaryTile.FindAllAsync();

                    foreach (var tile in secondaryTiles)
                    {
                        var updater = TileUpdateManager.CreateTileUpdaterForSecondaryTile(tile.TileId);
                        updater.Clear();
                        updater.EnableNotificationQueue(true);

                        updater.Update(notification);
                        break;
                    }
                }
            }
            catch (Exception)
            {
                // ignored
            }

            deferral.Complete();
        }

        #endregion

        #region Methods

        private static async Task<TileNotification> CreateTileNotification()
        {
            string logoSquare71x71 = "ms-appx:///Assets/Square71x71Logo.png";
            string logoSquare150x150 = "ms-appx:///Assets/Square150x150Logo.png";
            string logoWide310x150 = "ms-appx:///Assets/Wide310x150Logo.png";
            // Each setting defaults to true when it has not been stored yet. A themeTile of false
            // switches every logo to its red variant, so Square71x71Logo.png becomes
            // Square71x71LogoRed.png.
            bool themeTile = SettingsDB.GetValue("Settings_ThemeTile", true);
            if (!themeTile)
            {
                logoSquare71x71 = logoSquare71x71.Replace(".png", "Red.png");
                logoSquare150x150 = logoSquare150x150.Replace(".png", "Red.png");
                logoWide310x150 = logoWide310x150.Replace(".png", "Red.png");
            }

            TileNotification notification = null;
            bool liveTilePic = SettingsDB.GetValue("Settings_LiveTilePic", true);
            bool liveTile = SettingsDB.GetValue("Settings_LiveTile", true);

            //动态磁贴
            if (liveTile)
            {
                // Starts true so that an empty list always triggers a download. Only a non-empty
                // list with a recent timestamp turns it off.
                bool needLoadDataFromOnline = true;

                //已存在数据
                if (tileInfoList.Count > 0)
                {
                    //最后更新磁贴数据时间
                    var lastUpdateTileTicks = SettingsDB.GetValue("LastUpdateLiveTileTime", (long)0);
                    //有更新时间，判断时间差
                    if (lastUpdateTileTicks > 0)
                    {
                        // The ticks stored by SetValue below are rebuilt into a DateTime. For
                        // example, a last update 4 minutes ago gives TotalMinutes of 4, which is
                        // below 10, so cached data is reused; a gap of 12 minutes triggers a
                        // reload.
                        var lastDate = new DateTime(lastUpdateTileTicks);
                        var timeSpan = DateTime.Now - lastDate;
                        if (timeSpan.TotalMinutes < 10)
                        {
                            needLoadDataFromOnline = false;
                        }
                    }
                    else
                    {
                        //无更新时间数据，更新数据
                        needLoadDataFromOnline = true;
                    }
                }

                //需要重新读取数据
                if (needLoadDataFromOnline)
                {
                    // ReadXmlOnline returns an empty or partly filled list on failure, never null,
                    // so the Count check below stays valid.
                    tileInfoList = await ReadXmlOnline();

                    // The timestamp is written even when the download yielded nothing. An empty
                    // list still forces a reload next time, because the cache check requires Count
                    // > 0.
                    SettingsDB.SetValue("LastUpdateLiveTileTime", DateTime.Now.Ticks);
                }

                //有数据
                if (tileInfoList.Count > 0)
                {
                    // Only the first item is shown. The three sizes are nested: the wide content
                    // carries the 150x150 content, which carries the 71x71 content, so one
                    // notification covers every tile size.
                    var tileSquare71x71Image = TileContentFactory.CreateTileSquare71x71Image();
                    tileSquare71x71Image.Image.Src = logoSquare71x71;

                    var tileSquare150x150PeekImageAndText04 = TileContentFactory.CreateTileSquare150x150PeekImageAndText04();
                    //磁贴信息中，包含图片
                    if (liveTilePic)
                    {
                        // ImageSquare150x150 may be empty when the item's PostDate did not parse.
                        tileSquare150x150PeekImageAndText04.Image.Src = tileInfoList[0].ImageSquare150x150;
                    }
                    else
                    {
                        tileSquare150x150PeekImageAndText04.Image.Src = logoSquare150x150;
                    }
                    tileSquare150x150PeekImageAndText04.TextBodyWrap.Text = tileInfoList[0].Title;
                    tileSquare150x150PeekImageAndText04.RequireSquare71x71Content = true;
                    tileSquare150x150PeekImageAndText04.Square71x71Content = tileSquare71x71Image;

                    var tileWide310x150PeekImage03 = TileContentFactory.CreateTileWide310x150PeekImage03();
                    //磁贴信息中，包含图片
                    if (liveTilePic)
                    {
                        tileWide310x150PeekImage03.Image.Src = tileInfoList[0].ImageWide310x150;
                    }
                    else
                    {
                        tileWide310x150PeekImage03.Image.Src = logoWide310x150;
                    }
                    tileWide310x150PeekImage03.TextHeadingWrap.Text = tileInfoList[0].Title;
                    tileWide310x150PeekImage03.RequireSquare150x150Content = true;
                    tileWide310x150PeekImage03.Square150x150Content = tileSquare150x150PeekImageAndText04;

                    // The notification stays null when the list is empty, and Run then skips
                    // updating.
                    notification = tileWide310x150PeekImage03.CreateNotification();
                }
            }
            //静态磁贴
            else
            {
                // The static tile uses the same nesting of three sizes, with only bundled logos
                // and no text.
                var tileSquare71x71Image = TileContentFactory.CreateTileSquare71x71Image();
                tileSquare71x71Image.Image.Src = logoSquare71x71;

                var tileSquare150x150Image = TileContentFactory.CreateTileSquare150x150Image();
                tileSquare150x150Image.Image.Src = logoSquare150x150;
                tileSquare150x150Image.RequireSquare71x71Content = true;
                tileSquare150x150Image.Square71x71Content = tileSquare71x71Image;

                var tileWide310x150Image = TileContentFactory.CreateTileWide310x150Image();
                tileWide310x150Image.Image.Src = logoWide310x150;
                tileWide310x150Image.RequireSquare150x150Content = true;
                tileWide310x150Image.Square150x150Content = tileSquare150x150Image;

                notification = tileWide310x150Image.CreateNotification();
            }

            return notification;
        }

        private static async Task<List<TileInfo>> ReadXmlOnline()
        {
            var result = new List<TileInfo>();
            try
            {
                //获取数据
                string xmlUrl = string.Format("http://api.news-portal.example/xml/win8/win8tile.xml?r={0}",
                    DateTime.Now.Ticks);
                string xmlString = await GetWebString(xmlUrl);

                var xmlDocument = new XmlDocument();
                // Malformed XML throws here, and the catch then returns the list as built so far,
                // which is empty in that case.
                xmlDocument.LoadXml(xmlString);

                var itemNodes = xmlDocument.GetElementsByTagName("item");
                foreach (var itemNode in itemNodes)
                {
                    var model = new TileInfo();
                    // Unknown child elements are ignored. A missing element leaves its property at
                    // the default, which is NewsID 0 or a null string.
                    foreach (var propertyNode in itemNode.ChildNodes)
                    {
                        if (propertyNode.NodeName == "newsid")
                        {
                            // A non-numeric newsid throws and ends the whole parse. Items added
                            // before it are kept in the returned list.
                            model.NewsID = Convert.ToInt64(propertyNode.InnerText);
                        }
                        else if (propertyNode.NodeName == "title")
                        {
                            model.Title = propertyNode.InnerText;
                        }
                        else if (propertyNode.NodeName == "postdate")
                        {
                            model.PostDate = propertyNode.InnerText;
                        }
                    }
                    result.Add(model);
                }
            }
            catch (Exception)
            {
            }

            return result;
        }

        private static async Task<string> GetWebString(string url)
        {
            string result = null;
            try
            {
                using (var httpClient = new HttpClient())
                using (var response = await httpClient.GetAsync(new Uri(url)))
                {
                    // A non-success HTTP status throws here, so callers get null rather than the
                    // body of an error response.
                    response.EnsureSuccessStatusCode();
                    result = await response.Content.ReadAsStringAsync();
                }
            }
            catch (Exception ex)
            {
                ex.ToString();
                result = null;
            }

            return result;
        }

        #endregion
    }
}
