/*
 * Contracts for tile notification payloads, with one interface per template, grouped by tile size.
 * Size base interfaces chain smaller payloads together: a 310x310 payload holds a wide 310x150
 * one, a wide one holds a 150x150 one, and a 150x150 one holds a 71x71 one, each link paired with
 * a Require flag. Two internal interfaces give the 150x150 and 71x71 sizes a way to serialize
 * their binding using settings handed down from the enclosing payload.
 */
using Windows.UI.Notifications;

namespace TalleRix.Helper.Notifications.TileContent
{
    /// <summary>
    /// Slots are getter-only, so callers fill them by setting Text, Lang, Src or Alt on the
    /// returned objects rather than replacing them.
    /// </summary>
    public interface ITileSquare310x310ImageAndTextOverlay01 : ISquare310x310TileNotificationContent, ITileNotificationContent, INotificationContent
    {
        INotificationContentImage Image { get; }
        INotificationContentText TextHeadingWrap { get; }
    }
    public interface ITileSquare310x310ImageAndTextOverlay02 : ISquare310x310TileNotificationContent, ITileNotificationContent, INotificationContent
    {
        INotificationContentImage Image { get; }
        INotificationContentText TextHeadingWrap { get; }
        INotificationContentText TextBodyWrap { get; }
    }
    public interface ITileSquare310x310ImageAndText01 : ISquare310x310TileNotificationContent, ITileNotificationContent, INotificationContent
    {
        INotificationContentImage Image { get; }
        INotificationContentText TextCaptionWrap { get; }
    }
    public interface ITileSquare310x310ImageAndText02 : ISquare310x310TileNotificationContent, ITileNotificationContent, INotificationContent
    {
        INotificationContentImage Image { get; }
        INotificationContentText TextCaption1 { get; }
        INotificationContentText TextCaption2 { get; }
    }
    public interface ITileSquare310x310Image : ISquare310x310TileNotificationContent, ITileNotificationContent, INotificationContent
    {
        INotificationContentImage Image { get; }
    }
    public interface ITileSquare150x150Text02 : ISquare150x150TileNotificationContent, ITileNotificationContent, INotificationContent
    {
        INotificationContentText TextHeading { get; }
        INotificationContentText TextBodyWrap { get; }
    }
    public interface ITileSquare150x150Text04 : ISquare150x150TileNotificationContent, ITileNotificationContent, INotificationContent
    {
        INotificationContentText TextBodyWrap { get; }
    }
    public interface ITileSquare150x150Image : ISquare150x150TileNotificationContent, ITileNotificationContent, INotificationContent
    {
        INotificationContentImage Image { get; }
    }
    public interface ITileSquare150x150PeekImageAndText02 : ISquare150x150TileNotificationContent, ITileNotificationContent, INotificationContent
    {
        INotificationContentImage Image { get; }
        INotificationContentText TextHeading { get; }
        INotificationContentText TextBodyWrap { get; }
    }
    public interface ITileSquare150x150PeekImageAndText04 : ISquare150x150TileNotificationContent, ITileNotificationContent, INotificationContent
    {
        INotificationContentImage Image { get; }
        INotificationContentText TextBodyWrap { get; }
    }
    /// <summary>
    /// Unlike the other 150x150 templates, this one names its single image slot ImageIcon.
    /// </summary>
    public interface ITileSquare150x150IconWithBadge : ISquare150x150TileNotificationContent, ITileNotificationContent, INotificationContent
    {
        INotificationContentImage ImageIcon { get; }
    }
    public interface ITileSquare150x150Block : ISquare150x150TileNotificationContent, ITileNotificationContent, INotificationContent
    {
        INotificationContentText TextBlock { get; }
        INotificationContentText TextSubBlock { get; }
    }
    /// <summary>
    /// Top of the chain: Wide310x150Content holds the wide payload that goes with a large tile, and
    /// RequireWide310x150Content is its matching flag.
    /// </summary>
    public interface ISquare310x310TileNotificationContent : ITileNotificationContent, INotificationContent
    {
        IWide310x150TileNotificationContent Wide310x150Content { get; set; }
        bool RequireWide310x150Content { get; set; }
    }
    /// <summary>
    /// Middle link of the chain: carries the 71x71 payload and its Require flag, mirroring the wide
    /// interface's link to 150x150.
    /// </summary>
    public interface ISquare150x150TileNotificationContent : ITileNotificationContent, INotificationContent
    {
        ISquare71x71TileNotificationContent Square71x71Content { get; set; }
        bool RequireSquare71x71Content { get; set; }
    }
    /// <summary>
    /// Internal, so only code in this assembly can ask a 150x150 payload for its binding. The
    /// global parameters bring language, base URI, branding and image-query settings from the
    /// payload that embeds it.
    /// </summary>
    internal interface ISquare150x150TileInternal
    {
        string SerializeBinding(string globalLang, string globalBaseUri, TileBranding globalBranding, bool globalAddImageQuery);
    }

    /// <summary>
    /// Same serialization hook for the 71x71 size, with the same parameter list.
    /// </summary>
    internal interface ISquare71x71TileInternal
    {
        string SerializeBinding(string globalLang, string globalBaseUri, TileBranding globalBranding, bool globalAddImageQuery);
    }

    /// <summary>
    /// Adds creation of a TileNotification to the common payload contract.
    /// </summary>
    public interface ITileNotificationContent : INotificationContent
    {
        TileNotification CreateNotification();
    }
    /// <summary>
    /// Adds no members. It marks 71x71 payloads, the end of the chain, which hold no smaller
    /// payload.
    /// </summary>
    public interface ISquare71x71TileNotificationContent : ITileNotificationContent, INotificationContent
    {
    }
    /// <summary>
    /// A wide 310x150 payload can carry a 150x150 payload, and RequireSquare150x150Content marks
    /// whether one must be present.
    /// </summary>
    public interface IWide310x150TileNotificationContent : ITileNotificationContent, INotificationContent
    {
        ISquare150x150TileNotificationContent Square150x150Content { get; set; }
        bool RequireSquare150x150Content { get; set; }
    }
    /// <summary>
    /// The only 71x71 template here, holding a single image slot.
    /// </summary>
    public interface ITileSquare71x71Image : ISquare71x71TileNotificationContent, ITileNotificationContent, INotificationContent
    {
        INotificationContentImage Image { get; }
    }
    /// <summary>
    /// Wide templates also inherit the Square150x150Content link, so each can carry a 150x150
    /// payload.
    /// </summary>
    public interface ITileWide310x150PeekImage03 : IWide310x150TileNotificationContent, ITileNotificationContent, INotificationContent
    {
        INotificationContentImage Image { get; }
        INotificationContentText TextHeadingWrap { get; }
    }
    public interface ITileWide310x150Image : IWide310x150TileNotificationContent, ITileNotificationContent, INotificationContent
    {
        INotificationContentImage Image { get; }
    }
}
