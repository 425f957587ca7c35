using System;
using System.IO;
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
        /// Loaded shows Help\help.html from beside the executable; the navigation handler is empty.
        /// </summary>
        public UcHelp()
        {
            InitializeComponent();
            this.Loaded += (p, r) =>
            {
                Browser.Navigate(new Uri(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Help", "help.html")));
            };
        }

        private void WebBrowerLoaded(object sender, System.Windows.Navigation.NavigationEventArgs e)
        {
        }
    }
}
