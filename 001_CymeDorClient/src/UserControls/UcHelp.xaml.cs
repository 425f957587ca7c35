using System.Windows.Controls;
using GalaSoft.MvvmLight.Messaging;
using CymeDor.Common;

namespace CymeDor.Client.UserControls
{
    /// <summary>
    /// UcHelp.xaml 的交互逻辑
    /// </summary>
    public partial class UcHelp : UserControl
    {
        /// <summary>
        /// The Loaded and navigation handlers are empty; they only keep the XAML hooks wired.
        /// </summary>
        public UcHelp()
        {
            InitializeComponent();
            this.Loaded += (p, r) =>
            {
            };
        }

        private void WebBrowerLoaded(object sender, System.Windows.Navigation.NavigationEventArgs e)
        {
        }
    }
}
