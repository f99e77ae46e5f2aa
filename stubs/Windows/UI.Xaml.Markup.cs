// Stand-in for the phone's Windows Runtime: Windows.UI.Xaml.Markup, for a XAML <Color> element
// only.
using System;
using System.Globalization;
using System.Xml.Linq;
using DrawingColor = System.Drawing.Color;

namespace Windows.UI.Xaml.Markup
{
    public static class XamlReader
    {
        /// <summary>
        /// Reads #AARRGGBB, #RRGGBB or a known colour name; anything else throws.
        /// </summary>
        public static object Load(string xaml)
        {
            var element = XElement.Parse(xaml);
            if (element.Name.LocalName != "Color")
            {
                // This stub reads only a Color element; the platform's XamlReader.Load builds an
                // object tree from any XAML.
                throw new NotSupportedException("Only a Color element can be read.");
            }
            var text = element.Value.Trim();
            if (text.StartsWith("#") && (text.Length == 7 || text.Length == 9))
            {
                var argb = uint.Parse(text.Substring(1), NumberStyles.AllowHexSpecifier);
                if (text.Length == 7)
                {
                    argb |= 0xFF000000;
                }
                return new Color { A = (byte)(argb >> 24), R = (byte)(argb >> 16), G = (byte)(argb >> 8), B = (byte)argb };
            }
            var named = DrawingColor.FromName(text);
            if (!named.IsKnownColor)
            {
                throw new FormatException("Not a colour: " + text);
            }
            return new Color { A = named.A, R = named.R, G = named.G, B = named.B };
        }
    }
}
