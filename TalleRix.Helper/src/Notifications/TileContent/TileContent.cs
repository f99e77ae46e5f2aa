/*
 * Builds tile notification XML for five fixed templates. TileContentFactory hands out the concrete
 * classes behind their interfaces. The caller fills in the image and, for the two peek templates,
 * the text, and may attach a smaller tile's content. GetContent writes a chain of bindings inside
 * a version 2 visual element: a wide tile's binding is followed by its 150x150 content's binding,
 * and that by its 71x71 content's, so one notification carries all three sizes. GetXml and
 * CreateNotification parse that string into the runtime's document and notification types.
 */
using System;
using System.Security;
using System.Text;
using Windows.Data.Xml.Dom;
using Windows.UI.Notifications;

namespace TalleRix.Helper.Notifications.TileContent
{
    /// <summary>
    /// The tile schema's branding values: none, logo and name.
    /// </summary>
    public enum TileBranding
    {
        None,
        Logo,
        Name
    }

    public static class TileContentFactory
    {
        /// <summary>
        /// Each call gives a new, empty content whose image Src stays null until set, which
        /// serializes as src="".
        /// </summary>
        public static ITileSquare71x71Image CreateTileSquare71x71Image()
        {
            return new TileSquare71x71Image();
        }
        public static ITileSquare150x150Image CreateTileSquare150x150Image()
        {
            return new TileSquare150x150Image();
        }
        public static ITileSquare150x150PeekImageAndText04 CreateTileSquare150x150PeekImageAndText04()
        {
            return new TileSquare150x150PeekImageAndText04();
        }
        public static ITileWide310x150Image CreateTileWide310x150Image()
        {
            return new TileWide310x150Image();
        }
        public static ITileWide310x150PeekImage03 CreateTileWide310x150PeekImage03()
        {
            return new TileWide310x150PeekImage03();
        }
    }

    /// <summary>
    /// A template with one image and at most one text; its binding is followed by the bindings of
    /// the payload that it carries.
    /// </summary>
    internal abstract class TileNotificationBase : ITileNotificationContent
    {
        /// <summary>
        /// Written into the template attribute as it is, without escaping.
        /// </summary>
        private readonly string templateName;
        /// <summary>
        /// Every template has an image, so the image holder always exists; the text holder exists
        /// only for templates built with hasText.
        /// </summary>
        private readonly INotificationContentImage image = new NotificationContentImage();
        private readonly INotificationContentText text;

        protected TileNotificationBase(string templateName, bool hasText)
        {
            this.templateName = templateName;
            // A null text holder makes SerializeBinding write no text element at all.
            this.text = hasText ? new NotificationContentText() : null;
        }

        public INotificationContentImage Image
        {
            get { return image; }
        }

        /// <summary>
        /// Subclasses expose this under their template's own name, as TextBodyWrap or
        /// TextHeadingWrap; it is null for templates without text.
        /// </summary>
        protected INotificationContentText Text
        {
            get { return text; }
        }

        public string GetContent()
        {
            // Only bindings go inside visual. For example, a wide image tile carrying a square
            // image tile gives <tile><visual version="2"><binding
            // template="TileWide310x150Image">…</binding><binding
            // template="TileSquare150x150Image">…</binding></visual></tile>.
            return "<tile><visual version=\"2\">" + SerializeBinding(null, null, TileBranding.None, false) + "</visual></tile>";
        }

        public XmlDocument GetXml()
        {
            var xml = new XmlDocument();
            // LoadXml throws on text that is not well formed; every value is escaped in
            // SerializeBinding, so a title such as Phone & tablet loads as text.
            xml.LoadXml(GetContent());
            return xml;
        }

        public TileNotification CreateNotification()
        {
            return new TileNotification(GetXml());
        }

        /// <summary>
        /// Writes this content's own binding, then appends whatever SerializeCarried returns, which
        /// is the carried smaller tile's chain; the global arguments are only handed on down that
        /// chain.
        /// </summary>
        public string SerializeBinding(string globalLang, string globalBaseUri, TileBranding globalBranding, bool globalAddImageQuery)
        {
            var builder = new StringBuilder();
            builder.AppendFormat("<binding template=\"{0}\">", templateName);
            // SecurityElement.Escape turns &, <, >, quotes and apostrophes into entities. A null
            // Src escapes to null, which AppendFormat writes as nothing, giving src="".
            builder.AppendFormat("<image id=\"1\" src=\"{0}\"", SecurityElement.Escape(image.Src));
            // A null Alt leaves the attribute out, rather than writing it empty.
            if (image.Alt != null)
            {
                builder.AppendFormat(" alt=\"{0}\"", SecurityElement.Escape(image.Alt));
            }
            if (image.AddImageQuery)
            {
                builder.Append(" addImageQuery=\"true\"");
            }
            builder.Append("/>");
            if (text != null)
            {
                builder.Append("<text id=\"1\"");
                if (text.Lang != null)
                {
                    builder.AppendFormat(" lang=\"{0}\"", SecurityElement.Escape(text.Lang));
                }
                // A null Text gives an empty element, <text id="1"></text>.
                builder.AppendFormat(">{0}</text>", SecurityElement.Escape(text.Text));
            }
            builder.Append("</binding>");
            // Appended after the closing tag, so carried bindings become siblings inside visual,
            // not nested bindings.
            builder.Append(SerializeCarried(globalLang, globalBaseUri, globalBranding, globalAddImageQuery));
            return builder.ToString();
        }

        /// <summary>
        /// The default for templates that carry nothing, such as the 71x71 one, which ends the
        /// chain here.
        /// </summary>
        protected virtual string SerializeCarried(string globalLang, string globalBaseUri, TileBranding globalBranding, bool globalAddImageQuery)
        {
            return string.Empty;
        }

        /// <summary>
        /// Throws, naming the property, only when required is set and content is null; in every
        /// other case it does nothing.
        /// </summary>
        protected static void CheckRequired(bool required, object content, string name)
        {
            if (required && content == null)
            {
                throw new InvalidOperationException(name + " is required but missing.");
            }
        }
    }

    /// <summary>
    /// Square 150x150 templates, which may carry a 71x71 content. They implement
    /// ISquare150x150TileInternal so that a wide tile can call their SerializeBinding.
    /// </summary>
    internal abstract class TileSquare150x150Base : TileNotificationBase, ISquare150x150TileNotificationContent, ISquare150x150TileInternal
    {
        protected TileSquare150x150Base(string templateName, bool hasText)
            : base(templateName, hasText)
        {
        }

        public ISquare71x71TileNotificationContent Square71x71Content { get; set; }
        public bool RequireSquare71x71Content { get; set; }

        protected override string SerializeCarried(string globalLang, string globalBaseUri, TileBranding globalBranding, bool globalAddImageQuery)
        {
            // The check runs when the content is serialized, so a missing required part shows up
            // from GetContent, not when the property is set.
            CheckRequired(RequireSquare71x71Content, Square71x71Content, "Square71x71Content");
            // The cast needs the assigned content to implement ISquare71x71TileInternal as well,
            // as TileSquare71x71Image does; any other implementation throws InvalidCastException
            // here.
            return Square71x71Content == null ? string.Empty
                : ((ISquare71x71TileInternal)Square71x71Content).SerializeBinding(globalLang, globalBaseUri, globalBranding, globalAddImageQuery);
        }
    }

    internal abstract class TileWide310x150Base : TileNotificationBase, IWide310x150TileNotificationContent
    {
        protected TileWide310x150Base(string templateName, bool hasText)
            : base(templateName, hasText)
        {
        }

        public ISquare150x150TileNotificationContent Square150x150Content { get; set; }
        public bool RequireSquare150x150Content { get; set; }

        /// <summary>
        /// Same check as the square base: a required but missing square content throws from
        /// GetContent.
        /// </summary>
        protected override string SerializeCarried(string globalLang, string globalBaseUri, TileBranding globalBranding, bool globalAddImageQuery)
        {
            CheckRequired(RequireSquare150x150Content, Square150x150Content, "Square150x150Content");
            // The square content's SerializeBinding appends its own 71x71 content in turn, which
            // makes the three-level chain.
            return Square150x150Content == null ? string.Empty
                : ((ISquare150x150TileInternal)Square150x150Content).SerializeBinding(globalLang, globalBaseUri, globalBranding, globalAddImageQuery);
        }
    }

    /// <summary>
    /// Carries nothing, so its binding is the last in any chain.
    /// </summary>
    internal sealed class TileSquare71x71Image : TileNotificationBase, ITileSquare71x71Image, ISquare71x71TileInternal
    {
        public TileSquare71x71Image()
            : base("TileSquare71x71Image", false)
        {
        }
    }

    internal sealed class TileSquare150x150Image : TileSquare150x150Base, ITileSquare150x150Image
    {
        public TileSquare150x150Image()
            : base("TileSquare150x150Image", false)
        {
        }
    }

    internal sealed class TileSquare150x150PeekImageAndText04 : TileSquare150x150Base, ITileSquare150x150PeekImageAndText04
    {
        public TileSquare150x150PeekImageAndText04()
            : base("TileSquare150x150PeekImageAndText04", true)
        {
        }

        /// <summary>
        /// The base text holder; what is set here fills the binding's text element.
        /// </summary>
        public INotificationContentText TextBodyWrap
        {
            get { return Text; }
        }
    }

    internal sealed class TileWide310x150Image : TileWide310x150Base, ITileWide310x150Image
    {
        public TileWide310x150Image()
            : base("TileWide310x150Image", false)
        {
        }
    }

    internal sealed class TileWide310x150PeekImage03 : TileWide310x150Base, ITileWide310x150PeekImage03
    {
        public TileWide310x150PeekImage03()
            : base("TileWide310x150PeekImage03", true)
        {
        }

        /// <summary>
        /// The base text holder, written as the wide binding's text element.
        /// </summary>
        public INotificationContentText TextHeadingWrap
        {
            get { return Text; }
        }
    }
}
