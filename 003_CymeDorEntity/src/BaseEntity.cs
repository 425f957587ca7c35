namespace CymeDor.Entity
{
    using System.ComponentModel;

    /// <summary>
    /// 可绑定实体的基类
    /// </summary>
    public class BaseEntity : INotifyPropertyChanged
    {
        /// <summary>
        /// 属性变更事件
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Field for ShowName: 展现名称
        /// </summary>
        private string showName;

        /// <summary>
        /// Field for IsSelected: 是否选中
        /// </summary>
        private bool isSelected;

        /// <summary>
        /// Gets or sets 展现名称，由各实体的中英文名称按当前语言写入
        /// </summary>
        public string ShowName
        {
            get
            {
                return this.showName;
            }

            set
            {
                if (this.showName != value)
                {
                    this.showName = value;
                    this.OnPropertyChanged("ShowName");
                }
            }
        }

        /// <summary>
        /// Gets 排序值：展现名称的拼音简码
        /// </summary>
        public string OrderByValue
        {
            get
            {
                return PinyingHelper.GetSpellCode(this.ShowName);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether 是否选中
        /// </summary>
        public bool IsSelected
        {
            get
            {
                return this.isSelected;
            }

            set
            {
                if (this.isSelected != value)
                {
                    this.isSelected = value;
                    this.OnPropertyChanged("IsSelected");
                }
            }
        }

        /// <summary>
        /// Gets or sets 插入用户编码
        /// </summary>
        public string InUserCode { get; set; }

        /// <summary>
        /// 通知属性变更
        /// </summary>
        /// <param name="propertyName">属性名称</param>
        protected void OnPropertyChanged(string propertyName)
        {
            this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
