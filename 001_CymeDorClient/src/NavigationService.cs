/*
 * Implements MVVM Light's INavigationService over the first Frame found in the main window's
 * logical tree. Configure maps page keys to URIs. NavigateTo looks up the URI, navigates the frame
 * and pushes the key onto a history stack only when Frame.Navigate reports success. GoBack pops
 * the stack after the frame goes back, so CurrentPageKey follows the page that is shown. The frame
 * is searched for again on every call rather than stored.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using GalaSoft.MvvmLight.Views;

namespace CymeDor.Client
{
    /// <summary>
    /// 页面导航服务：按键查页面地址，在主窗口的 Frame 中导航
    /// </summary>
    public class NavigationService : INavigationService
    {
        private readonly Dictionary<string, Uri> pages = new Dictionary<string, Uri>();
        private readonly Stack<string> history = new Stack<string>();

        /// <summary>
        /// 当前页面的键
        /// </summary>
        public string CurrentPageKey => history.Count > 0 ? history.Peek() : null;

        /// <summary>
        /// 登记页面
        /// </summary>
        /// <param name="key">页面键</param>
        /// <param name="page">页面地址</param>
        public void Configure(string key, Uri page)
        {
            // Uses indexer assignment, so registering an existing key replaces its URI instead of
            // throwing.
            pages[key] = page;
        }

        /// <summary>
        /// 返回上一页
        /// </summary>
        public void GoBack()
        {
            Frame frame = MainFrame;
            // With no frame or no back entry, nothing happens and the history is left unchanged.
            if (frame != null && frame.CanGoBack)
            {
                frame.GoBack();
                history.Pop();
            }
        }

        /// <summary>
        /// 导航到页面
        /// </summary>
        /// <param name="pageKey">页面键</param>
        public void NavigateTo(string pageKey)
        {
            NavigateTo(pageKey, null);
        }

        /// <summary>
        /// 带参数导航到页面
        /// </summary>
        /// <param name="pageKey">页面键</param>
        /// <param name="parameter">参数</param>
        public void NavigateTo(string pageKey, object parameter)
        {
            Frame frame = MainFrame;
            // A key that was never configured throws KeyNotFoundException from the dictionary
            // lookup before any navigation happens.
            if (frame != null && frame.Navigate(pages[pageKey], parameter))
            {
                history.Push(pageKey);
            }
        }

        /// <summary>
        /// 主窗口中的 Frame，没有时为null
        /// </summary>
        private static Frame MainFrame => FindFrame(Application.Current?.MainWindow);

        private static Frame FindFrame(DependencyObject parent)
        {
            if (parent == null || parent is Frame)
            {
                return parent as Frame;
            }
            // Searches depth-first in logical-tree order; because Select is lazy, the search stops
            // at the first Frame found.
            return LogicalTreeHelper.GetChildren(parent).OfType<DependencyObject>().Select(FindFrame).FirstOrDefault(f => f != null);
        }
    }
}
