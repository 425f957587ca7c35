namespace CymeDor.Entity.PlatForm
{
    /// <summary>
    /// 中心平台基础响应对象
    /// </summary>
    public class BaseResponse<T>
    {
        /// <summary>
        /// 返回状态码        
        /// </summary>
        public EReturnCode? Code { get; set; }

        /// <summary>
        /// 数量
        /// </summary>
        public int? Count { get; set; }

        /// <summary>
        /// 响应体
        /// </summary>
        public T Body { get; set; }

        /// <summary>
        /// 业务数据
        /// </summary>
        public T Data { get; set; }
        /// <summary>
        /// 返回信息
        /// </summary>
        public string Msg { get; set; }
        /// <summary>
        /// 是否成功状态
        /// </summary>
        public bool Status { get; set; }
    }
}
