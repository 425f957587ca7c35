/*
 * Code-behind for the system settings popup. It toggles the Flipper on a Flipper message and
 * styles the password text box so its characters are covered by a row of dots.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using CymeDor.Common;
using GalaSoft.MvvmLight.Messaging;
namespace CymeDor.Client.UserControls
{
    /// <summary>
    /// PopSystemSetting.xaml 的交互逻辑
    /// </summary>
    public partial class PopSystemSetting : UserControl
    {
        public PopSystemSetting()
        {
            InitializeComponent();
            // The bool payload is ignored: every message inverts the current flip state.
            Messenger.Default.Register<bool>(this, StringKey.Flipper, isFlipped =>
            {
                Flipper.IsFlipped = !Flipper.IsFlipped;
            });
            // Round caps on zero-length dashes draw round dots. The thick black strikethrough
            // therefore paints a row of dots over the text and hides the typed characters.
            txtUserPsd.TextDecorations = new TextDecorationCollection()
            {
                new System.Windows.TextDecoration()
                {
                    Location = System.Windows.TextDecorationLocation.Strikethrough,
                    Pen = new System.Windows.Media.Pen(System.Windows.Media.Brushes.Black,10) {
                        DashCap=PenLineCap.Round,
                        StartLineCap=PenLineCap.Round,
                        EndLineCap=PenLineCap.Round,
                        DashStyle=new DashStyle(new double[]{0, 1.2}, 0.6000000238418579)
                    }
                }
            };
        }
    }
}
