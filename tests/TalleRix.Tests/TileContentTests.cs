/*
 * Builds tile notification content through TileContentFactory and checks the XML it produces.
 * PeekTiles chains a small tile inside a square tile inside a wide tile and marks each inner tile
 * as required. The tests compare the resulting string with a literal, show that missing required
 * content throws, and confirm that markup in text is escaped.
 */
using System;
using System.Xml.Linq;
using TalleRix.Helper.Notifications.TileContent;
using Xunit;

namespace TalleRix.Tests
{
    public class TileContentTests
    {
        [Fact]
        public void WideTileCarriesSquareTileCarryingSmallTile()
        {
            var wide = PeekTiles("Title");

            Assert.Equal("<tile><visual version=\"2\">"
                + "<binding template=\"TileWide310x150PeekImage03\"><image id=\"1\" src=\"wide.png\"/><text id=\"1\">Title</text></binding>"
                + "<binding template=\"TileSquare150x150PeekImageAndText04\"><image id=\"1\" src=\"square.png\"/><text id=\"1\">Title</text></binding>"
                + "<binding template=\"TileSquare71x71Image\"><image id=\"1\" src=\"small.png\"/></binding>"
                + "</visual></tile>", wide.GetContent());
            // Parsing both sides compares structure, so formatting differences between GetContent
            // and the notification XML don't count.
            Assert.Equal(XElement.Parse(wide.GetContent()).ToString(), XElement.Parse(wide.CreateNotification().Content.GetXml()).ToString());
        }

        [Fact]
        public void RequiredContentLeftMissingThrows()
        {
            var wide = PeekTiles("Title");
            ((ITileSquare150x150PeekImageAndText04)wide.Square150x150Content).Square71x71Content = null;
            // Clearing the small tile two levels down still makes the wide tile's GetContent
            // throw, so the check reaches nested content.
            Assert.Throws<InvalidOperationException>(() => wide.GetContent());

            var wideImage = TileContentFactory.CreateTileWide310x150Image();
            wideImage.RequireSquare150x150Content = true;
            // A wide tile that requires square content but has none fails when the notification is
            // created.
            Assert.Throws<InvalidOperationException>(() => wideImage.CreateNotification());
        }

        [Fact]
        public void TitleWithMarkupStaysWellFormed()
        {
            var xml = XElement.Parse(PeekTiles("Q&A <today>").CreateNotification().Content.GetXml());

            // Ampersand and angle brackets are escaped on output, so the XML parses and the title
            // reads back exactly.
            Assert.Equal("Q&A <today>", (string)xml.Element("visual").Element("binding").Element("text"));
        }

        /// <summary>
        /// Marks each inner tile as required and sets it, building innermost first, so every level
        /// passes the content checks.
        /// </summary>
        private static ITileWide310x150PeekImage03 PeekTiles(string title)
        {
            var small = TileContentFactory.CreateTileSquare71x71Image();
            small.Image.Src = "small.png";
            var square = TileContentFactory.CreateTileSquare150x150PeekImageAndText04();
            square.Image.Src = "square.png";
            square.TextBodyWrap.Text = title;
            square.RequireSquare71x71Content = true;
            square.Square71x71Content = small;
            var wide = TileContentFactory.CreateTileWide310x150PeekImage03();
            wide.Image.Src = "wide.png";
            wide.TextHeadingWrap.Text = title;
            wide.RequireSquare150x150Content = true;
            wide.Square150x150Content = square;
            return wide;
        }
    }
}
