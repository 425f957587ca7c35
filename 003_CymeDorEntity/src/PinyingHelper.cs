/*
 * Builds an uppercase letter code for a string, one letter per character, and caches each result
 * by input string in a static dictionary that all callers share. GetSpellCode walks the string one
 * character at a time and calls GetCharSpellCode on each. GetCharSpellCode encodes the character
 * with Encoding.Default and uppercases it when it takes one byte. When it takes more bytes, it
 * maps the first two to a letter by numeric range, and values outside every range give "?".
 */
namespace CymeDor.Entity
{
    using System;
    using System.Collections.Concurrent;
    using System.Text;

    /// <summary>
    /// 产生中文字符串的拼音简码类
    /// </summary>
    public class PinyingHelper
    {
        /// <summary>
        /// Keyed by the whole input string, with the finished code as the value, so a repeated
        /// input skips the per-character work; entries are only ever added, never removed.
        /// </summary>
        private static readonly ConcurrentDictionary<string, object> _conPinyinDic = new ConcurrentDictionary<string, object>();

        /// <summary>
        /// 产生及获取拼音简码
        /// </summary>
        /// <param name="CnStr">中文字符</param>
        /// <returns></returns>
        public static string GetSpellCode(string CnStr)
        {
            // Null, empty or whitespace-only input returns an empty string and is not stored in
            // the cache.
            if (string.IsNullOrWhiteSpace(CnStr))
            {
                return string.Empty;
            }

            if (_conPinyinDic.ContainsKey(CnStr))
            {
                // A key whose stored value is null gives an empty string rather than a recomputed
                // code.
                object spell = null;
                _conPinyinDic.TryGetValue(CnStr, out spell);
                if (spell != null)
                {
                    return spell.ToString();
                }
                else
                {
                    return string.Empty;
                }
            }

            // Each character's code is appended in order; for example "ab" gives "A" then "B", so
            // the result is "AB", because single-byte characters are just uppercased.
            string strTemp = "";
            int iLen = CnStr.Length;
            for (int i = 0; i <= iLen - 1; i++)
            {
                strTemp += GetCharSpellCode(CnStr.Substring(i, 1));
            }

            // If another thread stored the same key first, TryAdd keeps that entry and this call
            // still returns the code it built itself.
            _conPinyinDic.TryAdd(CnStr, strTemp);

            return strTemp;
        }

        /// <summary>
        /// 判断是否是汉字
        /// </summary>
        /// <param name="ch"></param>
        /// <returns></returns>
        private static bool IsHanZi(string ch)
        {
            // 一个汉字的 GB2312 编码为 B0A1-D7F9
            if (System.Text.Encoding.Default.GetBytes(ch).Length == 2)
            {
                // True whenever Encoding.Default yields exactly two bytes for the string, whatever
                // those bytes are.
                return true;
            }

            return false;
        }

        /// <summary>
        /// 获取单个字符的拼音简码
        /// </summary>
        /// <param name="CnChar"></param>
        /// <returns></returns>
        private static string GetCharSpellCode(string CnChar)
        {
            long iCnChar;

            // The byte count, and so which branch runs, depends on the encoding that
            // Encoding.Default uses on the running platform.
            byte[] ZW = System.Text.Encoding.Default.GetBytes(CnChar);

            //如果是字母，则直接返回
            if (ZW.Length == 1)
            {
                return CnChar.ToUpper();
            }

            // get the array of byte from the single char
            int i1 = ZW[0];
            // Only the first two bytes are read, so any bytes after the second play no part in the
            // result.
            int i2 = ZW[1];

            // The two bytes form one number with the first byte high; for example, bytes 200 and
            // 10 give 200*256+10 = 51210, which falls in 50906–51386 and returns "Q".
            iCnChar = i1 * 256 + i2;

            // iCnChar match the constant
            if ((iCnChar >= 45217) && (iCnChar <= 45252))
            {
                return "A";
            }
            else if ((iCnChar >= 45253) && (iCnChar <= 45760))
            {
                return "B";
            }
            else if ((iCnChar >= 45761) && (iCnChar <= 46317))
            {
                return "C";
            }
            else if ((iCnChar >= 46318) && (iCnChar <= 46825))
            {
                return "D";
            }
            else if ((iCnChar >= 46826) && (iCnChar <= 47009))
            {
                return "E";
            }
            else if ((iCnChar >= 47010) && (iCnChar <= 47296))
            {
                return "F";
            }
            else if ((iCnChar >= 47297) && (iCnChar <= 47613))
            {
                return "G";
            }
            else if ((iCnChar >= 47614) && (iCnChar <= 48118))
            {
                return "H";
            }
            else if ((iCnChar >= 48119) && (iCnChar <= 49061))
            {
                return "J";
            }
            else if ((iCnChar >= 49062) && (iCnChar <= 49323))
            {
                return "K";
            }
            else if ((iCnChar >= 49324) && (iCnChar <= 49895))
            {
                return "L";
            }
            else if ((iCnChar >= 49896) && (iCnChar <= 50370))
            {
                return "M";
            }
            else if ((iCnChar >= 50371) && (iCnChar <= 50613))
            {
                return "N";
            }
            else if ((iCnChar >= 50614) && (iCnChar <= 50621))
            {
                return "O";
            }
            else if ((iCnChar >= 50622) && (iCnChar <= 50905))
            {
                return "P";
            }
            else if ((iCnChar >= 50906) && (iCnChar <= 51386))
            {
                return "Q";
            }
            else if ((iCnChar >= 51387) && (iCnChar <= 51445))
            {
                return "R";
            }
            else if ((iCnChar >= 51446) && (iCnChar <= 52217))
            {
                return "S";
            }
            else if ((iCnChar >= 52218) && (iCnChar <= 52697))
            {
                return "T";
            }
            else if ((iCnChar >= 52698) && (iCnChar <= 52979))
            {
                return "W";
            }
            else if ((iCnChar >= 52980) && (iCnChar <= 53688))
            {
                return "X";
            }
            else if ((iCnChar >= 53689) && (iCnChar <= 54480))
            {
                return "Y";
            }
            else if ((iCnChar >= 54481) && (iCnChar <= 55289))
            {
                return "Z";
            }
            else
            {
                // Values outside every range give "?". No range gives I, U or V.
                return ("?");
            }
        }
    }
}
