namespace CymeDor.Entity.QFEntity
{
    /// <summary>
    /// 客户端登录配置查询条件
    /// </summary>
    public class QF_ClientLoginConfig : BaseQfEntity
    {
        /// <summary>
        /// Gets or sets 用户编码
        /// </summary>
        public string UserCode { get; set; }

        /// <summary>
        /// Gets or sets 用户登录状态
        /// </summary>
        public EUserStatus? UserStatus { get; set; }
    }
}
