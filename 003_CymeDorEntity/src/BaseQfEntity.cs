namespace CymeDor.Entity
{
    /// <summary>
    /// 动态查询的基础实体
    /// </summary>
    public class BaseQfEntity
    {
        /// <summary>
        /// Gets 当前用户编码
        /// </summary>
        public string InUserCode
        {
            get
            {
                // Read from GlobalUser on every access rather than captured at construction, so it
                // follows whichever user is current when it is read.
                return GlobalUser.CurrentUser.UserCode;
            }
        }

        /// <summary>
        /// Gets or sets 状态
        /// </summary>
        public EStatus? Status { get; set; }

        /// <summary>
        /// Gets or sets 自增id
        /// </summary>
        public int? SysNo { get; set; }

        /// <summary>
        /// Gets or sets 数据id
        /// </summary>
        public string DataId { get; set; }

        /// <summary>
        /// Gets or sets 查询条数控制
        /// </summary>
        public int? PageSize { get; set; }
    }    
}
