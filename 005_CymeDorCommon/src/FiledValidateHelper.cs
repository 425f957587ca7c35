namespace CymeDor.Common
{
    /// <summary>
    /// 字段校验帮助类
    /// </summary>
    public static class FiledValidateHelper
    {
        /// <summary>
        /// 是否为有效经度（-180 到 180）
        /// </summary>
        /// <param name="value">经度字符串</param>
        /// <returns>有效返回true</returns>
        public static bool IsLongitude(string value)
        {
            decimal? number = ConvertHelper.ToDecimal(value);
            return number >= -180 && number <= 180;
        }

        /// <summary>
        /// 是否为有效纬度（-90 到 90）
        /// </summary>
        /// <param name="value">纬度字符串</param>
        /// <returns>有效返回true</returns>
        public static bool IsLatitude(string value)
        {
            decimal? number = ConvertHelper.ToDecimal(value);
            return number >= -90 && number <= 90;
        }
    }
}
