using System.Threading.Tasks;
using TalleRix.Helper.Encode;
using Xunit;

namespace TalleRix.Tests
{
    public class EncodeConvertTests
    {
        [Fact]
        public async Task Utf8ToGb2312PercentEncodesEachByte()
        {
            // Every byte gets its own %XX pair, ASCII included, as "a" turning into %61 shows;
            // passing false leaves the bare hex digits without percent signs.
            Assert.Equal("%D6%D0%CE%C4", await EncodeConvert.Utf8ToGb2312("中文"));
            Assert.Equal("D6D0CEC4", await EncodeConvert.Utf8ToGb2312("中文", false));
            Assert.Equal("%61%D6%D0%62", await EncodeConvert.Utf8ToGb2312("a中b"));
        }

        [Fact]
        public void EncodeNonAsciiCharactersEscapesOnlyNonAscii()
        {
            Assert.Equal("a\\u4e2d", EncodeConvert.EncodeNonAsciiCharacters("a中"));
            Assert.Equal("plain", EncodeConvert.EncodeNonAsciiCharacters("plain"));
        }

        [Fact]
        public void DecodeEncodedNonAsciiCharactersReadsBothForms()
        {
            // The decoder accepts %uXXXX for a wide character and %XX for a single one, and mixes
            // them freely.
            Assert.Equal("中A", EncodeConvert.DecodeEncodedNonAsciiCharacters("%u4e2d%41"));
            Assert.Equal("plain", EncodeConvert.DecodeEncodedNonAsciiCharacters("plain"));
            // A percent sign not followed by a valid escape stays as literal text, so ordinary
            // prose passes through unchanged.
            Assert.Equal("50%off, 100%useful", EncodeConvert.DecodeEncodedNonAsciiCharacters("50%off, 100%useful"));
        }

        [Fact]
        public void ConvertNoAsciiCharToHexConvertsOnlyNonAscii()
        {
            // Only non-ASCII characters become % plus four lowercase hex digits, with no u marker.
            Assert.Equal("%4e2dA", EncodeConvert.ConvertNoAsciiCharToHex("中A"));
            Assert.Equal("plain", EncodeConvert.ConvertNoAsciiCharToHex("plain"));
        }

        [Fact]
        public void ConvertStringToHexConvertsEveryCharacter()
        {
            // Here ASCII is encoded too, padded to four digits, so "A" becomes %0041.
            Assert.Equal("%0041%4e2d", EncodeConvert.ConvertStringToHex("A中"));
            Assert.Equal("%0061", EncodeConvert.ConvertStringToHex("a"));
        }
    }
}
