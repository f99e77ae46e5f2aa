/*
 * Settable holders for the text and image values of a tile binding; TileNotificationBase reads
 * them when it serializes and escapes each one.
 */
namespace TalleRix.Helper.Notifications
{
    internal sealed class NotificationContentText : INotificationContentText
    {
        public string Text { get; set; }
        public string Lang { get; set; }
    }
    internal sealed class NotificationContentImage : INotificationContentImage
    {
        public string Src { get; set; }
        public string Alt { get; set; }
        public bool AddImageQuery { get; set; }
    }
}
