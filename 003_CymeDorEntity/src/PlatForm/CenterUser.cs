using CymeDor.Entity;
using System;

namespace CymeDor.Entity.PlatForm
{
    /// <summary>
    /// 用户登录信息
    /// </summary>
    public class UserLoginInfo
    {
        /// <summary>
        /// 令牌
        /// </summary>
        public string access_token { get; set; }
        /// <summary>
        /// 令牌过期时间（单位：秒）
        /// </summary>
        public int expire { get; set; }
        /// <summary>
        /// 过期时间（精确到s）
        /// </summary>
        public DateTime? ExpireTime { get; set; }

        /// <summary>
        /// 登录用户名
        /// </summary>
        public string UserCode { get; set; }
        /// <summary>
        /// 登录用户名
        /// </summary>
        public string UserName { get; set; }
        /// <summary>
        /// 登录密码
        /// </summary>
        public string UserPsd { get; set; }
        /// <summary>
        /// 当前语言
        /// </summary>
        public ELanguage CurrentLanguage { get; set; }
        /// <summary>
        /// 当前钻头尺寸 单位
        /// </summary>
        public EBitSizeType BitSizeType { get; set; }
    }
    /// <summary>
    /// 用户登录请求
    /// </summary>
    public class UserLoginReq
    {
        /// <summary>
        /// 密码
        /// </summary>
        public string password { get; set; }
        /// <summary>
        /// 用户名
        /// </summary>
        public string username { get; set; }
    }
    /// <summary>
    /// 用户登出请求
    /// </summary>
    public class UserLoginOutReq
    {
    }
    /// <summary>
    /// 用户登出响应
    /// </summary>
    public class UserLoginOutResp
    {
    }
}
