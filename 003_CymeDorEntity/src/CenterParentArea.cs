namespace CymeDor.Entity
{
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>
    /// 地区父子级对应关系
    /// </summary>
    public class CenterParentArea
    {
        /// <summary>
        /// Initializes a new instance of the CenterParentArea class
        /// </summary>
        /// <param name="areaList">全部数据</param>
        public CenterParentArea(List<CenterArea> areaList)
        {
            // 国家
            this.CountryLevel = areaList.FirstOrDefault(r => r.AreaLevel == EAreaLevel.Country);
            
            // 大区
            this.BigAreaLevel = areaList.FirstOrDefault(r => r.AreaLevel == EAreaLevel.BigArea);
            
            // 油气田
            this.OilLevel = areaList.FirstOrDefault(r => r.AreaLevel == EAreaLevel.Oil);
            
            // 作业区
            this.OilAreaLevel = areaList.FirstOrDefault(r => r.AreaLevel == EAreaLevel.OilArea);
            
            // 队号
            this.WorkerAreaLevel = areaList.FirstOrDefault(r => r.AreaLevel == EAreaLevel.WorkerArea);
        }

        /// <summary>
        /// Gets or sets 国家
        /// </summary>
        public CenterArea CountryLevel { get; set; }

        /// <summary>
        /// Gets or sets 大区
        /// </summary>
        public CenterArea BigAreaLevel { get; set; }

        /// <summary>
        /// Gets or sets 油气田
        /// </summary>
        public CenterArea OilLevel { get; set; }

        /// <summary>
        /// Gets or sets 作业区
        /// </summary>
        public CenterArea OilAreaLevel { get; set; }

        /// <summary>
        /// Gets or sets 队号
        /// </summary>
        public CenterArea WorkerAreaLevel { get; set; }
    }

    /// <summary>
    /// 中心库 数据规则
    /// </summary>
    public class CenterFiledRule : BaseEntity
    {
        /// <summary>
        /// Field for RegRule:正则
        /// </summary>
        private string regRule;
        
        /// <summary>
        /// Field for DataLength: 数据长度
        /// </summary>
        private string dataLength;
        
        /// <summary>
        /// Field for DataType:数据类型
        /// </summary>
        private int dataType;
        
        /// <summary>
        /// Field for FieldName: 字段名称
        /// </summary>
        private string fieldName;

        /// <summary>
        /// Field for InDate: 创建时间
        /// </summary>
        private System.Nullable<System.DateTime> inDate;
        
        /// <summary>
        /// Field for Required: 是否必填
        /// </summary>
        private bool required;

        /// <summary>
        /// Field for SysNo:自增id
        /// </summary>
        private int sysNo;

        /// <summary>
        /// Field for TableName: 对应表名称
        /// </summary>
        private string tableName;

        /// <summary>
        /// Gets or sets 数据长度
        /// </summary>
        public string DataLength
        {
            get
            {
                return this.dataLength;
            }

            set
            {
                // Same-value assignments return early, so only real changes raise PropertyChanged.
                // DataLength is kept as text and is not parsed here.
                if (this.dataLength != value)
                {
                    this.dataLength = value;
                    // This string must match the property name exactly. If the property is renamed
                    // and the string is not, bindings stop refreshing.
                    this.OnPropertyChanged("DataLength");
                }
            }
        }

        /// <summary>
        /// Gets or sets 数据类型
        /// </summary>
        public int DataType
        {
            get
            {
                return this.dataType;
            }

            set
            {
                // Any int is stored; no range is checked here.
                if (this.dataType != value)
                {
                    this.dataType = value;
                    this.OnPropertyChanged("DataType");
                }
            }
        }

        /// <summary>
        /// Gets or sets 字段名称
        /// </summary>
        public string FieldName
        {
            get
            {
                return this.fieldName;
            }

            set
            {
                // String != is ordinal and case-sensitive, so changing "Name" to "name" counts as
                // a change and notifies.
                if (this.fieldName != value)
                {
                    this.fieldName = value;
                    this.OnPropertyChanged("FieldName");
                }
            }
        }

        /// <summary>
        /// Gets or sets 创建时间
        /// </summary>
        public System.Nullable<System.DateTime> InDate
        {
            get
            {
                return this.inDate;
            }

            set
            {
                // Nullable comparison: null to a date, a date to null and one date to another all
                // notify; null to null does not. DateTime equality compares ticks only, so a
                // change of Kind alone is ignored.
                if (this.inDate != value)
                {
                    this.inDate = value;
                    this.OnPropertyChanged("InDate");
                }
            }
        }

        /// <summary>
        /// Gets or sets 正则
        /// </summary>
        public string RegRule
        {
            get
            {
                return this.regRule;
            }

            set
            {
                // The pattern is stored as given; nothing here checks that it compiles.
                if (this.regRule != value)
                {
                    this.regRule = value;
                    this.OnPropertyChanged("RegRule");
                }
            }
        }

        /// <summary>
        /// Gets or sets 是否必填
        /// </summary>
        public bool Required
        {
            get
            {
                return this.required;
            }

            set
            {
                if (this.required != value)
                {
                    this.required = value;
                    this.OnPropertyChanged("Required");
                }
            }
        }

        /// <summary>
        /// Gets or sets 自增id
        /// </summary>
        public int SysNo
        {
            get
            {
                return this.sysNo;
            }

            set
            {
                // Unlike the other properties, SysNo raises no PropertyChanged, so bound views are
                // not told when it changes.
                if (this.sysNo != value)
                {
                    this.sysNo = value;
                }
            }
        }

        /// <summary>
        /// Gets or sets 对应表名称
        /// </summary>
        public string TableName
        {
            get
            {
                return this.tableName;
            }

            set
            {
                if (this.tableName != value)
                {
                    this.tableName = value;
                    this.OnPropertyChanged("TableName");
                }
            }
        }
    }
}
