/*
 * Converts between strings, objects and dates or numbers without throwing. Every parse uses
 * TryParse and returns null when the text is null, empty or unreadable. Dates are written in one
 * fixed pattern but are read leniently.
 */
using System;
using System.Globalization;

namespace CymeDor.Common
{
    /// <summary>
    /// 类型转换帮助类
    /// </summary>
    public static class ConvertHelper
    {
        /// <summary>
        /// 与中心平台交换的时间格式
        /// </summary>
        private const string TimeFormat = "yyyy-MM-dd HH:mm:ss";

        /// <summary>
        /// 字符串转时间，空或无效返回null
        /// </summary>
        /// <param name="value">时间字符串</param>
        /// <returns>时间</returns>
        public static DateTime? StringToTime(string value)
        {
            DateTime time;
            // Parsing uses the invariant culture but not TimeFormat, so any form the invariant
            // culture can read is accepted; null text fails TryParse and gives null.
            if (DateTime.TryParse(value, CultureInfo.InvariantCulture, DateTimeStyles.None, out time))
            {
                return time;
            }
            return null;
        }

        /// <summary>
        /// 对象转时间，空或无效返回null
        /// </summary>
        /// <param name="value">时间对象</param>
        /// <returns>时间</returns>
        public static DateTime? ObjectToTime(object value)
        {
            // A boxed DateTime is returned as is; any other object is parsed from its ToString
            // text, and null gives null.
            if (value is DateTime) return (DateTime)value;
            return StringToTime(value?.ToString());
        }

        /// <summary>
        /// 时间转字符串，null返回null
        /// </summary>
        /// <param name="value">时间</param>
        /// <returns>时间字符串</returns>
        public static string DateTimeToStr(DateTime? value)
        {
            // The invariant culture keeps the separators fixed whatever the machine's culture is.
            return value?.ToString(TimeFormat, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// 字符串转整数，空或无效返回null
        /// </summary>
        /// <param name="value">字符串</param>
        /// <returns>整数</returns>
        public static int? ToInt(string value)
        {
            int result;
            // Uses the integer style, which allows surrounding whitespace: " 12 " gives 12, while
            // "12.5" and null give null.
            if (int.TryParse(value, out result)) return result;
            return null;
        }

        /// <summary>
        /// 字符串转数值，空或无效返回null
        /// </summary>
        /// <param name="value">字符串</param>
        /// <returns>数值</returns>
        public static decimal? ToDecimal(string value)
        {
            decimal result;
            // NumberStyles.Number in the invariant culture accepts a decimal point and thousands
            // separators. For example, "1,234.5" gives 1234.5, and "1,5" reads as 15.
            if (decimal.TryParse(value, NumberStyles.Number, CultureInfo.InvariantCulture, out result)) return result;
            return null;
        }
    }
}
