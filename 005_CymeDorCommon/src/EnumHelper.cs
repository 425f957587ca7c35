/*
 * Turns an enum type's values into display lists. Each entry pairs the numeric value with the
 * member's DescriptionAttribute text, or with the member name when there is none. EnumToList gives
 * key/name pairs. EnumDescToList gives string-coded dictionary entries headed by an "all" entry.
 * Both get their names from GetDescription.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using CymeDor.Entity;
using CymeDor.Entity.Db;

namespace CymeDor.Common
{
    /// <summary>
    /// 枚举帮助类
    /// </summary>
    public static class EnumHelper
    {
        /// <summary>
        /// 枚举转键值列表：Key为枚举值，Name为描述（无描述时为名称）
        /// </summary>
        /// <typeparam name="T">枚举类型</typeparam>
        /// <returns>列表</returns>
        public static List<EnumEntity> EnumToList<T>() where T : struct
        {
            // Enum.GetValues yields boxed values, which Cast<object> passes on. A member Done = 2
            // marked [Description("完成")] becomes Key 2, Name 完成.
            return Enum.GetValues(typeof(T)).Cast<object>().Select(r => new EnumEntity
            {
                Key = Convert.ToInt32(r),
                Name = GetDescription(r)
            }).ToList();
        }

        /// <summary>
        /// 枚举转筛选用字典列表：首项为“全部”（DictCode为空，不筛选），
        /// 其后DictCode为枚举值，中文名称为描述，英文名称为枚举名称
        /// </summary>
        /// <typeparam name="T">枚举类型</typeparam>
        /// <returns>列表</returns>
        public static List<ClientDict> EnumDescToList<T>() where T : struct
        {
            var list = Enum.GetValues(typeof(T)).Cast<object>().Select(r => new ClientDict
            {
                DictCode = Convert.ToInt32(r).ToString(),
                ChineseName = GetDescription(r),
                EnglishName = r.ToString()
            }).ToList();
            // Index 0 is the "all" choice. Its empty DictCode is a no-filter value that
            // QueryContion skips.
            list.Insert(0, new ClientDict { DictCode = string.Empty, ChineseName = "全部", EnglishName = "ALL" });
            return list;
        }

        /// <summary>
        /// 取枚举值的描述，无描述时返回名称
        /// </summary>
        /// <param name="value">枚举值</param>
        /// <returns>描述</returns>
        private static string GetDescription(object value)
        {
            // The field is found by the member's name. If none matches, field is null and the name
            // is returned.
            var field = value.GetType().GetField(value.ToString());
            var attribute = field?.GetCustomAttribute<DescriptionAttribute>();
            return attribute?.Description ?? value.ToString();
        }
    }
}
