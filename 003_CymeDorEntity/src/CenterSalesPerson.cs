namespace CymeDor.Entity
{
    /// <summary>
    ///  中心服务器镜像机业务员表
    /// </summary>
    public class CenterSalesPerson : BaseEntity
    {
        /// <summary>
        /// Field for ChineseName: 地区中文名称
        /// </summary>
        private string chineseName;

        /// <summary>
        /// Field for EnglishName: 地区英文名称
        /// </summary>
        private string englishName;

        /// <summary>
        /// Field for InDate: 插入时间
        /// </summary>
        private System.Nullable<System.DateTime> inDate;

        /// <summary>
        /// Field for PersonCode: 业务员工号
        /// </summary>
        private string personCode;

        /// <summary>
        /// Field for Sex: 性别
        /// </summary>
        private EGender? sex;

        /// <summary>
        /// Field for SysNo: 自增id
        /// </summary>
        private int sysNo;

        /// <summary>
        /// Field for Enable: 启用/禁用
        /// </summary>
        private bool enable;

        /// <summary>
        /// Gets or sets a value indicating whether Enable: 启用/禁用
        /// </summary>
        public bool Enable
        {
            get
            {
                return this.enable;
            }

            set
            {
                if (this.enable != value)
                {
                    this.enable = value;
                    // Same-value assignments are ignored here and on every setter of this class.
                    this.OnPropertyChanged("Enable");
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
                    // ShowName is set before ChineseName is announced, so ChineseName listeners
                    // can already read the new ShowName.
                    this.ShowName = this.chineseName;
                    this.OnPropertyChanged("ChineseName");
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
                    // Applies only in English mode and only to a non-blank name. Otherwise
                    // ShowName keeps its earlier value. The language is read at assignment time,
                    // and the text "null" is not filtered here.
                    if (GlobalUser.CurrentUser.CurrentLanguage == ELanguage.English && !string.IsNullOrWhiteSpace(value))
                    {
                        this.ShowName = this.englishName;
                    }
                   
                    this.OnPropertyChanged("EnglishName");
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
        /// Gets or sets 业务员工号
        /// </summary>
        public string PersonCode
        {
            get
            {
                return this.personCode;
            }

            set
            {
                if (this.personCode != value)
                {
                    this.personCode = value;
                    this.OnPropertyChanged("PersonCode");
                }
            }
        }

        /// <summary>
        /// Gets or sets 性别
        /// </summary>
        public EGender? Sex
        {
            get
            {
                return this.sex;
            }

            set
            {
                // Nullable comparison: moving between null and a value counts as a change and
                // notifies.
                if (this.sex != value)
                {
                    this.sex = value;
                    this.OnPropertyChanged("Sex");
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
                    // SysNo raises no change notification, unlike the other properties here.
                    this.sysNo = value;
                }
            }
        }
    }
}
