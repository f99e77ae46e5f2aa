/*
 * Static helpers for a WinRT app. They pull a trailing id out of a Windows Phone store URL, turn a
 * color name into a Windows.UI.Color by parsing XAML, test the current internet connection
 * profile, and read or write text files in a subfolder of the app's local folder. The methods
 * share no state and need no call order. Failures are swallowed and come back as a value: an empty
 * string, the caller's fallback color, null, or false.
 */
using System;
using System.Threading.Tasks;
using Windows.Storage;
using Windows.Web.Http;

namespace TalleRix.Helper.Function
{
    public static class Functions
    {
        public static string AppIdFromUrl(string url)
        {
            string id = string.Empty;
            try
            {
                if (Uri.IsWellFormedUriString(url, UriKind.RelativeOrAbsolute) && url.IndexOf("www.windowsphone.com") >= 0)
                {
                    int index = url.LastIndexOf('/');
                    // Requires at least one character after the slash, so a URL ending in '/'
                    // yields an empty string instead of a Substring at the very end.
                    if (index >= 0 && index < url.Length - 1)
                    {
                        id = url.Substring(index + 1);
                    }
                }
            }
            catch { }
            return id;
        }
        /// <summary>
        /// Runs the same steps and checks as AppIdFromUrl, so both return the same id for the same
        /// input.
        /// </summary>
        public static string AppIdFromMarketUrl(string url)
        {
            string id = string.Empty;
            try
            {
                if (Uri.IsWellFormedUriString(url, UriKind.RelativeOrAbsolute) && url.IndexOf("www.windowsphone.com") >= 0)
                {
                    int index = url.LastIndexOf('/');
                    if (index >= 0 && index < url.Length - 1)
                    {
                        id = url.Substring(index + 1);
                    }
                }
            }
            catch { }
            return id;
        }
        /// <summary>
        /// colorName becomes the body of a XAML Color element, so names like "Red" and hex forms
        /// like "#FF0000" both parse. Anything XamlReader rejects, including text holding markup
        /// characters, returns value.
        /// </summary>
        public static Windows.UI.Color StringToColor(string colorName, Windows.UI.Color value)
        {
            string colorXaml = string.Format("<Color xmlns=\"http://schemas.microsoft.com/winfx/2006/xaml/presentation\">{0}</Color>", colorName);
            try
            {
                return (Windows.UI.Color)Windows.UI.Xaml.Markup.XamlReader.Load(colorXaml);
            }
            catch
            {
                return value;
            }
        }

        /// <summary>
        /// 检查是否连接网络
        /// </summary>
        public static bool IsInternetConnected()
        {
            Windows.Networking.Connectivity.ConnectionProfile connection = Windows.Networking.Connectivity.NetworkInformation.GetInternetConnectionProfile();
            if (connection != null)
            {
                // Only full InternetAccess counts, so local-only or constrained levels return
                // false, as does having no internet profile at all.
                Windows.Networking.Connectivity.NetworkConnectivityLevel level = connection.GetNetworkConnectivityLevel();
                return level == Windows.Networking.Connectivity.NetworkConnectivityLevel.InternetAccess;
            }
            return false;
        }
        /// <summary>
        /// 检查是否连接WiFi
        /// </summary>
        public static bool IsWifiConnected()
        {
            Windows.Networking.Connectivity.ConnectionProfile connection = Windows.Networking.Connectivity.NetworkInformation.GetInternetConnectionProfile();
            // Checks only that the internet profile is a WLAN profile, not its connectivity level.
            return connection != null && connection.IsWlanConnectionProfile;
        }

        /// <summary>
        /// 读取文本
        /// </summary>
        public static async Task<string> ReadTextAsync(string relativePath, string fileName)
        {
            try
            {
                // OpenIfExists creates the folder when it is missing, so even a read leaves the
                // folder behind. A missing file then throws from GetFileAsync and yields null,
                // while an empty file yields an empty string.
                StorageFolder folderData = await ApplicationData.Current.LocalFolder.CreateFolderAsync(relativePath, CreationCollisionOption.OpenIfExists);
                if (folderData != null)
                {
                    try
                    {
                        StorageFile file = await folderData.GetFileAsync(fileName);

                        return await FileIO.ReadTextAsync(file);
                    }
                    catch { return null; }
                }
                else
                    return null;
            }
            catch { return null; }
        }
        /// <summary>
        /// 保存文本
        /// </summary>
        /// <returns>false when the text could not be written</returns>
        public static async Task<bool> WriteTextAsync(string relativePath, string fileName, string content)
        {
            try
            {
                StorageFolder folderData = await ApplicationData.Current.LocalFolder.CreateFolderAsync(relativePath, CreationCollisionOption.OpenIfExists);
                if (folderData != null)
                {
                    // ReplaceExisting replaces any old file first, so null or empty content leaves
                    // an empty file and still returns true.
                    StorageFile file = await folderData.CreateFileAsync(fileName, CreationCollisionOption.ReplaceExisting);
                    if (!string.IsNullOrEmpty(content) && file != null)
                        await FileIO.WriteTextAsync(file, content);
                    return true;
                }
                return false;
            }
            catch { return false; }
        }
    }
}
