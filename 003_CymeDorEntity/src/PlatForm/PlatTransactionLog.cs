using CymeDor.Entity;
using System;

namespace CymeDor.Entity.PlatForm
{
    /// <summary>
    /// 平台交易日志
    /// </summary>
    public class PlatTransactionLog
    {
        /// <summary>
        /// 开始时间
        /// </summary>
        public DateTime BeginTime { get; set; }
        /// <summary>
        /// 返回状态码
        /// </summary>
        public EReturnCode? ReturnCode { get; set; }
        /// <summary>
        /// 请求实体内容
        /// </summary>
        public string RequestBody { get; set; }
        /// <summary>
        /// 请求地址
        /// </summary>
        public string RequestUrl { get; set; }
        /// <summary>
        /// 响应实体内容
        /// </summary>
        public string ResponseBody { get; set; }
        /// <summary>
        /// 异常
        /// </summary>
        public string Exception { get; set; }
        /// <summary>
        /// 结束时间
        /// </summary>
        public DateTime EndTime { get; set; }
    }
}
