// Stand-in for DevExpress WPF's bars (BarButtonItem, ItemClickEventArgs, and a bar to hold the items):
// a WPF Button raising ItemClick, and a WPF ToolBar, with only what CymeDor's client uses.
using System;
using System.Windows.Controls;

namespace DevExpress.Xpf.Bars
{
    /// <summary>The data of BarButtonItem.ItemClick.</summary>
    public class ItemClickEventArgs : EventArgs
    {
        internal ItemClickEventArgs()
        {
        }
    }

    /// <summary>
    /// A WPF Button (Content, Tag) that raises ItemClick when clicked. In a ToolBarControl it shows as a
    /// tool bar button; in a grid menu (TableView.GridMenu) it shows as a menu item.
    /// </summary>
    public class BarButtonItem : Button
    {
        public event EventHandler<ItemClickEventArgs> ItemClick;

        protected override void OnClick()
        {
            base.OnClick();
            RaiseItemClick();
        }

        internal void RaiseItemClick() => ItemClick?.Invoke(this, new ItemClickEventArgs());
    }

    /// <summary>A WPF ToolBar, the bar that holds BarButtonItems in XAML.</summary>
    public class ToolBarControl : ToolBar
    {
    }
}
