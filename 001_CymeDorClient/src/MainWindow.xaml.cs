using System.Windows;

namespace CymeDor.Client
{
    /// <summary>
    /// MainWindow.xaml 的交互逻辑
    /// </summary>
    public partial class MainWindow : Window
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        public MainWindow()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 窗体显示后创建首页：首页视图模型的构造函数可能弹出 RootDialog，并取当前（界面线程的）同步上下文
        /// </summary>
        private void MainWindow_OnLoaded(object sender, RoutedEventArgs e)
        {
            DefaultPageHost.Content = new Pages.DefaultPage();
        }
    }
}
