using System;

namespace CymeDor.Common
{
    /// <summary>
    /// 通用工具类
    /// </summary>
    public static class Utility
    {
        /// <summary>
        /// 创建实例
        /// </summary>
        /// <typeparam name="T">类型</typeparam>
        /// <returns>实例</returns>
        public static T CreateInstance<T>() where T : new()
        {
            return new T();
        }

        /// <summary>
        /// 生成Guid字符串
        /// </summary>
        /// <returns>Guid</returns>
        public static string GenerateGuid()
        {
            return Guid.NewGuid().ToString();
        }
    }
}
