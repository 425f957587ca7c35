namespace CymeDor.Entity
{
    /// <summary>
    /// 中心服务器镜像机数据字典表
    /// </summary>
    public class CenterDict : BaseEntity
    {
        /// <summary>
        /// Field for ChineseName: 地区中文名称
        /// </summary>
        private string chineseName;

        /// <summary>
        /// Field for DictCode: 字典编码
        /// </summary>
        private string dictCode;

        /// <summary>
        /// Field for DictType: 数据字典类型
        /// </summary>
        private ECenterDictType dictType;

        /// <summary>
        /// Field for DictValue: 字典值
        /// </summary>
        private string dictValue;

        /// <summary>
        /// Field for EnglishName: 地区英文名称
        /// </summary>
        private string englishName;

        /// <summary>
        /// Field for InDate: 插入时间
        /// </summary>
        private System.Nullable<System.DateTime> inDate;

        /// <summary>
        /// Field for SysNo: 自增id
        /// </summary>
        private int sysNo;

        /// <summary>
        /// Field for isRequire: 是否为必填
        /// </summary>
        private bool isRequire;

        /// <summary>
        /// Holds the last wrapped ShowName returned by UnitShowName. It stays null until
        /// UnitShowName is read while ShowName is non-empty.
        /// </summary>
        private string unitShowName;

        /// <summary>
        /// Gets or sets 地区中文名称
        /// </summary>
        public string ChineseName
        {
            get
            {
                return this.chineseName;
            }

            set
            {
                if (this.chineseName != value)
                {
                    this.chineseName = value;
                    this.OnPropertyChanged("ChineseName");
                    // The Chinese name becomes ShowName on every change. In English mode, a later
                    // EnglishName change replaces it.
                    this.ShowName = value;
                }
            }
        }
        /// <summary>
        /// Plain auto-property: changes raise no PropertyChanged.
        /// </summary>
        public string SimpleName { get; set; }

        /// <summary>
        /// 序号
        /// </summary>
        public string Id { get; set; }

        /// <summary>
        /// Gets or sets 字典编码
        /// </summary>
        public string DictCode
        {
            get
            {
                return this.dictCode;
            }

            set
            {
                if (this.dictCode != value)
                {
                    this.dictCode = value;
                    this.OnPropertyChanged("DictCode");
                }
            }
        }

        /// <summary>
        /// Gets 是否是默认字典值，用于欧洲网页的特殊字典项
        /// </summary>
        public bool IsDefaultValue
        {
            get
            {
                bool isTrue = false;
                if (!string.IsNullOrEmpty(this.DictValue))
                {
                    // bool.TryParse accepts "true" or "false" in any case, with surrounding white
                    // space. Any other text, such as "1" or "yes", gives false. The value is
                    // computed on each read, so no notification is raised for it.
                    bool.TryParse(dictValue, out isTrue);
                }
                return isTrue;
            }
        }

        /// <summary>
        /// Gets or sets 数据字典类型
        /// </summary>
        public ECenterDictType DictType
        {
            get
            {
                return this.dictType;
            }

            set
            {
                if (this.dictType != value)
                {
                    this.dictType = value;
                    this.OnPropertyChanged("DictType");
                }
            }
        }

        /// <summary>
        /// Gets or sets 字典值
        /// </summary>
        public string DictValue
        {
            get
            {
                return this.dictValue;
            }

            set
            {
                if (this.dictValue != value)
                {
                    this.dictValue = value;
                    this.OnPropertyChanged("DictValue");
                }
            }
        }

        /// <summary>
        /// Gets or sets 地区英文名称
        /// </summary>
        public string EnglishName
        {
            get
            {
                return this.englishName;
            }

            set
            {
                if (this.englishName != value)
                {
                    this.englishName = value;
                    this.OnPropertyChanged("EnglishName");
                    // The literal text "null" is rejected along with blank names. This runs only
                    // when the English name actually changes, and the language is read at that
                    // moment.
                    if (GlobalUser.CurrentUser.CurrentLanguage == ELanguage.English && !string.IsNullOrWhiteSpace(value) && value != "null")
                    {
                        this.ShowName = value;
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets 插入时间
        /// </summary>
        public System.Nullable<System.DateTime> InDate
        {
            get
            {
                return this.inDate;
            }

            set
            {
                if (this.inDate != value)
                {
                    this.inDate = value;
                    this.OnPropertyChanged("InDate");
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
                if (this.sysNo != value)
                {
                    this.sysNo = value;
                }
            }
        }

        /// <summary>
        /// Gets 返回数据单位
        /// </summary>
        public string UnitShowName
        {
            get
            {
                if (!string.IsNullOrEmpty(this.ShowName))
                {
                    // Example: ShowName "m" gives "(m)". The field keeps the last wrapped value,
                    // so if ShowName later becomes empty the old text is still returned.
                    unitShowName = "(" + this.ShowName + ")";
                }
                
                return unitShowName;
            }
            
           
        }
    }
}
