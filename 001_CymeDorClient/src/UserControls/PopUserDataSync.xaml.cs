/*
 * Code-behind that only loads the PopUserDataSync control's content defined in XAML.
 */
using System.Windows.Controls;

namespace CymeDor.Client.UserControls
{
    /// <summary>
    /// PopUserDataSync.xaml 的交互逻辑
    /// </summary>
    public partial class PopUserDataSync : UserControl
    {
        public PopUserDataSync()
        {
            InitializeComponent();
        }
    }
}
