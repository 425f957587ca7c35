using System;

namespace CymeDor.Entity
{
    /// <summary>
    /// A dictionary entry with Chinese and English labels that keeps ShowName in step with them.
    /// The last qualifying setter wins. For example, with English as the current language, setting
    /// ChineseName and then EnglishName to "Red" leaves ShowName as "Red", while the reverse order
    /// leaves it as the Chinese text.
    /// </summary>
    public class ClientDict : BaseEntity
    {
        private string chineseName;
        /// <summary>
        /// 中文
        /// </summary>
        public string ChineseName
        {
            get { return chineseName; }
            set
            {
                // The change check means that assigning the same text again raises no notification
                // and does not reset ShowName.
                if (chineseName != value)
                {
                    chineseName = value;
                    OnPropertyChanged("ChineseName");
                    // This runs whatever the current language is, so it replaces any English
                    // ShowName set earlier.
                    this.ShowName = value;
                }
            }
        }

        private string dictCode;
        /// <summary>
        /// 所属SYsCode
        /// </summary>
        public string DictCode
        {
            get { return dictCode; }
            set
            {
                if (dictCode != value)
                {
                    dictCode = value;
                    OnPropertyChanged("DictCode");
                }
            }
        }

        private int dictType;
        /// <summary>
        /// 代码
        /// </summary>
        public int DictType
        {
            get { return dictType; }
            set
            {
                if (dictType != value)
                {
                    dictType = value;
                    OnPropertyChanged("DictType");
                }
            }
        }

        private string dictValue;
        /// <summary>
        /// 名称
        /// </summary>
        public string DictValue
        {
            get { return dictValue; }
            set
            {
                if (dictValue != value)
                {
                    dictValue = value;
                    OnPropertyChanged("DictValue");
                }
            }
        }

        private string englishName;
        /// <summary>
        /// 英文翻译
        /// </summary>
        public string EnglishName
        {
            get { return englishName; }
            set
            {
                if (englishName != value)
                {
                    englishName = value;
                    OnPropertyChanged("EnglishName");
                    // The language is read from the current user at the moment of assignment, so a
                    // later language switch does not update ShowName on its own. A null, empty or
                    // whitespace English value leaves ShowName unchanged.
                    if ((GlobalUser.CurrentUser.CurrentLanguage == ELanguage.English) && !String.IsNullOrWhiteSpace(value))
                    {
                        this.ShowName = value;
                    }
                }
            }
        }

        private DateTime? inDate;
        /// <summary>
        /// 更新时间
        /// </summary>
        public DateTime? InDate
        {
            get { return inDate; }
            set
            {
                // The nullable comparison treats two nulls as equal, so setting null over null
                // raises no notification.
                if (inDate != value)
                {
                    inDate = value;
                    OnPropertyChanged("InDate");
                }
            }
        }

        private int sysNo;
        /// <summary>
        /// 主键
        /// </summary>
        public int SysNo
        {
            get { return sysNo; }
            set
            {
                // Unlike the other setters, a change here raises no property-change notification.
                if (sysNo != value)
                {
                    sysNo = value;
                }
            }
        }
    }
}
