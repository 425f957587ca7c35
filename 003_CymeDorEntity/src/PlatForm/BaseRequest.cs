/*
 * Generic envelope carrying a request's business payload in Data.
 */
namespace CymeDor.Entity.PlatForm
{
    public class BaseRequest<T>
    {
        /// <summary>
        /// 请求参数业务数据
        /// </summary>
        public T Data { get; set; }
    }
}
