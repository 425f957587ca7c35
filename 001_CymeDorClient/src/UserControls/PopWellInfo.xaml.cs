/*
 * Code-behind for the well-info popup. It hooks ClientHelper's keyboard-focus handler for every
 * PopWellInfo and clears a combo box's selection when its text is erased.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using DevExpress.Xpf.Editors;
using CymeDor.Entity;

namespace CymeDor.Client.UserControls
{
    /// <summary>
    /// PopWellInfo.xaml 的交互逻辑
    /// </summary>
    public partial class PopWellInfo : UserControl
    {
        public PopWellInfo()
        {
            InitializeComponent();
            // The final true makes the class handler run even for focus events already marked
            // handled.
            EventManager.RegisterClassHandler(typeof(PopWellInfo),
                UIElement.PreviewGotKeyboardFocusEvent,
                new KeyboardFocusChangedEventHandler(ClientHelper.OnPreviewGotKeyboardFocus), true);
        }

        private void UIElement_OnPreviewKeyUp(object sender, KeyEventArgs e)
        {
            // When Delete or Backspace leaves the display text empty, SelectedItem is reset to
            // null, so the bound value clears rather than keeping the previous choice.
            if (e.Key == Key.Delete || e.Key == Key.Back)
            {
                var cb = sender as ComboBoxEdit;
                if (cb != null && string.IsNullOrEmpty(cb.DisplayText))
                {
                    cb.SelectedItem = null;
                }
            }
        }
    }
}
