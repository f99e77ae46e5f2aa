/*
 * Named badge glyphs a badge payload can show, numbered consecutively from None at zero.
 */
using Windows.Data.Xml.Dom;
using Windows.UI.Notifications;

namespace TalleRix.Helper.Notifications.BadgeContent
{
    public enum GlyphValue
    {
        None = 0,
        Activity = 1,
        Alert = 2,
        Available = 3,
        Away = 4,
        Busy = 5,
        NewMessage = 6,
        Paused = 7,
        Playing = 8,
        Unavailable = 9,
        Error = 10,
        Attention = 11,
        Alarm = 12,
    }
}
