/*
 * Holds one row of the area hierarchy as five display strings, country down to work area, for data
 * binding. Each setter compares with string equality, assigns, and raises OnPropertyChanged only
 * on a real change, so assigning null over null or an equal string raises nothing.
 */
using CymeDor.Entity;

namespace CymeDor.Entity.Model
{
    /// <summary>
    /// 地区展现实体
    /// </summary>
    public class AreaShow:BaseEntity
    {

        private string countryName;
        private string area;
        private string oil;
        private string oilArea;
        private string workerArea;


        /// <summary>
        /// The name passed to OnPropertyChanged is a literal copy of the property name, so renaming
        /// a property means renaming its literal too.
        /// </summary>
        public string CountryName
        {
            get { return countryName; }
            set {
                if (countryName != value)
                {
                    countryName = value;
                    OnPropertyChanged("CountryName");
                }
            }
        }

        public string Area
        {
            get { return area; }
            set {
                if (area != value)
                {
                    area = value;
                    OnPropertyChanged("Area");
                }
            }
        }

        public string Oil
        {
            get { return oil; }
            set {
                if (oil != value)
                {
                    oil = value;
                    OnPropertyChanged("Oil");
                }
            }
        }

        public string OilArea
        {
            get { return oilArea; }
            set {
                if (oilArea != value)
                {
                    oilArea = value;
                    OnPropertyChanged("OilArea");
                }
            }
        }

        public string WorkerArea
        {
            get { return workerArea; }
            set {
                if (workerArea != value)
                {
                    workerArea = value;
                    OnPropertyChanged("WorkerArea");
                }
            }
        }

    }
}
