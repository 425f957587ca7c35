namespace CymeDor.Entity
{
    /// <summary>
    /// 中心服务器镜像机地区表
    /// </summary>
    public class CenterArea : BaseEntity
    {
        /// <summary>
        /// Field for AreaCode:地区库仓码
        /// </summary>
        private string areaCode;
        
        /// <summary>
        /// Field for AreaLevel:地区其他
        /// </summary>
        private EAreaLevel areaLevel;
        
        /// <summary>
        /// Field for ChineseName:地区中文名称
        /// </summary>
        private string chineseName;
        
        /// <summary>
        /// Field for EnglishName:地区英文名称
        /// </summary>
        private string englishName;
        
        /// <summary>
        /// Field for InDate:插入时间
        /// </summary>
        private System.Nullable<System.DateTime> inDate;
        
        /// <summary>
        /// Field for ParentId:父库仓码
        /// </summary>
        private string parentId;
        
        /// <summary>
        /// Field for SimpleName:地区简称
        /// </summary>
        private string simpleName;
        
        /// <summary>
        /// Field for SysNo:自增id
        /// </summary>
        private int sysNo;

        /// <summary>
        /// Gets or sets 地区库仓码
        /// </summary>
        public string AreaCode
        {
            get
            {
                return this.areaCode;
            }

            set
            {
                // Same-value assignments return early without notification. This holds for every
                // setter here except the ShowName step in EnglishName.
                if (this.areaCode != value)
                {
                    this.areaCode = value;
                    this.OnPropertyChanged("AreaCode");
                }
            }
        }

        /// <summary>
        /// Gets or sets 地区其他
        /// </summary>
        public EAreaLevel AreaLevel
        {
            get
            {
                return this.areaLevel;
            }

            set
            {
                if (this.areaLevel != value)
                {
                    this.areaLevel = value;
                    this.OnPropertyChanged("AreaLevel");
                }
            }
        }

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
                    // ShowName takes the Chinese name whenever it changes, in any language. In
                    // English mode, changing ChineseName after EnglishName leaves the Chinese name
                    // shown.
                    this.ShowName = value;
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
                }

                // 中文环境不需要赋值
                if (GlobalUser.CurrentUser.CurrentLanguage == ELanguage.English && !string.IsNullOrWhiteSpace(value))
                {
                    // Runs even when EnglishName is unchanged, so in English mode reassigning the
                    // same English name restores it as ShowName. Blank names are skipped. The
                    // language is read at assignment time, and a later switch does not update
                    // ShowName.
                    this.ShowName = value;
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
        /// Gets or sets 父库仓码
        /// </summary>
        public string ParentId
        {
            get
            {
                return this.parentId;
            }

            set
            {
                if (this.parentId != value)
                {
                    this.parentId = value;
                    this.OnPropertyChanged("ParentId");
                }
            }
        }

        /// <summary>
        /// Gets or sets 地区简称
        /// </summary>
        public string SimpleName
        {
            get
            {
                return this.simpleName;
            }

            set
            {
                if (this.simpleName != value)
                {
                    this.simpleName = value;
                    this.OnPropertyChanged("SimpleName");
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
                    // SysNo raises no change notification.
                    this.sysNo = value;
                }
            }
        }
    }
}
