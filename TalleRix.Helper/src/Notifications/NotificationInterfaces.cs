/*
 * Shared notification contracts: every payload renders as a string or an XmlDocument, and text and
 * image slots carry their text, language, source, alt text and image-query flag.
 */
using Windows.Data.Xml.Dom;

namespace TalleRix.Helper.Notifications
{
    public interface INotificationContent
    {
        string GetContent();
        XmlDocument GetXml();
    }
    public interface INotificationContentText
    {
        string Text { get; set; }
        string Lang { get; set; }
    }
    public interface INotificationContentImage
    {
        string Src { get; set; }
        string Alt { get; set; }
        bool AddImageQuery { get; set; }
    }
}
