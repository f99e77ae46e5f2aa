/*
 * Wraps a code page encoding that the runtime finds by name, once the code pages provider is
 * registered, and forwards each of its six conversion overrides to that encoding unchanged. The
 * base is built with the inner encoding's code page, so CodePage reports the same number as the
 * wrapped encoding.
 */
using System.Text;
using System.Threading.Tasks;

namespace TalleRix.Helper.Encode
{
    /// <summary>
    /// A double-byte code page encoding, such as gb2312, handed on to the runtime's code page
    /// encoding of that name.
    /// </summary>
    public sealed class DBCSEncoding : Encoding
    {
        private readonly Encoding encoding;

        private DBCSEncoding(Encoding encoding)
            : base(encoding.CodePage)
        {
            this.encoding = encoding;
        }

        public static Task<DBCSEncoding> GetDBCSEncoding(string name)
        {
            // Registering the provider has to come before GetEncoding, or code pages such as
            // gb2312 are not found; it runs again on every call.
            Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
            // The work is done before returning, so the task is already complete. An unknown name
            // makes GetEncoding throw from this call itself rather than give a faulted task.
            return Task.FromResult(new DBCSEncoding(Encoding.GetEncoding(name)));
        }

        public override int GetByteCount(char[] chars, int index, int count)
        {
            return encoding.GetByteCount(chars, index, count);
        }

        public override int GetBytes(char[] chars, int charIndex, int charCount, byte[] bytes, int byteIndex)
        {
            return encoding.GetBytes(chars, charIndex, charCount, bytes, byteIndex);
        }

        public override int GetCharCount(byte[] bytes, int index, int count)
        {
            return encoding.GetCharCount(bytes, index, count);
        }

        public override int GetChars(byte[] bytes, int byteIndex, int byteCount, char[] chars, int charIndex)
        {
            return encoding.GetChars(bytes, byteIndex, byteCount, chars, charIndex);
        }

        public override int GetMaxByteCount(int charCount)
        {
            return encoding.GetMaxByteCount(charCount);
        }

        public override int GetMaxCharCount(int byteCount)
        {
            return encoding.GetMaxCharCount(byteCount);
        }
    }
}
