// Stand-in for DevExpress WPF's editors (BaseEdit, ComboBoxEdit with CheckedComboBoxStyleSettings, DateEdit,
// TextEdit, SearchControl): plain WPF controls (ComboBox, DatePicker, TextBox) with only the members CymeDor's
// client uses.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using DevExpress.Xpf.Core.Native;
using DevExpress.Xpf.Grid;

namespace DevExpress.Xpf.Editors
{
    /// <summary>
    /// What all editors share. The client casts an editor shown in a grid cell to BaseEdit and then,
    /// for the RunType column, the same object to ComboBoxEdit (UcSingleRecord.TableView_OnShownEditor).
    /// The editors here are built on different WPF controls, so BaseEdit is an interface that each of
    /// them implements; it keeps the DevExpress name the client casts to.
    /// </summary>
    public interface BaseEdit
    {
        bool IsReadOnly { get; set; }
    }

    /// <summary>
    /// Set as a ComboBoxEdit's StyleSettings, it lets several items be checked: EditValue is then the list
    /// of the checked items' values (SelectedValuePath), and the box shows their names (DisplayMemberPath).
    /// </summary>
    public class CheckedComboBoxStyleSettings
    {
    }

    /// <summary>A WPF ComboBox. IsReadOnly (ComboBox's own) also keeps the selection from changing.</summary>
    public class ComboBoxEdit : ComboBox, BaseEdit
    {
        /// <summary>Raised (bubbling) when the drop-down opens.</summary>
        public static readonly RoutedEvent PopupOpenedEvent = EventManager.RegisterRoutedEvent(
            "PopupOpened", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(ComboBoxEdit));

        public static readonly DependencyProperty ShowEditorButtonsProperty = DependencyProperty.Register(
            nameof(ShowEditorButtons), typeof(bool), typeof(ComboBoxEdit),
            new PropertyMetadata(true, (d, e) => ((ComboBoxEdit)d).UpdateEditorButtons()));

        public static readonly DependencyProperty AllowSpinOnMouseWheelProperty = DependencyProperty.Register(
            nameof(AllowSpinOnMouseWheel), typeof(bool), typeof(ComboBoxEdit), new PropertyMetadata(true));

        /// <summary>With CheckedComboBoxStyleSettings: the checked items' values, a sequence. Binds two-way by default.</summary>
        public static readonly DependencyProperty EditValueProperty = DependencyProperty.Register(
            nameof(EditValue), typeof(object), typeof(ComboBoxEdit),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, (d, e) => ((ComboBoxEdit)d).ShowCheckedItems()));

        private CheckedComboBoxStyleSettings styleSettings;

        public event RoutedEventHandler PopupOpened
        {
            add { AddHandler(PopupOpenedEvent, value); }
            remove { RemoveHandler(PopupOpenedEvent, value); }
        }

        /// <summary>The text the editor shows: the typed text, or the selected item's text.</summary>
        public string DisplayText => Text ?? string.Empty;

        /// <summary>Whether the drop-down button is shown. When false the template's toggle button is hidden.</summary>
        public bool ShowEditorButtons
        {
            get { return (bool)GetValue(ShowEditorButtonsProperty); }
            set { SetValue(ShowEditorButtonsProperty, value); }
        }

        /// <summary>Whether the mouse wheel steps the selection. The client only sets it false, which a plain ComboBox already does.</summary>
        public bool AllowSpinOnMouseWheel
        {
            get { return (bool)GetValue(AllowSpinOnMouseWheelProperty); }
            set { SetValue(AllowSpinOnMouseWheelProperty, value); }
        }

        public object EditValue
        {
            get { return GetValue(EditValueProperty); }
            set { SetValue(EditValueProperty, value); }
        }

        /// <summary>
        /// CheckedComboBoxStyleSettings: each item has a check box and none is selected; the box shows the
        /// checked names, read-only. Null: one item is selected.
        /// </summary>
        public CheckedComboBoxStyleSettings StyleSettings
        {
            get { return styleSettings; }
            set
            {
                styleSettings = value;
                IsEditable = value != null;
                IsTextSearchEnabled = value == null;
                ShowCheckedItems();
            }
        }

        private IEnumerable<object> CheckedValues => (EditValue as IEnumerable)?.Cast<object>() ?? Enumerable.Empty<object>();

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            UpdateEditorButtons();
            if (GetTemplateChild("PART_EditableTextBox") is TextBox text)
                text.IsReadOnly = StyleSettings != null;
        }

        private void ShowCheckedItems()
        {
            if (StyleSettings != null)
                Text = string.Join(", ", Items.Cast<object>()
                    .Where(item => CheckedValues.Contains(FieldAccessor.GetValue(item, SelectedValuePath)))
                    .Select(item => FieldAccessor.GetValue(item, DisplayMemberPath)));
        }

        protected override void OnItemsChanged(NotifyCollectionChangedEventArgs e)
        {
            base.OnItemsChanged(e);
            ShowCheckedItems();
        }

        protected override void PrepareContainerForItemOverride(DependencyObject element, object item)
        {
            base.PrepareContainerForItemOverride(element, item);
            if (StyleSettings == null || !(element is ComboBoxItem container))
                return;
            object value = FieldAccessor.GetValue(item, SelectedValuePath);
            var box = new CheckBox { Content = FieldAccessor.GetValue(item, DisplayMemberPath), IsChecked = CheckedValues.Contains(value) };
            // The check box takes the click, so the item is not selected and the drop-down stays open.
            box.Click += (s, e) =>
            {
                List<object> values = CheckedValues.Where(v => !Equals(v, value)).ToList();
                if (box.IsChecked == true)
                    values.Add(value);
                SetCurrentValue(EditValueProperty, values);
            };
            container.ContentTemplateSelector = null;
            container.ContentTemplate = null;
            container.Content = box;
        }

        protected override void OnSelectionChanged(SelectionChangedEventArgs e)
        {
            base.OnSelectionChanged(e);
            // Items are checked, not selected: a selection (by a key, or a click beside a check box) is undone.
            if (StyleSettings != null && SelectedIndex >= 0)
            {
                SelectedIndex = -1;
                ShowCheckedItems();
            }
        }

        private void UpdateEditorButtons()
        {
            if (LayoutHelper.FindElement(this, el => el is ToggleButton) is ToggleButton button)
                button.Visibility = ShowEditorButtons ? Visibility.Visible : Visibility.Hidden;
        }

        protected override void OnDropDownOpened(EventArgs e)
        {
            base.OnDropDownOpened(e);
            RaiseEvent(new RoutedEventArgs(PopupOpenedEvent, this));
        }

        protected override void OnPreviewMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            // A read-only editor does not open its drop-down.
            if (IsReadOnly && !IsDropDownOpen)
                e.Handled = true;
            base.OnPreviewMouseLeftButtonDown(e);
        }

        protected override void OnPreviewKeyDown(KeyEventArgs e)
        {
            // A read-only editor ignores the keys that open the drop-down or move the selection.
            if (IsReadOnly)
            {
                Key key = e.Key == Key.System ? e.SystemKey : e.Key;
                switch (key)
                {
                    case Key.Up: case Key.Down: case Key.PageUp: case Key.PageDown:
                    case Key.Home: case Key.End: case Key.F4: case Key.Enter: case Key.Space:
                        e.Handled = true;
                        return;
                }
            }
            base.OnPreviewKeyDown(e);
        }

        protected override void OnPreviewTextInput(TextCompositionEventArgs e)
        {
            // Typing would select a matching item (text search) or edit the text.
            if (IsReadOnly)
                e.Handled = true;
            base.OnPreviewTextInput(e);
        }
    }

    /// <summary>A WPF DatePicker with IsReadOnly and a two-way EditValue kept equal to SelectedDate.</summary>
    public class DateEdit : DatePicker, BaseEdit
    {
        public static readonly DependencyProperty IsReadOnlyProperty = DependencyProperty.Register(
            nameof(IsReadOnly), typeof(bool), typeof(DateEdit),
            new PropertyMetadata(false, (d, e) => ((DateEdit)d).UpdateReadOnly()));

        /// <summary>
        /// The edited value: a DateTime, or null. Binds two-way by default (to DateTime or DateTime?
        /// properties). A string that parses as a date is accepted too.
        /// </summary>
        public static readonly DependencyProperty EditValueProperty = DependencyProperty.Register(
            nameof(EditValue), typeof(object), typeof(DateEdit),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault,
                (d, e) => ((DateEdit)d).OnEditValueChanged(e.NewValue)));

        private bool syncing;

        public bool IsReadOnly
        {
            get { return (bool)GetValue(IsReadOnlyProperty); }
            set { SetValue(IsReadOnlyProperty, value); }
        }

        public object EditValue
        {
            get { return GetValue(EditValueProperty); }
            set { SetValue(EditValueProperty, value); }
        }

        private void OnEditValueChanged(object value)
        {
            if (syncing)
                return;
            DateTime? date = null;
            if (value is DateTime dateTime)
                date = dateTime;
            else if (value is string text && DateTime.TryParse(text, out DateTime parsed))
                date = parsed;
            syncing = true;
            try { SetCurrentValue(SelectedDateProperty, date); }
            finally { syncing = false; }
        }

        protected override void OnSelectedDateChanged(SelectionChangedEventArgs e)
        {
            base.OnSelectedDateChanged(e);
            if (syncing)
                return;
            syncing = true;
            try { SetCurrentValue(EditValueProperty, SelectedDate); }
            finally { syncing = false; }
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            UpdateReadOnly();
        }

        private void UpdateReadOnly()
        {
            // PART_TextBox and PART_Button are the template parts WPF's DatePicker documents.
            if (GetTemplateChild("PART_TextBox") is TextBox text)
                text.IsReadOnly = IsReadOnly;
            if (GetTemplateChild("PART_Button") is UIElement button)
                button.IsEnabled = !IsReadOnly;
            if (IsReadOnly)
                SetCurrentValue(IsDropDownOpenProperty, false);
        }
    }

    /// <summary>A WPF TextBox; the grid's default cell editor (so that it is a BaseEdit).</summary>
    public class TextEdit : TextBox, BaseEdit
    {
    }

    /// <summary>
    /// The search box of a grid view (shown in a LookUpEdit's drop-down): a TextBox with NullText, the
    /// hint shown while the box is empty.
    /// </summary>
    public class SearchControl : Decorator
    {
        public static readonly DependencyProperty NullTextProperty = DependencyProperty.Register(
            nameof(NullText), typeof(string), typeof(SearchControl), new PropertyMetadata("Search"));

        private readonly TextBox box = new TextBox();

        public SearchControl()
        {
            var hint = new TextBlock
            {
                IsHitTestVisible = false,
                Foreground = Brushes.Gray,
                Margin = new Thickness(4, 0, 4, 0),
                VerticalAlignment = VerticalAlignment.Center,
            };
            hint.SetBinding(TextBlock.TextProperty, new System.Windows.Data.Binding(nameof(NullText)) { Source = this });
            box.TextChanged += (s, e) =>
            {
                hint.Visibility = box.Text.Length == 0 ? Visibility.Visible : Visibility.Collapsed;
                SearchTextChanged?.Invoke(this, EventArgs.Empty);
            };
            var root = new System.Windows.Controls.Grid();
            root.Children.Add(box);
            root.Children.Add(hint);
            Child = root;
        }

        public string NullText
        {
            get { return (string)GetValue(NullTextProperty); }
            set { SetValue(NullTextProperty, value); }
        }

        internal string SearchText => box.Text;

        internal event EventHandler SearchTextChanged;

        internal void FocusBox() => box.Focus();
    }
}
