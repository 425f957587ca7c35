namespace CymeDor.Entity
{
    /// <summary>
    /// 和中心平台同步数据的实体
    /// </summary>
    public class CenterDict
    {
        /// <summary>
        /// 序号
        /// </summary>
        public string Id { get; set; }
        /// <summary>
        /// 英文名称
        /// </summary>
        public string EnglishName { get; set; }
        /// <summary>
        /// 中文名称
        /// </summary>
        public string ChineseName { get; set; }
    }
  
}
