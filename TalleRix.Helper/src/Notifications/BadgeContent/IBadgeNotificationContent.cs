/*
 * Badge payload contract: the shared content methods plus creating a BadgeNotification.
 */
using Windows.Data.Xml.Dom;
using Windows.UI.Notifications;

namespace TalleRix.Helper.Notifications.BadgeContent
{
    public interface IBadgeNotificationContent : INotificationContent
    {
        BadgeNotification CreateNotification();
    }
}
