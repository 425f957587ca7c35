namespace CymeDor.Entity
{
    /// <summary>
    /// 中心服务器镜像机井名表
    /// </summary>
    public class CenterWellName : BaseEntity
    {
        /// <summary>
        /// Field for AreaCode:作业现场
        /// </summary>
        private string areaCode;

        /// <summary>
        /// Field for ChineseName:地区中文名称
        /// </summary>
        private string chineseName;

        /// <summary>
        /// Field for DataId: 数据id
        /// </summary>
        private string dataId;

        /// <summary>
        /// Field for EnglishName:地区英文名称
        /// </summary>
        private string englishName;

        /// <summary>
        /// Field for InDate: 插入时间
        /// </summary>
        private System.Nullable<System.DateTime> inDate;


        /// <summary>
        /// Field for SimpleName:地区简称
        /// </summary>
        private string simpleName;

        /// <summary>
        /// Field for SysNo: 自增id
        /// </summary>
        private int sysNo;

        /// <summary>
        /// Field for WellCode:井号
        /// </summary>
        private string wellCode;

        /// <summary>
        /// Field for Welllat:纬度
        /// </summary>
        private string welllat;

        /// <summary>
        /// Field for Welllng: 经度
        /// </summary>
        private string welllng;

        /// <summary>
        /// Field for Status 数据状态
        /// </summary>
        private EStatus status;

        /// <summary>
        /// Field for Auditor 最近审核人
        /// </summary>
        private string auditor;

        /// <summary>
        /// Gets or sets 作业现场
        /// </summary>
        public string AreaCode
        {
            get
            {
                return this.areaCode;
            }

            set
            {
                // Same-value assignments return early without notification, on every setter of
                // this class.
                if (this.areaCode != value)
                {
                    this.areaCode = value;
                    this.OnPropertyChanged("AreaCode");
                }
            }
        }

        /// <summary>
        /// Gets or sets 数据状态
        /// </summary>
        public EStatus Status
        {
            get
            {
                return this.status;
            }

            set
            {
                if (this.status != value)
                {
                    // Any state can follow any other; nothing here restricts transitions.
                    this.status = value;
                    this.OnPropertyChanged("Status");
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
                    // ShowName follows the Chinese name on each change, in every language. In
                    // English mode, a later EnglishName change overrides it.
                    this.ShowName = value;
                    this.OnPropertyChanged("ChineseName");
                }
            }
        }

        /// <summary>
        /// Gets or sets 数据id
        /// </summary>
        public string DataId
        {
            get
            {
                return this.dataId;
            }

            set
            {
                if (this.dataId != value)
                {
                    this.dataId = value;
                    this.OnPropertyChanged("DataId");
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
                    // The check reads the field just assigned, so it tests the new value. Blank
                    // names and non-English mode leave ShowName unchanged. The language is read at
                    // assignment time, and later switches do not refresh it.
                    if (GlobalUser.CurrentUser.CurrentLanguage == ELanguage.English && !string.IsNullOrWhiteSpace(englishName))
                    {
                        this.ShowName = englishName;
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
                    // SysNo raises no change notification, unlike every other property here.
                    this.sysNo = value;
                }
            }
        }

        /// <summary>
        /// Gets or sets 井号
        /// </summary>
        public string WellCode
        {
            get
            {
                return this.wellCode;
            }

            set
            {
                if (this.wellCode != value)
                {
                    this.wellCode = value;
                    this.OnPropertyChanged("WellCode");
                }
            }
        }

        /// <summary>
        /// Gets or sets 纬度
        /// </summary>
        public string Welllat
        {
            get
            {
                return this.welllat;
            }

            set
            {
                if (this.welllat != value)
                {
                    // Coordinates are kept as text and compared ordinally, so "30" and "30.0"
                    // count as different values and notify. No range or format check happens here.
                    this.welllat = value;
                    this.OnPropertyChanged("Welllat");
                }
            }
        }

        /// <summary>
        /// Gets or sets 经度
        /// </summary>
        public string Welllng
        {
            get
            {
                return this.welllng;
            }

            set
            {
                if (this.welllng != value)
                {
                    // Same rule as latitude: stored as text, no range or format check, ordinal
                    // comparison.
                    this.welllng = value;
                    this.OnPropertyChanged("Welllng");
                }
            }
        }

        /// <summary>
        /// Gets or sets 最近审核人
        /// </summary>
        public string Auditor
        {
            get
            {
                return this.auditor;
            }

            set
            {
                if (this.auditor != value)
                {
                    this.auditor = value;
                    this.OnPropertyChanged("Auditor");
                }
            }
        }
    }
}
