/*
 * Code-behind that only loads the AdditionalComment control's content defined in XAML.
 */
using System.Windows.Controls;

namespace CymeDor.Client.UserControls
{
    /// <summary>
    /// AdditionalComment.xaml 的交互逻辑
    /// </summary>
    public partial class AdditionalComment : UserControl
    {
        public AdditionalComment()
        {
            InitializeComponent();
        }
    }
}
