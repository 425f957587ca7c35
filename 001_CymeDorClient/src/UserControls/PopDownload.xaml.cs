/*
 * Code-behind that only loads the PopDownload control's content defined in XAML.
 */
using System.Windows.Controls;

namespace CymeDor.Client.UserControls
{
    /// <summary>
    /// PopDownload.xaml 的交互逻辑
    /// </summary>
    public partial class PopDownload : UserControl
    {
        public PopDownload()
        {
            InitializeComponent();
        }
    }
}
