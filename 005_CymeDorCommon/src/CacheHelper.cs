using System.Collections.Concurrent;

namespace CymeDor.Common
{
    /// <summary>
    /// 进程内缓存
    /// </summary>
    public static class CacheHelper
    {
        private static readonly ConcurrentDictionary<string, object> cache = new ConcurrentDictionary<string, object>();

        /// <summary>
        /// 取缓存，不存在返回null
        /// </summary>
        /// <param name="key">键</param>
        /// <returns>值</returns>
        public static object GetValue(string key)
        {
            object value;
            cache.TryGetValue(key, out value);
            return value;
        }

        /// <summary>
        /// 加入或替换缓存
        /// </summary>
        /// <param name="key">键</param>
        /// <param name="value">值</param>
        public static void AddValue(string key, object value)
        {
            cache[key] = value;
        }

        /// <summary>
        /// 清空缓存
        /// </summary>
        public static void Clear()
        {
            cache.Clear();
        }
    }
}
