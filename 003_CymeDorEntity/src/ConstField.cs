namespace CymeDor.Entity
{
    /// <summary>
    /// 常用字段
    /// </summary>
    public class ConstField
    {
        /// <summary>
        /// Initializes a new instance of the ConstField class
        /// </summary>
        public ConstField()
        {
        }

        /// <summary>
        /// 正确的结果码
        /// </summary>
        public static int SuccessCode = 0;

        /// <summary>
        /// 用户的数据字典缓存key
        /// </summary>
        public static string userCacheKey = "loginId";

        /// <summary>
        /// 数据字典缓存前缀
        /// </summary>
        public static string centerDictKey = "centerDict_";
    }
}
