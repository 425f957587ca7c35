// Stand-in for DevExpress WPF's LookUpEdit (DevExpress.Xpf.Grid.LookUp): a read-only text box and a
// drop-down button whose popup holds a GridControl with a search box, with only the members CymeDor's
// client uses and its views set.
using System.Collections;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using DevExpress.Xpf.Editors;

namespace DevExpress.Xpf.Grid.LookUp
{
    /// <summary>
    /// Picks SelectedItem from ItemsSource in a drop-down grid. The grid has one column showing each
    /// item's DisplayMember (or the item itself), and a search box filtering the rows. A click or Enter
    /// on a row chooses its item and closes the drop-down.
    /// </summary>
    public class LookUpEdit : Decorator, BaseEdit
    {
        /// <summary>Raised (bubbling) when the drop-down opens. The same event as ComboBoxEdit's.</summary>
        public static readonly RoutedEvent PopupOpenedEvent = ComboBoxEdit.PopupOpenedEvent.AddOwner(typeof(LookUpEdit));

        public static readonly DependencyProperty ItemsSourceProperty = DependencyProperty.Register(
            nameof(ItemsSource), typeof(IEnumerable), typeof(LookUpEdit), new PropertyMetadata(null));

        public static readonly DependencyProperty SelectedItemProperty = DependencyProperty.Register(
            nameof(SelectedItem), typeof(object), typeof(LookUpEdit),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault,
                (d, e) => ((LookUpEdit)d).UpdateText()));

        public static readonly DependencyProperty DisplayMemberProperty = DependencyProperty.Register(
            nameof(DisplayMember), typeof(string), typeof(LookUpEdit),
            new PropertyMetadata(null, (d, e) => ((LookUpEdit)d).OnDisplayMemberChanged()));

        public static readonly DependencyProperty IsReadOnlyProperty = DependencyProperty.Register(
            nameof(IsReadOnly), typeof(bool), typeof(LookUpEdit),
            new PropertyMetadata(false, (d, e) => ((LookUpEdit)d).OnIsReadOnlyChanged()));

        private readonly TextBox text = new TextBox { IsReadOnly = true, BorderThickness = new Thickness(0) };
        private readonly ToggleButton button = new ToggleButton { Content = "\u25BE", Width = 18, Focusable = false };
        private readonly Popup popup = new Popup { Placement = PlacementMode.Bottom, StaysOpen = false, MaxHeight = 320 };
        private readonly GridControl grid = new GridControl();

        public LookUpEdit()
        {
            grid.SetBinding(GridControl.ItemsSourceProperty, new Binding(nameof(ItemsSource)) { Source = this });
            grid.View.UseForLookUp(item =>
            {
                SetCurrentValue(SelectedItemProperty, item);
                popup.IsOpen = false;
            });
            OnDisplayMemberChanged();

            popup.PlacementTarget = this;
            popup.SetBinding(FrameworkElement.MinWidthProperty, new Binding(nameof(ActualWidth)) { Source = this });
            popup.Child = new Border
            {
                Background = SystemColors.WindowBrush,
                BorderBrush = SystemColors.ActiveBorderBrush,
                BorderThickness = new Thickness(1),
                Child = grid,
            };
            popup.Opened += (s, e) =>
            {
                RaiseEvent(new RoutedEventArgs(PopupOpenedEvent, this));
                grid.View.SearchControl.FocusBox();
            };
            // While open, the button ignores the mouse, so the click that closes the popup does not reopen it.
            popup.Opened += (s, e) => button.IsHitTestVisible = false;
            popup.Closed += (s, e) => button.IsHitTestVisible = true;
            button.SetBinding(ToggleButton.IsCheckedProperty, new Binding(nameof(Popup.IsOpen)) { Source = popup, Mode = BindingMode.TwoWay });

            var panel = new DockPanel();
            DockPanel.SetDock(button, Dock.Right);
            panel.Children.Add(button);
            panel.Children.Add(popup);
            panel.Children.Add(text);
            Child = new Border { BorderBrush = SystemColors.ActiveBorderBrush, BorderThickness = new Thickness(1), Child = panel };
        }

        public event RoutedEventHandler PopupOpened
        {
            add { AddHandler(PopupOpenedEvent, value); }
            remove { RemoveHandler(PopupOpenedEvent, value); }
        }

        public IEnumerable ItemsSource
        {
            get { return (IEnumerable)GetValue(ItemsSourceProperty); }
            set { SetValue(ItemsSourceProperty, value); }
        }

        public object SelectedItem
        {
            get { return GetValue(SelectedItemProperty); }
            set { SetValue(SelectedItemProperty, value); }
        }

        /// <summary>The property path of an item that is shown for it (in the box and the drop-down).</summary>
        public string DisplayMember
        {
            get { return (string)GetValue(DisplayMemberProperty); }
            set { SetValue(DisplayMemberProperty, value); }
        }

        /// <summary>A read-only editor does not open its drop-down.</summary>
        public bool IsReadOnly
        {
            get { return (bool)GetValue(IsReadOnlyProperty); }
            set { SetValue(IsReadOnlyProperty, value); }
        }

        /// <summary>The grid in the drop-down.</summary>
        public GridControl GetGridControl() => grid;

        private void OnDisplayMemberChanged()
        {
            grid.Columns.Clear();
            grid.Columns.Add(new GridColumn { FieldName = DisplayMember, Header = DisplayMember ?? string.Empty });
            UpdateText();
        }

        private void OnIsReadOnlyChanged()
        {
            button.IsEnabled = !IsReadOnly;
            if (IsReadOnly)
                popup.IsOpen = false;
        }

        private void UpdateText()
        {
            text.Text = System.Convert.ToString(FieldAccessor.GetValue(SelectedItem, DisplayMember)) ?? string.Empty;
        }
    }
}
