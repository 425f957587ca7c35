/*
 * Holds one client well-name record as a bindable object. Each setter stores the new value and
 * raises a property-change notification only when it differs. ChineseName and EnglishName also
 * write ShowName: the Chinese name is always copied, while the English name replaces it only when
 * the current user's language is English and the name is not blank. Because both setters write
 * ShowName, the one assigned last wins, so in English mode EnglishName must be set after
 * ChineseName to be shown. Clone gives a shallow field copy without running any setter.
 */
using System;

namespace CymeDor.Entity
{
    //客户端单井对应表 对应bit_ClientWellName
    public class ClientWellName : BaseEntity, ICloneable
    {
        #region 属性

        //井所在区域
        private string areaCode;
        //审核状态
        private EAuditStatus? auditStatus;
        //中心库反回信息
        private string centerBackMsg;
        //单井中文
        private string chineseName;
        //数据Id
        private string dataId;
        //修改日期
        private DateTime? editDate;
        //修改人编码
        private string editUserCode;
        //英文井名
        private string englishName;
        //入库日期
        private DateTime? inDate;
        //入员登记日期
        private DateTime? inputDate;
        //单井简称
        private string simpleName;
        // 调度状态
        private int status;
        //提交时间
        private DateTime? submitDate;
        /// <summary>
        /// Backs SysNo, whose setter changes the value without raising PropertyChanged.
        /// </summary>
        private int sysNo;
        //井号
        private string wellCode;
        //备注
        private string wellDesc;
        //单井经度
        private string welllat;
        //单井纬度
        private string welllng;
        //审核人姓名
        private string auditor;

        //井所在区域
        public string AreaCode
        {   
            get { return areaCode; }
            set
            {
                if (areaCode != value)
                {
                    areaCode = value;
                    OnPropertyChanged("AreaCode");
                }
            }
        }

        //审核状态
        public EAuditStatus? AuditStatus
        {
            get { return auditStatus; }
            set
            {
                if (auditStatus != value)
                {
                    auditStatus = value;
                    OnPropertyChanged("AuditStatus");
                }
            }
        }

        //中心库反回信息
        public string CenterBackMsg
        {
            get { return centerBackMsg; }
            set
            {
                if (centerBackMsg != value)
                {
                    centerBackMsg = value;
                    OnPropertyChanged("CenterBackMsg");
                }
            }
        }

        //单井中文
        public string ChineseName
        {
            get { return chineseName; }
            set
            {
                if (chineseName != value)
                {
                    chineseName = value;
                    // ShowName follows the Chinese name on every change, even when the user works
                    // in English and an English name is already set. Assigning null here sets
                    // ShowName to null as well.
                    ShowName = chineseName;
                    OnPropertyChanged("ChineseName");
                }
            }
        }

        //数据Id
        public string DataId
        {
            get { return dataId; }
            set
            {
                if (dataId != value)
                {
                    dataId = value;
                    OnPropertyChanged("DataId");
                }
            }
        }

        //修改日期
        public DateTime? EditDate
        {
            get { return editDate; }
            set
            {
                if (editDate != value)
                {
                    editDate = value;
                    OnPropertyChanged("EditDate");
                }
            }
        }

        //修改人编码
        public string EditUserCode
        {
            get { return editUserCode; }
            set
            {
                if (editUserCode != value)
                {
                    editUserCode = value;
                    OnPropertyChanged("EditUserCode");
                }
            }
        }

        //英文井名
        public string EnglishName
        {
            get { return englishName; }
            set
            {
                if (englishName != value)
                {
                    englishName = value;
                    // The language is checked only when this setter runs. Switching the language
                    // later does not recompute ShowName, and a blank English name leaves ShowName
                    // holding whatever it had, such as the Chinese name.
                    if (GlobalUser.CurrentUser.CurrentLanguage == ELanguage.English && !string.IsNullOrWhiteSpace(englishName))
                    {
                        ShowName = englishName;
                    }
                    OnPropertyChanged("EnglishName");
                }
            }
        }

        //入库日期
        public DateTime? InDate
        {
            get { return inDate; }
            set
            {
                if (inDate != value)
                {
                    inDate = value;
                    OnPropertyChanged("InDate");
                }
            }
        }

        //入员登记日期
        public DateTime? InputDate
        {
            get { return inputDate; }
            set
            {
                if (inputDate != value)
                {
                    inputDate = value;
                    OnPropertyChanged("InputDate");
                }
            }
        }

        //单井简称
        public string SimpleName
        {
            get { return simpleName; }
            set
            {
                if (simpleName != value)
                {
                    simpleName = value;
                    OnPropertyChanged("SimpleName");
                }
            }
        }

        // 调度状态
        public int Status
        {
            get { return status; }
            set
            {
                if (status != value)
                {
                    status = value;
                    OnPropertyChanged("Status");
                }
            }
        }

        //提交时间
        public DateTime? SubmitDate
        {
            get { return submitDate; }
            set
            {
                if (submitDate != value)
                {
                    submitDate = value;
                    OnPropertyChanged("SubmitDate");
                }
            }
        }

        public int SysNo
        {
            get { return sysNo; }
            set
            {
                // No notification here, so a change of SysNo alone does not refresh bindings.
                if (sysNo != value)
                {
                    sysNo = value;
                }
            }
        }

        //井号
        public string WellCode
        {
            get { return wellCode; }
            set
            {
                if (wellCode != value)
                {
                    wellCode = value;
                    OnPropertyChanged("WellCode");
                }
            }
        }

        //备注
        public string WellDesc
        {
            get { return wellDesc; }
            set
            {
                if (wellDesc != value)
                {
                    wellDesc = value;
                    OnPropertyChanged("WellDesc");
                }
            }
        }

        //单井经度
        public string Welllat
        {
            get { return welllat; }
            set
            {
                if (welllat != value)
                {
                    welllat = value;
                    OnPropertyChanged("Welllat");
                }
            }
        }

        //单井纬度
        public string Welllng
        {
            get { return welllng; }
            set
            {
                if (welllng != value)
                {
                    welllng = value;
                    OnPropertyChanged("Welllng");
                }
            }
        }

        public string Auditor
        {
            get { return auditor; }
            set
            {
                if (auditor != value)
                {
                    auditor = value;
                    OnPropertyChanged("Auditor");
                }
            }
        }
        #endregion

        public object Clone()
        {
            // MemberwiseClone copies every field as it is, including ShowName, without calling any
            // setter. Assigning properties on the copy changes only the copy's fields.
            return MemberwiseClone();
        }
    }
}
