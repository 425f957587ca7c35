namespace CymeDor.Entity
{
    using System;

    /// <summary>
    /// 中心库SingleWellSizeDict 基础资料
    /// </summary>
    public class CenterSingleWellSizeDict : BaseEntity,ICloneable
    {
        /// <summary>
        /// 自增id
        /// </summary>
        public int SysNo { get; set; }

        /// <summary>
        /// 基础数据map的key
        /// </summary>
        public string CenterId { get; set; }

        /// <summary>
        /// 英制尺寸inch缩写
        /// </summary>
        public string MetricSize { get; set; }

        /// <summary>
        /// 公制尺寸mm
        /// </summary>
        public string InchSize { get; set; }

        /// <summary>
        /// 数据字典code
        /// </summary>
        public string DictCode { get; set; }

        /// <summary>
        /// 克隆
        /// </summary>
        /// <returns></returns>
        public object Clone()
        {
            // Shallow copy. The properties declared here are an int and strings, so assigning them
            // on the clone leaves the original unchanged. Reference-typed fields are shared by
            // both copies.
            return this.MemberwiseClone();
        }
    }
}
