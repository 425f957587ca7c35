namespace CymeDor.Entity
{
    /// <summary>
    /// 单位信息
    /// </summary>
    public struct UnitTypeInfo
    {
        /// <summary>
        /// Gets or sets 单位
        /// </summary>
        public ECenterDictType UnitType { get; set; }

        /// <summary>
        /// Gets or sets 基础数据
        /// </summary>
        public CenterDict Data { get; set; }
    }
}
