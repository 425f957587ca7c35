namespace CymeDor.Entity
{
    using System;

    /// <summary>
    /// 单元格数据
    /// </summary>
    public struct CellData
    {
        /// <summary>
        /// Gets or sets 值
        /// </summary>
        public string CellValue { get; set; }

        /// <summary>
        /// Gets or sets 扩展用的
        /// </summary>
        public object LOC { get; set; }

        /// <summary>
        /// Gets or sets 时间
        /// </summary>
        public DateTime? Date { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether 是否选中
        /// </summary>
        public bool? IsSelected { get; set; }

        /// <summary>
        /// Gets or sets 赋值钻头类型
        /// </summary>
        public CenterSingleWellSizeDict RowSizeType { get; set; }
    }
}
