/*
 * Code-behind for the home page. A double-click on a row passes the data context of the clicked
 * element to the view model's RowItemClickCmd. When the page's DataContext is not a
 * DefaultPageViewModel, the click is ignored.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using CymeDor.Client.ViewModel;

namespace CymeDor.Client.Pages
{
    /// <summary>
    /// DefaultPage.xaml 的交互逻辑：首页，井、钻头和钻头记录列表
    /// </summary>
    public partial class DefaultPage : UserControl
    {
        /// <summary>
        /// 初始化首页
        /// </summary>
        public DefaultPage()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 双击数据行：以该行打开编辑（行外的双击不是列表行，视图模型不处理）
        /// </summary>
        private void Row_OnMouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            (DataContext as DefaultPageViewModel)?.RowItemClickCmd.Execute((e.OriginalSource as FrameworkElement)?.DataContext);
        }
    }
}
