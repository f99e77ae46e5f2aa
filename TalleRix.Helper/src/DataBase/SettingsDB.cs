/*
 * Stores typed key-value pairs in the app's local settings container from Windows.Storage, so
 * values persist between runs, with the same method shape as the in-memory store. Each call
 * fetches ApplicationData.Current.LocalSettings again, and failures are caught and turned into a
 * return value. Unlike the in-memory store, reading a missing key returns defaultValue without
 * saving it.
 */
using Windows.Storage;

namespace TalleRix.Helper.DataBase
{
    public class SettingsDB
    {
        #region 设置和读取

        public static bool SetValue<T>(string key, T value)
        {
            try
            {
                // The indexer adds or replaces; a value of a type the settings store cannot hold
                // throws, which is reported as false.
                ApplicationData.Current.LocalSettings.Values[key] = value;
                return true;
            }
            catch (System.Exception e)
            {
                e.ToString();
                return false;
            }
        }
        public static T GetValue<T>(string key, T defaultValue)
        {
            try
            {
                ApplicationDataContainer con = ApplicationData.Current.LocalSettings;
                if (con.Values.ContainsKey(key))
                {
                    // A stored value of another type fails the cast and yields defaultValue.
                    return (T)con.Values[key];
                }
                else
                {
                    return defaultValue;
                }
            }
            catch
            {
                return defaultValue;
            }
        }

        public static bool RemoveKey(string key)
        {
            try
            {
                ApplicationDataContainer con = ApplicationData.Current.LocalSettings;
                if (con.Values.ContainsKey(key))
                {
                    return con.Values.Remove(key);
                }
                else
                {
                    // Missing keys, and any exception, count as removed.
                    return true;
                }
            }
            catch
            {
                return true;
            }
        }

        public static bool Clear()
        {
            // Fetched outside the try, so an exception while getting the container reaches the
            // caller instead of returning false.
            ApplicationDataContainer con = ApplicationData.Current.LocalSettings;
            try
            {
                con.Values.Clear();
                return true;
            }
            catch
            {
                return false;
            }
        }

        #endregion
    }
}
