namespace CymeDor.Entity
{
    using System.Collections.ObjectModel;

    /// <summary>
    /// 客户端井名对象
    /// </summary>
    public class WellData : BaseEntity
    {
        /// <summary>
        /// Field for IsSelected: 是否全选
        /// </summary>
        private bool isSelected;

        /// <summary>
        /// Gets or sets a value indicating whether IsSelectedAll: 是否全选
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
                    // Pushes the new state to every item in the current list. Nothing here sets
                    // this flag from an item's own IsSelected.
                    foreach (ClientWellName item in this.WellItems ?? new ObservableCollection<ClientWellName>())
                    {
                        item.IsSelected = this.isSelected;
                    }

                    this.OnPropertyChanged("IsSelectedAll");
                }
            }
        }

        /// <summary>
        /// Field for WellItems: 井名列表
        /// </summary>
        private ObservableCollection<ClientWellName> wellItems = new ObservableCollection<ClientWellName>();

        /// <summary>
        /// Gets or sets 井名列表
        /// </summary>
        public ObservableCollection<ClientWellName> WellItems
        {
            get
            {
                return this.wellItems;
            }

            set
            {
                if (this.wellItems != value)
                {
                    // The new list is stored before the reset. When the flag was true, the reset
                    // then clears IsSelected on the new items; when it was already false, the new
                    // items keep their own states.
                    this.wellItems = value;

                    // 置空全选
                    this.IsSelectedAll = false;
                    this.OnPropertyChanged("WellItems");
                }
            }
        }
    }
}
