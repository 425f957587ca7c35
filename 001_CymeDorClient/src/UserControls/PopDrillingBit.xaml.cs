/*
 * Code-behind for the drilling-bit popup. It hooks ClientHelper's keyboard-focus handler for every
 * PopDrillingBit. It also clears a combo box's selection when its text is erased and blanks the
 * search-box placeholder when a lookup opens.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Grid.LookUp;

namespace CymeDor.Client.UserControls
{
    /// <summary>
    /// PopDrillingBit.xaml 的交互逻辑
    /// </summary>
    public partial class PopDrillingBit : UserControl
    {
        public PopDrillingBit()
        {
            InitializeComponent();
            // A class handler covers all instances of the type. The final true makes it run even
            // for focus events already marked handled.
            EventManager.RegisterClassHandler(typeof(PopDrillingBit),
                UIElement.PreviewGotKeyboardFocusEvent,
                new KeyboardFocusChangedEventHandler(ClientHelper.OnPreviewGotKeyboardFocus), true);
        }

        private void UIElement_OnPreviewKeyUp(object sender, KeyEventArgs e)
        {
            // When Delete or Backspace leaves the display text empty, SelectedItem is set to null,
            // so the bound value clears instead of keeping the last item.
            if (e.Key == Key.Delete || e.Key == Key.Back)
            {
                var cb = sender as ComboBoxEdit;
                if (cb != null && string.IsNullOrEmpty(cb.DisplayText))
                {
                    cb.SelectedItem = null;
                }
            }
        }

        private void PopupBaseEdit_OnPopupOpened(object sender, System.Windows.RoutedEventArgs e)
        {
            var filterLookUpEdit = sender as LookUpEdit;
            // Setting NullText to "" removes the placeholder text from the lookup grid's search
            // box each time the popup opens.
            if (filterLookUpEdit != null) filterLookUpEdit.GetGridControl().View.SearchControl.NullText = "";
        }
    }
}
