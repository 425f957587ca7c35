namespace CymeDor.Entity
{
    using CymeDor.Entity.PlatForm;

    /// <summary>
    /// 全局登陆用户对象
    /// </summary>
    public static class GlobalUser
    {
        /// <summary>
        /// Field for CurrentUser:登录用户
        /// </summary>
        private static UserLoginInfo _currentUser = new UserLoginInfo();
        
        /// <summary>
        /// Gets or sets 当前登录用户
        /// </summary>
        public static UserLoginInfo CurrentUser
        {
            // Starts as an empty UserLoginInfo rather than null, so reads of its members before
            // login do not fail.
            get
            {
                return _currentUser;
            }

            set
            {
                // No null check. After null is assigned, later reads of CurrentUser members throw.
                _currentUser = value;
            }
        }

        /// <summary>
        /// Gets or sets 浏览器端 数据服务地址
        /// </summary>
        public static string ServiceUrl { get; set; }

        /// <summary>
        /// Gets or sets 浏览器端 数据服务地址Config
        /// </summary>
        public static ServiceConfig ServiceConfig { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether IsRestSystem:是否是领眼系统的服务
        /// </summary>
        public static bool IsRestSystem { get; set; }

        /// <summary>
        /// 系统版本号
        /// </summary>
        public static string Version { get; set; }

    }
}
