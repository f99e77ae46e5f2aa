/*
 * Keeps a typed key-value store in memory, in one static concurrent dictionary that every caller
 * of these static methods shares for the life of the process. Values are stored as object and cast
 * back to the requested type when read. Reading a missing key also writes the default into the
 * store. Exceptions inside each method are caught and reported through its return value.
 */
using System.Collections.Generic;

namespace TalleRix.Helper.DataBase
{
    public class MemoryDB
    {
        /// <summary>
        /// Static, so all callers share one store; values are held as object.
        /// </summary>
        private static System.Collections.Concurrent.ConcurrentDictionary<string, object> Dictionaries = new System.Collections.Concurrent.ConcurrentDictionary<string, object>();


        #region 线程安全读写设置和快捷访问
        /// <summary>
        /// 往字典里添加数据
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="key"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        public static bool SetValue<T>(string key, T value)
        {
            try
            {
                if (Dictionaries.ContainsKey(key))
                {
                    // Overwrites an existing entry, then falls through to return true.
                    Dictionaries[key] = value;
                }
                else
                {
                    // TryAdd returns false if the key was added by another thread between the
                    // check and this call.
                    return Dictionaries.TryAdd(key, value);
                }
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// 从字典里读取数据
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="key"></param>
        /// <param name="defaultValue"></param>
        /// <returns></returns>
        public static T GetValue<T>(string key, T defaultValue)
        {
            try
            {
                if (Dictionaries.ContainsKey(key))
                {
                    // A value stored under another type throws InvalidCastException, which the
                    // catch turns into defaultValue; e.g. SetValue("n", 5) then
                    // GetValue<string>("n", "x") returns "x".
                    return (T)Dictionaries[key];
                }
                else
                {
                    // A miss stores defaultValue, so GetValue("k", 1) followed by GetValue("k", 2)
                    // returns 1 the second time.
                    Dictionaries.TryAdd(key, defaultValue);
                    return defaultValue;
                }
            }
            catch
            {
                return defaultValue;
            }
        }

        /// <summary>
        /// 从字典里删除数据
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public static bool RemoveKey(string key)
        {
            try
            {
                if (Dictionaries != null && Dictionaries.ContainsKey(key))
                {
                    object temp = null;
                    return Dictionaries.TryRemove(key, out temp);
                }
                else
                {
                    // A key that is not there counts as removed, and the catch also returns true.
                    return true;
                }
            }
            catch
            {
                return true;
            }
        }
        /// <summary>
        /// 清理整个字典
        /// </summary>
        public static void Clear()
        {
            try
            {
                Dictionaries.Clear();
            }
            catch
            {
            }
        }
        #endregion
    }
}
