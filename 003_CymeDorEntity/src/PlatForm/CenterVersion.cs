using CymeDor.Entity;

namespace CymeDor.Entity.PlatForm
{
    /// <summary>
    /// 版本状态监测请求
    /// </summary>
    public class CenterVersionSyncReq
    {
    }

    /// <summary>
    /// 版本状态监测响应
    /// </summary>
    public class CenterVersionSyncResp
    {
        /// <summary>
        /// 版本号
        /// </summary>
        public string version { get; set; }
        /// <summary>
        /// 下载地址
        /// </summary>
        public string url { get; set; }

    }
}
