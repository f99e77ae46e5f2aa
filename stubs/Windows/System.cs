// Stand-in for the phone's Windows Runtime: Windows.System. There is no store app here to open, so
// Launcher writes the URI that it launches on standard output.
using System;
using System.Threading.Tasks;

namespace Windows.System
{
    public static class Launcher
    {
        public static Task<bool> LaunchUriAsync(Uri uri)
        {
            Console.WriteLine(uri.OriginalString);
            return Task.FromResult(true);
        }
    }
}
