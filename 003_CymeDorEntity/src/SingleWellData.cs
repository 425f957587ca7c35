namespace CymeDor.Entity
{
    using System.Collections.ObjectModel;

    /// <summary>
    /// 单井井名对象
    /// </summary>
    public class SingleWellData : BaseEntity
    {
        /// <summary>
        /// Field for IsSelected:全选
        /// </summary>
        private bool isSelected;

        /// <summary>
        /// Gets or sets a value indicating whether IsSelectedAll: 全选
        /// </summary>
        public bool IsSelectedAll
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
                    // Copies the flag onto each item; a null list has none.
                    foreach (ClientSingleWell item in this.SingleWellList ?? new ObservableCollection<ClientSingleWell>())
                    {
                        item.IsSelected = this.isSelected;
                    }

                    this.OnPropertyChanged("IsSelectedAll");
                }
            }
        }

        /// <summary>
        /// Field for SingleWellList: 单井井名列表
        /// </summary>
        private ObservableCollection<ClientSingleWell> singleWellList = new ObservableCollection<ClientSingleWell>();

        /// <summary>
        /// Gets or sets 单井井名列表
        /// </summary>
        public ObservableCollection<ClientSingleWell> SingleWellList
        {
            get
            {
                return this.singleWellList;
            }

            set
            {
                if (this.singleWellList != value)
                {
                    // This assignment must come first: a true flag is then reset by clearing every
                    // new item, while a false flag leaves the new items' selections as they came
                    // in.
                    this.singleWellList = value;

                    // 置空全选
                    this.IsSelectedAll = false;                    
                    this.OnPropertyChanged("SingleWellList");
                }
            }
        }
    }
}
