namespace CymeDor.Entity
{
    using System.Collections.ObjectModel;

    /// <summary>
    /// 详细钻头对象
    /// </summary>
    public class DrillingBitData : BaseEntity
    {
        /// <summary>
        /// Field for IsSelected: 全选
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
                    // Selection flows one way, from this flag to each item; nothing here reads
                    // item states back.
                    foreach (ClientFineDrill item in this.DrillingBitItems ?? new ObservableCollection<ClientFineDrill>())
                    {
                        item.IsSelected = this.isSelected;
                    }

                    this.OnPropertyChanged("IsSelectedAll");
                }
            }
        }

        /// <summary>
        /// Field for DrillingBitItems: 详细钻头列表
        /// </summary>
        private ObservableCollection<ClientFineDrill> drillingBitItems = new ObservableCollection<ClientFineDrill>();

        /// <summary>
        /// Gets or sets 详细钻头列表
        /// </summary>
        public ObservableCollection<ClientFineDrill> DrillingBitItems
        {
            get
            {
                return this.drillingBitItems;
            }

            set
            {
                if (this.drillingBitItems != value)
                {
                    // Because the reset comes after this assignment, a true flag clears IsSelected
                    // on the incoming items, not the old ones.
                    this.drillingBitItems = value;
                    this.IsSelectedAll = false;
                    this.OnPropertyChanged("DrillingBitItems");
                }
            }
        }
    }
}
