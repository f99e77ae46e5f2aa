// Stand-in for the phone's Windows Runtime: Windows.UI.Notifications. Each tile keeps what it now
// shows, where the host side can read it.
using System;
using System.Collections.Generic;
using Windows.Data.Xml.Dom;

namespace Windows.UI.Notifications
{
    public sealed class TileNotification
    {
        public TileNotification(XmlDocument content)
        {
            Content = content;
        }

        public XmlDocument Content { get; private set; }
    }

    public sealed class BadgeNotification
    {
    }

    public static class TileUpdateManager
    {
        private static readonly Dictionary<string, TileUpdater> updaters = new Dictionary<string, TileUpdater>();

        public static TileUpdater CreateTileUpdaterForApplication(string applicationId)
        {
            return GetUpdater(applicationId);
        }

        public static TileUpdater CreateTileUpdaterForSecondaryTile(string tileId)
        {
            return GetUpdater(tileId);
        }

        private static TileUpdater GetUpdater(string tileId)
        {
            lock (updaters)
            {
                TileUpdater updater;
                if (!updaters.TryGetValue(tileId, out updater))
                {
                    updater = new TileUpdater();
                    updaters.Add(tileId, updater);
                }
                return updater;
            }
        }
    }

    public sealed class TileUpdater
    {
        private readonly List<TileNotification> shown = new List<TileNotification>();
        private bool queueEnabled;

        /// <summary>
        /// What the tile now shows, oldest first: the last five updates with the queue on, else
        /// the last one.
        /// </summary>
        public IReadOnlyList<TileNotification> Shown
        {
            get { return shown.ToArray(); }
        }

        public void Clear()
        {
            shown.Clear();
        }

        public void EnableNotificationQueue(bool enable)
        {
            queueEnabled = enable;
        }

        public void Update(TileNotification notification)
        {
            shown.Add(notification);
            shown.RemoveRange(0, Math.Max(0, shown.Count - (queueEnabled ? 5 : 1)));
        }
    }
}
