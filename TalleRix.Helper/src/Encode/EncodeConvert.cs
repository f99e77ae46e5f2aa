using System;
using System.Linq;
using System.Text;
using System.Threading.Tasks;

namespace TalleRix.Helper.Encode
{
    public class EncodeConvert
    {
        /// <summary>
        /// 编码转换(Utf-8 To Gb2312)
        /// </summary>
        /// <param name="argStrUtf8"></param>
        /// <param name="argUseSeparator"></param>
        /// <returns></returns>
        public async static Task<String> Utf8ToGb2312(String argStrUtf8, bool argUseSeparator = true)
        {
            // The bytes of this encoding, not the UTF-16 chars, are what get written out as hex.
            System.Text.Encoding gb2312 = await DBCSEncoding.GetDBCSEncoding("gb2312");
            byte[] p = gb2312.GetBytes(argStrUtf8);
            // With the separator on, the result starts with % and every later byte is preceded by
            // %, e.g. bytes 0xB0, 0xA1 give "%B0%A1".
            string szGB2312 = argUseSeparator ? "%" : "";
            for (int i = 0; i < p.Length; i++)
            {
                // Zero bytes are left out of the output.
                if (p[i] != 0)
                {
                    // {0:X2} pads to two digits, so a byte below 0x10 such as 0x0A becomes 0A.
                    szGB2312 += String.Format("{0:X2}", p[i]);
                    if (argUseSeparator && i != (p.Length - 1))
                        szGB2312 += "%";
                }
            }

            return szGB2312.ToUpper();
        }

        public static string EncodeNonAsciiCharacters(string value)
        {
            StringBuilder sb = new StringBuilder();
            foreach (char c in value)
            {
                if (c > 127)
                {
                    // This character is too big for ASCII
                    string encodedValue = "\\u" + ((int)c).ToString("x4");
                    sb.Append(encodedValue);
                }
                else
                {

                    sb.Append(c);
                }
            }
            return sb.ToString();
        }
        public static string DecodeEncodedNonAsciiCharacters(string value)
        {
            // %uXXXX is replaced first, then %XX; only hex digits match, so other text after a
            // '%' is left as it is.
            value = System.Text.RegularExpressions.Regex.Replace(value,
                @"%u(?<Value>[a-fA-F0-9]{4})",
                new System.Text.RegularExpressions.MatchEvaluator((m) =>
               {
                   // Each match becomes the single char with that code, e.g. %u4e2d becomes 中.
                   return ((char)Int32.Parse(m.Groups["Value"].Value,
                   System.Globalization.NumberStyles.HexNumber)).ToString();
               }));

            value = System.Text.RegularExpressions.Regex.Replace(value,
                @"%(?<Value>[a-fA-F0-9]{2})", new System.Text.RegularExpressions.MatchEvaluator((m) =>
               {
                   // %XX is read as a char code, not as a byte of some encoding, so %E4 becomes ä
                   // and %41 becomes A.
                   return ((char)Int32.Parse(m.Groups["Value"].Value, System.Globalization.NumberStyles.HexNumber)).ToString();
               }));
            return value;
        }

        public static string ConvertNoAsciiCharToHex(string value, string prefix = @"%")
        {
            StringBuilder sb = new StringBuilder();

            foreach (char c in value)
            {
                // Characters above 127 become prefix plus their hex code, e.g. '中' becomes %4e2d;
                // ASCII passes through unchanged.
                if (c > 127)
                {
                    sb.Append(prefix);
                    // "x2" is only a minimum width: chars 128 to 255 give two digits and larger
                    // ones three or four, e.g. 'é' gives %e9.
                    sb.Append(((int)c).ToString("x2"));
                }
                else
                {
                    sb.Append(c);
                }
            }
            return sb.ToString();
        }
        public static string ConvertStringToHex(string value, string prefix = @"%")
        {
            StringBuilder sb = new StringBuilder();

            foreach (char c in value)
            {
                sb.Append(prefix);
                // Every char gets the prefix; ASCII is padded to four digits and non-ASCII to at
                // least two, e.g. "Aé" gives %0041%e9.
                if (c > 127)
                {
                    sb.Append(((int)c).ToString("x2"));
                }
                else
                {
                    sb.Append(((int)c).ToString("x4"));
                }
            }
            return sb.ToString();
        }
    }
}
