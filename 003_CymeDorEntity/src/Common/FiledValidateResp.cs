namespace CymeDor.Entity.Common
{
    /// <summary>
    /// 字段值验证响应
    /// </summary>
    public class FiledValidateResp
    {
        /// <summary>
        /// 是否验证通过
        /// </summary>
        public bool IsSuccess { get; set; }
        /// <summary>
        /// 消息Key
        /// </summary>
        public string MessageKey { get; set; }
        /// <summary>
        /// 消息内的拓展参数
        /// </summary>
        public object[] ExtendMessages { get; set; }

    }
}
