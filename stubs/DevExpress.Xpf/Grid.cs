// Stand-in for DevExpress WPF's data grid (GridControl, TableView, GridColumn, GridColumnHeader, RowData,
// the grid menu, the hit info and the event data types): a WPF DataGrid inside a TableView, with only
// the members CymeDor's client uses and its views set.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Markup;
using System.Windows.Media;
using System.Windows.Media.Media3D;
using DevExpress.Xpf.Core.Native;
using DevExpress.Xpf.Editors;

namespace DevExpress.Xpf.Grid
{
    /// <summary>
    /// A grid: ItemsSource, Columns (also its XAML content) and View, the TableView that shows them.
    /// A row handle is a row's index in the view's current (sorted, filtered) order.
    /// </summary>
    [ContentProperty(nameof(Columns))]
    public class GridControl : Decorator
    {
        public static readonly DependencyProperty ItemsSourceProperty = DependencyProperty.Register(
            nameof(ItemsSource), typeof(IEnumerable), typeof(GridControl),
            new PropertyMetadata(null, (d, e) => ((GridControl)d).View?.OnItemsSourceChanged()));

        public static readonly DependencyProperty ViewProperty = DependencyProperty.Register(
            nameof(View), typeof(TableView), typeof(GridControl),
            new PropertyMetadata(null, (d, e) => ((GridControl)d).OnViewChanged((TableView)e.OldValue, (TableView)e.NewValue)));

        private readonly List<GridColumn> logicalColumns = new List<GridColumn>();

        public GridControl()
        {
            Columns = new ObservableCollection<GridColumn>();
            Columns.CollectionChanged += OnColumnsChanged;
            View = new TableView();
        }

        public IEnumerable ItemsSource
        {
            get { return (IEnumerable)GetValue(ItemsSourceProperty); }
            set { SetValue(ItemsSourceProperty, value); }
        }

        public ObservableCollection<GridColumn> Columns { get; }

        /// <summary>The view that shows the rows. A new GridControl has a TableView already.</summary>
        public TableView View
        {
            get { return (TableView)GetValue(ViewProperty); }
            set { SetValue(ViewProperty, value); }
        }

        /// <summary>The item shown in the row with this handle, or null if there is no such row.</summary>
        public object GetRow(int rowHandle) => View?.GetRowItem(rowHandle);

        /// <summary>The view, and the columns: they are logical children so bindings and resources reach them.</summary>
        protected override IEnumerator LogicalChildren
        {
            get
            {
                var children = new List<object>();
                if (Child != null)
                    children.Add(Child);
                children.AddRange(logicalColumns);
                return children.GetEnumerator();
            }
        }

        private void OnViewChanged(TableView oldView, TableView newView)
        {
            oldView?.Detach();
            Child = newView;
            newView?.Attach(this);
        }

        private void OnColumnsChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            foreach (GridColumn gone in logicalColumns.Except(Columns).ToList())
            {
                logicalColumns.Remove(gone);
                RemoveLogicalChild(gone);
            }
            foreach (GridColumn added in Columns.Except(logicalColumns).ToList())
            {
                logicalColumns.Add(added);
                AddLogicalChild(added);
            }
            View?.OnColumnsChanged(e);
        }
    }

    /// <summary>
    /// A column: FieldName names the property of the row item it shows. The cell shows the value as
    /// text, and edits it in a TextEdit, unless CellTemplate or EditTemplate says otherwise.
    /// </summary>
    public class GridColumn : FrameworkContentElement
    {
        public static readonly DependencyProperty FieldNameProperty = DependencyProperty.Register(
            nameof(FieldName), typeof(string), typeof(GridColumn), new PropertyMetadata(null));

        public static readonly DependencyProperty HeaderProperty = DependencyProperty.Register(
            nameof(Header), typeof(object), typeof(GridColumn), new PropertyMetadata(null));

        public string FieldName
        {
            get { return (string)GetValue(FieldNameProperty); }
            set { SetValue(FieldNameProperty, value); }
        }

        /// <summary>The header content; the FieldName is shown while it is null.</summary>
        public object Header
        {
            get { return GetValue(HeaderProperty); }
            set { SetValue(HeaderProperty, value); }
        }

        /// <summary>
        /// The content of a cell that is not being edited. Its DataContext is the row's RowData, so it
        /// binds to <c>Row.SomeField</c>. Null: a TextBlock showing the field's value.
        /// </summary>
        public DataTemplate CellTemplate { get; set; }

        /// <summary>
        /// The editor of a cell that is being edited (DataContext: the row's RowData). The first BaseEdit
        /// in it is the editor reported by TableView.ShownEditor. Null: a TextEdit bound to the field.
        /// </summary>
        public DataTemplate EditTemplate { get; set; }

        internal string BindingPath => string.IsNullOrEmpty(FieldName) ? nameof(RowData.Row) : nameof(RowData.Row) + "." + FieldName;
    }

    /// <summary>The header of a column in a TableView. Its DataContext is its GridColumn.</summary>
    public class GridColumnHeader : ContentControl
    {
        internal GridColumnHeader(GridColumn column)
        {
            Column = column;
            DataContext = column;
            Focusable = false;
            SetBinding(ContentProperty, new Binding(nameof(GridColumn.Header)) { Source = column, TargetNullValue = column.FieldName });
        }

        internal GridColumn Column { get; }
    }

    /// <summary>The DataContext of a row element (and of its cells): Row is the row's item.</summary>
    public class RowData
    {
        internal RowData(object row)
        {
            Row = row;
        }

        public object Row { get; }
    }

    /// <summary>What a point of a TableView is over: InColumnHeader and Column are set over a column header.</summary>
    public class TableViewHitInfo
    {
        internal TableViewHitInfo(GridColumn column)
        {
            Column = column;
        }

        public bool InColumnHeader => Column != null;

        public GridColumn Column { get; }
    }

    /// <summary>The data of TableView.ShowingEditor. Setting Cancel keeps the cell from being edited.</summary>
    public class ShowingEditorEventArgs : CancelEventArgs
    {
        internal ShowingEditorEventArgs(object row)
        {
            Row = row;
        }

        /// <summary>The item of the row whose cell is about to be edited.</summary>
        public object Row { get; }
    }

    /// <summary>The data of TableView.ShownEditor: the editor now shown in a cell of Column.</summary>
    public class EditorEventArgs : EventArgs
    {
        internal EditorEventArgs(BaseEdit editor, GridColumn column)
        {
            Editor = editor;
            Column = column;
        }

        public BaseEdit Editor { get; }

        public GridColumn Column { get; }
    }

    /// <summary>The kind of grid menu being shown. Only column header menus are shown.</summary>
    public enum GridMenuType
    {
        Column,
    }

    /// <summary>The menu being shown and the column it was opened for.</summary>
    public class GridMenuInfo
    {
        internal GridMenuInfo(GridColumn column, GridPopupMenu menu)
        {
            Column = column;
            Menu = menu;
        }

        public GridColumn Column { get; }

        public GridPopupMenu Menu { get; }
    }

    /// <summary>The data of TableView.ShowGridMenu. Handlers add the menu's items to MenuInfo.Menu.Items.</summary>
    public class GridMenuEventArgs : EventArgs
    {
        internal GridMenuEventArgs(GridMenuType menuType, GridMenuInfo menuInfo)
        {
            MenuType = menuType;
            MenuInfo = menuInfo;
        }

        public GridMenuType MenuType { get; }

        public GridMenuInfo MenuInfo { get; }
    }

    /// <summary>The data of TableView.PastingFromClipboard.</summary>
    public class PastingFromClipboardEventArgs : EventArgs
    {
        internal PastingFromClipboardEventArgs()
        {
        }

        /// <summary>Set by a handler that did the paste. (The view has no paste of its own.)</summary>
        public bool Handled { get; set; }
    }

    /// <summary>
    /// The grid menu of a TableView: a WPF ContextMenu. ShowPopup(header) empties it, raises
    /// TableView.ShowGridMenu for the header's column so handlers add items, and opens it at
    /// HorizontalOffset/VerticalOffset from the header if it has items. BarButtonItems added to Items
    /// show as menu items and raise their ItemClick when clicked.
    /// </summary>
    public class GridPopupMenu : ContextMenu
    {
        private readonly TableView view;

        internal GridPopupMenu(TableView view)
        {
            this.view = view;
            Placement = PlacementMode.Relative;
        }

        public void ShowPopup(UIElement placementTarget)
        {
            GridColumn column = view.CalcHitInfo(placementTarget).Column;
            if (column == null)
                return;
            IsOpen = false;
            Items.Clear();
            view.RaiseShowGridMenu(new GridMenuEventArgs(GridMenuType.Column, new GridMenuInfo(column, this)));
            if (Items.Count == 0)
                return;
            // Each BarButtonItem the handlers added becomes a MenuItem showing its Content.
            List<object> added = Items.Cast<object>().ToList();
            Items.Clear();
            foreach (object item in added)
            {
                if (item is Bars.BarButtonItem barItem)
                {
                    var menuItem = new MenuItem { Header = barItem.Content };
                    menuItem.Click += (s, e) => barItem.RaiseItemClick();
                    Items.Add(menuItem);
                }
                else
                {
                    Items.Add(item);
                }
            }
            PlacementTarget = placementTarget;
            IsOpen = true;
        }
    }

    /// <summary>
    /// The view of a GridControl: a WPF DataGrid showing the grid's columns and rows, with the focused
    /// row and column, editing, a grid menu for column headers, and clipboard pasting.
    /// </summary>
    public class TableView : Decorator
    {
        private const int InvalidRowHandle = int.MinValue;

        private readonly DataGrid dataGrid;
        private readonly ObservableCollection<RowData> rows = new ObservableCollection<RowData>();
        private GridControl grid;
        private INotifyCollectionChanged observedSource;

        public TableView()
        {
            SearchControl = new SearchControl { Visibility = Visibility.Collapsed, Margin = new Thickness(0, 0, 0, 2) };
            SearchControl.SearchTextChanged += (s, e) => ApplySearch();
            dataGrid = new DataGrid
            {
                AutoGenerateColumns = false,
                CanUserAddRows = false,
                CanUserDeleteRows = false,
                // A header is an element (GridColumnHeader), which a reorder drag could not show twice.
                CanUserReorderColumns = false,
                // A cell value may be a list (the checked values of a CheckedComboBoxStyleSettings editor), which
                // the DataGrid's sort cannot compare; the client sorts nothing.
                CanUserSortColumns = false,
                SelectionMode = DataGridSelectionMode.Single,
                ItemsSource = rows,
            };
            dataGrid.BeginningEdit += OnBeginningEdit;
            dataGrid.PreparingCellForEdit += OnPreparingCellForEdit;
            // Ctrl+V outside an open editor; an open TextBox editor handles its own paste first.
            dataGrid.CommandBindings.Add(new CommandBinding(ApplicationCommands.Paste, OnPaste, (s, e) => e.CanExecute = true));
            GridMenu = new GridPopupMenu(this);
            var panel = new DockPanel();
            DockPanel.SetDock(SearchControl, Dock.Top);
            panel.Children.Add(SearchControl);
            panel.Children.Add(dataGrid);
            Child = panel;
        }

        /// <summary>Raised before a cell editor opens; Cancel keeps the cell from being edited.</summary>
        public event EventHandler<ShowingEditorEventArgs> ShowingEditor;

        /// <summary>Raised when a cell editor has opened, if the editor is (or holds) a BaseEdit.</summary>
        public event EventHandler<EditorEventArgs> ShownEditor;

        /// <summary>Raised by GridMenu.ShowPopup before the menu opens, to fill it.</summary>
        public event EventHandler<GridMenuEventArgs> ShowGridMenu;

        /// <summary>Raised on Paste (Ctrl+V) while no editor that pastes itself has the focus.</summary>
        public event EventHandler<PastingFromClipboardEventArgs> PastingFromClipboard;

        /// <summary>The handle of the focused row; negative when no row is focused.</summary>
        public int FocusedRowHandle
        {
            get
            {
                object item = dataGrid.CurrentItem ?? dataGrid.SelectedItem;
                int index = item == null ? -1 : dataGrid.Items.IndexOf(item);
                return index < 0 ? InvalidRowHandle : index;
            }
        }

        /// <summary>The column of the focused cell, or null.</summary>
        public GridColumn FocusedColumn => (dataGrid.CurrentColumn as ColumnAdapter)?.Column;

        public GridPopupMenu GridMenu { get; }

        /// <summary>The search box above the rows. It is shown only in a LookUpEdit's drop-down.</summary>
        public SearchControl SearchControl { get; }

        /// <summary>Commits the open cell editor; with <paramref name="force"/>, also ends the row's edit.</summary>
        public bool CommitEditing(bool force)
        {
            bool committed = dataGrid.CommitEdit(DataGridEditingUnit.Cell, true);
            if (force)
                committed &= dataGrid.CommitEdit(DataGridEditingUnit.Row, true);
            return committed;
        }

        /// <summary>Removes the row's item from the grid's ItemsSource (which must be a resizable IList).</summary>
        public void DeleteRow(int rowHandle)
        {
            object item = GetRowItem(rowHandle);
            if (item == null || !(grid?.ItemsSource is IList list) || list.IsReadOnly || list.IsFixedSize)
                return;
            EndEdit();
            list.Remove(item);
            if (!(list is INotifyCollectionChanged))
                RebuildRows();
        }

        /// <summary>Closes the open cell editor, keeping its value.</summary>
        public void CloseEditor() => dataGrid.CommitEdit(DataGridEditingUnit.Cell, true);

        /// <summary>What the element (e.g. a mouse event's OriginalSource) is part of: a column header or not.</summary>
        public TableViewHitInfo CalcHitInfo(DependencyObject d)
        {
            for (DependencyObject current = d; current != null && current != this; current = GetParent(current))
            {
                if (current is GridColumnHeader header)
                    return new TableViewHitInfo(header.Column);
                if (current is DataGridColumnHeader dataGridHeader)
                    return new TableViewHitInfo((dataGridHeader.Column as ColumnAdapter)?.Column);
            }
            return new TableViewHitInfo(null);
        }

        /// <summary>The row's element (its DataContext is the row's RowData), or null if it is not realized.</summary>
        public FrameworkElement GetRowElementByRowHandle(int rowHandle)
        {
            if (rowHandle < 0 || rowHandle >= dataGrid.Items.Count)
                return null;
            return dataGrid.ItemContainerGenerator.ContainerFromIndex(rowHandle) as FrameworkElement;
        }

        internal object GetRowItem(int rowHandle)
        {
            if (rowHandle < 0 || rowHandle >= dataGrid.Items.Count)
                return null;
            return (dataGrid.Items[rowHandle] as RowData)?.Row;
        }

        internal void RaiseShowGridMenu(GridMenuEventArgs e) => ShowGridMenu?.Invoke(this, e);

        internal void Attach(GridControl owner)
        {
            grid = owner;
            OnColumnsChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
            OnItemsSourceChanged();
        }

        internal void Detach()
        {
            EndEdit();
            Observe(null);
            grid = null;
            dataGrid.Columns.Clear();
            rows.Clear();
        }

        /// <summary>A read-only view with the search box shown; a click or Enter on a row chooses its item.</summary>
        internal void UseForLookUp(Action<object> chooseRow)
        {
            dataGrid.IsReadOnly = true;
            dataGrid.HeadersVisibility = DataGridHeadersVisibility.Column;
            SearchControl.Visibility = Visibility.Visible;
            dataGrid.PreviewMouseLeftButtonUp += (s, e) =>
            {
                for (var current = e.OriginalSource as DependencyObject; current != null && current != dataGrid; current = GetParent(current))
                {
                    if (current is DataGridRow row && row.Item is RowData data)
                    {
                        chooseRow(data.Row);
                        return;
                    }
                }
            };
            dataGrid.PreviewKeyDown += (s, e) =>
            {
                if (e.Key == Key.Enter && dataGrid.CurrentItem is RowData data)
                {
                    chooseRow(data.Row);
                    e.Handled = true;
                }
            };
        }

        internal void OnColumnsChanged(NotifyCollectionChangedEventArgs e)
        {
            EndEdit();
            if (grid == null)
                return;
            if (e.Action == NotifyCollectionChangedAction.Add && e.NewStartingIndex >= 0 && e.NewStartingIndex <= dataGrid.Columns.Count)
            {
                for (int i = 0; i < e.NewItems.Count; i++)
                    dataGrid.Columns.Insert(e.NewStartingIndex + i, new ColumnAdapter((GridColumn)e.NewItems[i]));
                return;
            }
            dataGrid.Columns.Clear();
            foreach (GridColumn column in grid.Columns)
                dataGrid.Columns.Add(new ColumnAdapter(column));
        }

        internal void OnItemsSourceChanged()
        {
            Observe(grid?.ItemsSource as INotifyCollectionChanged);
            RebuildRows();
        }

        private void Observe(INotifyCollectionChanged source)
        {
            if (observedSource != null)
                observedSource.CollectionChanged -= OnSourceCollectionChanged;
            observedSource = source;
            if (source != null)
                source.CollectionChanged += OnSourceCollectionChanged;
        }

        private void OnSourceCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (!Dispatcher.CheckAccess())
            {
                Dispatcher.Invoke(() => OnSourceCollectionChanged(sender, e));
                return;
            }
            EndEdit();
            if (e.Action == NotifyCollectionChangedAction.Add && e.NewStartingIndex >= 0 && e.NewStartingIndex <= rows.Count)
            {
                for (int i = 0; i < e.NewItems.Count; i++)
                    rows.Insert(e.NewStartingIndex + i, new RowData(e.NewItems[i]));
            }
            else if (e.Action == NotifyCollectionChangedAction.Remove && e.OldStartingIndex >= 0 && e.OldStartingIndex + e.OldItems.Count <= rows.Count)
            {
                for (int i = 0; i < e.OldItems.Count; i++)
                    rows.RemoveAt(e.OldStartingIndex);
            }
            else
            {
                RebuildRows();
            }
        }

        private void RebuildRows()
        {
            EndEdit();
            rows.Clear();
            if (grid?.ItemsSource == null)
                return;
            foreach (object item in grid.ItemsSource)
                rows.Add(new RowData(item));
        }

        private void EndEdit()
        {
            if (!dataGrid.CommitEdit(DataGridEditingUnit.Row, true))
                dataGrid.CancelEdit(DataGridEditingUnit.Row);
        }

        private void ApplySearch()
        {
            EndEdit();
            string text = SearchControl.SearchText;
            if (string.IsNullOrEmpty(text) || grid == null)
            {
                dataGrid.Items.Filter = null;
                return;
            }
            List<string> fields = grid.Columns.Select(c => c.FieldName).ToList();
            dataGrid.Items.Filter = o => o is RowData row && fields.Any(field =>
                (Convert.ToString(FieldAccessor.GetValue(row.Row, field)) ?? string.Empty)
                    .IndexOf(text, StringComparison.CurrentCultureIgnoreCase) >= 0);
        }

        private void OnBeginningEdit(object sender, DataGridBeginningEditEventArgs e)
        {
            var args = new ShowingEditorEventArgs((e.Row.Item as RowData)?.Row);
            ShowingEditor?.Invoke(this, args);
            if (args.Cancel)
                e.Cancel = true;
        }

        private void OnPreparingCellForEdit(object sender, DataGridPreparingCellForEditEventArgs e)
        {
            var editor = e.EditingElement as BaseEdit
                ?? LayoutHelper.FindElement(e.EditingElement, el => el is BaseEdit) as BaseEdit;
            if (editor != null)
                ShownEditor?.Invoke(this, new EditorEventArgs(editor, (e.Column as ColumnAdapter)?.Column));
        }

        private void OnPaste(object sender, ExecutedRoutedEventArgs e)
        {
            PastingFromClipboard?.Invoke(this, new PastingFromClipboardEventArgs());
            e.Handled = true;
        }

        private static DependencyObject GetParent(DependencyObject d)
        {
            DependencyObject parent = d is Visual || d is Visual3D ? VisualTreeHelper.GetParent(d) : null;
            return parent ?? LogicalTreeHelper.GetParent(d);
        }
    }

    /// <summary>The DataGrid column that shows a GridColumn.</summary>
    internal sealed class ColumnAdapter : DataGridColumn
    {
        internal ColumnAdapter(GridColumn column)
        {
            Column = column;
            Header = new GridColumnHeader(column);
            SortMemberPath = column.BindingPath;
        }

        internal GridColumn Column { get; }

        protected override FrameworkElement GenerateElement(DataGridCell cell, object dataItem)
        {
            if (Column.CellTemplate?.LoadContent() is FrameworkElement content)
                return content;
            var text = new TextBlock { Margin = new Thickness(2, 0, 2, 0), VerticalAlignment = VerticalAlignment.Center };
            text.SetBinding(TextBlock.TextProperty, new Binding(Column.BindingPath) { Mode = BindingMode.OneWay });
            return text;
        }

        protected override FrameworkElement GenerateEditingElement(DataGridCell cell, object dataItem)
        {
            if (Column.EditTemplate?.LoadContent() is FrameworkElement editor)
                return editor;
            var text = new TextEdit { BorderThickness = new Thickness(0), Padding = new Thickness(0) };
            text.SetBinding(TextBox.TextProperty, new Binding(Column.BindingPath)
            {
                Mode = string.IsNullOrEmpty(Column.FieldName) ? BindingMode.OneWay : BindingMode.TwoWay,
                UpdateSourceTrigger = UpdateSourceTrigger.Explicit,
            });
            return text;
        }

        protected override object PrepareCellForEdit(FrameworkElement editingElement, RoutedEventArgs editingEventArgs)
        {
            FrameworkElement target = LayoutHelper.FindElement(editingElement, el => el.Focusable) ?? editingElement;
            target.Focus();
            (target as TextBox)?.SelectAll();
            return null;
        }

        protected override bool CommitCellEdit(FrameworkElement editingElement)
        {
            // The default TextEdit writes its value only here, so Esc (cancel) leaves the item unchanged.
            if (editingElement is TextEdit text)
                BindingOperations.GetBindingExpression(text, TextBox.TextProperty)?.UpdateSource();
            return base.CommitCellEdit(editingElement);
        }
    }

    /// <summary>Reads a property path ("A" or "A.B") of an item by reflection; an empty path is the item.</summary>
    internal static class FieldAccessor
    {
        internal static object GetValue(object item, string path)
        {
            if (string.IsNullOrEmpty(path))
                return item;
            foreach (string part in path.Split('.'))
            {
                if (item == null)
                    return null;
                var property = item.GetType().GetProperty(part);
                if (property == null)
                    return null;
                item = property.GetValue(item);
            }
            return item;
        }
    }
}
