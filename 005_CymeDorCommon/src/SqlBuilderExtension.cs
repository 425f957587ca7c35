/*
 * Appends SQL condition fragments and a row limit to a StringBuilder, returning the same builder
 * so calls chain. A fragment is added only when its value is present. Plain values stay as named
 * parameters for the caller to bind, while lists are spliced into the text as literals. Each piece
 * is prefixed with a space.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace CymeDor.Common
{
    /// <summary>
    /// 动态拼接查询条件的StringBuilder扩展
    /// </summary>
    public static class SqlBuilderExtension
    {
        /// <summary>
        /// 条件有值时追加查询片段：null、空白字符串、空列表不追加；
        /// 列表写入片段的{0}（字符串加单引号），其余值由Dapper按@参数绑定
        /// </summary>
        /// <param name="sb">SQL</param>
        /// <param name="sqlFragment">查询片段，如"and Status=@Status"</param>
        /// <param name="value">条件值</param>
        /// <returns>SQL</returns>
        public static StringBuilder QueryContion(this StringBuilder sb, string sqlFragment, object value)
        {
            if (value == null) return sb;
            // A string is an IEnumerable of char, so it is tested first to keep it out of the list
            // branch.
            var text = value as string;
            if (text != null)
            {
                if (string.IsNullOrWhiteSpace(text)) return sb;
            }
            else if (value is IEnumerable)
            {
                // Strings are quoted with inner quotes doubled; other items use ToString.
                // ["a'b","c"] gives 'a''b','c'; [1,2] turns "and Id in ({0})" into "and Id in
                // (1,2)".
                var items = ((IEnumerable)value).Cast<object>()
                    .Select(r => r is string ? "'" + ((string)r).Replace("'", "''") + "'" : r.ToString())
                    .ToList();
                // An empty list adds no condition, which also avoids an empty "in ()".
                if (!items.Any()) return sb;
                sqlFragment = string.Format(sqlFragment, string.Join(",", items));
            }
            return sb.Append(" ").Append(sqlFragment);
        }

        /// <summary>
        /// 限制查询条数
        /// </summary>
        /// <param name="sb">SQL</param>
        /// <param name="pageSize">条数，空或小于1不限制</param>
        /// <returns>SQL</returns>
        public static StringBuilder LimitPageSize(this StringBuilder sb, int? pageSize)
        {
            // Null, zero or negative sizes leave the query unlimited; 20 appends " limit 20".
            if (pageSize.HasValue && pageSize.Value > 0)
            {
                sb.Append(" limit ").Append(pageSize.Value);
            }
            return sb;
        }
    }
}
