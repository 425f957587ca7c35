/*
 * Bindable key/name pair: each setter stores the new value and raises OnPropertyChanged with the
 * property's name only when it differs, so assigning the same value again notifies nobody.
 */
using CymeDor.Entity;
using System.Diagnostics.Contracts;

namespace CymeDor.Entity.Db
{
    /// <summary>
    /// 枚举实体
    /// </summary>
    public class EnumEntity : BaseEntity
    {
        private int key;
        private string name;

        public int Key
        {
            get { return key; }
            set {
                if (key != value)
                {
                    key = value;
                    OnPropertyChanged("Key");
                }
            }
        }

        public string Name
        {
            get { return name; }
            set {
                if (name != value)
                {
                    name = value;
                    OnPropertyChanged("Name");
                }
            }
        }

    }
}
