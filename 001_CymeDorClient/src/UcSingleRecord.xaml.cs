/*
 * Edits one record's detail rows in a DevExpress grid bound to the RecordInfoViewModel taken from
 * DataContext. Handlers add and delete rows, and they block editing and pasting on rows whose
 * review status locks them. Deletes, size-type changes and unit choices go to the view model
 * through the MvvmLight Messenger, keyed by StringKey tokens. Pasted clipboard text flows
 * SetDataFromExcel → SetRowData → GetCellValue, which places each tab-separated value into the
 * column at the matching offset from the focused cell and turns dictionary names into codes,
 * sizes, dates or flags. Right-clicking a column header opens the grid menu, and
 * TableView_ShowGridMenu adds unit choices to it based on the column-name prefix.
 */
using DevExpress.Xpf.Core.Native;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Grid.LookUp;
using GalaSoft.MvvmLight.Messaging;
using CymeDor.Client.ViewModel;
using CymeDor.Common;
using CymeDor.Entity;
using CymeDor.Services;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace CymeDor.Client
{
    /// <summary>
    /// UcSingleRecord.xaml 的交互逻辑 
    /// </summary>
    public partial class UcSingleRecord : UserControl
    {
        /// <summary>
        /// Supplies the unit dictionaries that TableView_ShowGridMenu puts into the column menu. It
        /// is created once per control and queried each time a column menu opens.
        /// </summary>
        private CommonDataService menuService = Utility.CreateInstance<CommonDataService>();

        public UcSingleRecord()
        {
            InitializeComponent();
            // Sizes the control to the desktop work area, which is the screen minus the taskbar.
            Rect workArea = SystemParameters.WorkArea;
            Width = workArea.Width;
            Height = workArea.Height;
            // The final true makes the focus handler run even for focus events that a child
            // element has already marked handled.
            EventManager.RegisterClassHandler(typeof(UcSingleRecord), PreviewGotKeyboardFocusEvent, new KeyboardFocusChangedEventHandler(ClientHelper.OnPreviewGotKeyboardFocus), true);
        }

        /// <summary>
        /// When Delete or Backspace is released in a ComboBoxEdit or LookUpEdit, its selection is
        /// cleared, so the bound value becomes null instead of keeping the last chosen item.
        /// </summary>
        private void UIElement_OnPreviewKeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Delete || e.Key == Key.Back)
            {
                if (sender is ComboBoxEdit cbox && string.IsNullOrEmpty(cbox.DisplayText))
                {
                    cbox.SelectedItem = null;
                }
                else if (sender is ComboBoxEdit edit)
                {
                    edit.SelectedItem = null;
                }
                else if (sender is LookUpEdit lookUpEdit)
                {
                    lookUpEdit.SelectedItem = null;
                }
            }
        }

        /// <summary>
        /// Appends a blank detail row to the bound collection, and the grid shows it through
        /// binding. The new row takes the record's current bit size type so that it matches the
        /// size column header.
        /// </summary>
        private void AddItem(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            RecordInfoViewModel vm = DataContext as RecordInfoViewModel;
            if (vm == null)
            {
                return;
            }
            // 新明细取记录当前的钻头尺寸类型
            vm.SingleWellDetails.Add(new ClientSingleWellDetail { BitSizeType = vm.SingleWellInfo.CurrentBitSizeType });
            // Commits any open cell editor so that a half-typed value is written to its row.
            TableView.CommitEditing(true);
        }

        /// <summary>
        /// Chooses a deletion path from the focused row. With no view model or no rows it does
        /// nothing. With no focused data row it deletes the row at handle Count - 1, for example
        /// handle 2 when there are three rows. Rows already saved (SysNo &gt; 0) are removed
        /// through the view model after confirmation. Unsaved rows are removed from the grid
        /// directly.
        /// </summary>
        private void DeletItem(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            RecordInfoViewModel vm = DataContext as RecordInfoViewModel;
            if (vm == null)
            {
                return;
            }

            if (!vm.SingleWellDetails.Any())
            {
                return;
            }
            int rowHandle = TableView.FocusedRowHandle;
            if (rowHandle < 0)
            {
                rowHandle = vm.SingleWellDetails.Count > 0 ? vm.SingleWellDetails.Count - 1 : 0;
                TableView.DeleteRow(rowHandle);
                return;
            }

            // The row element can be null when the row has no visual element. In that case the row
            // is deleted directly, without the SysNo check.
            var cell = grid.View.GetRowElementByRowHandle(rowHandle);
            if (cell != null)
            {
                var row = (cell.DataContext as RowData)?.Row as ClientSingleWellDetail;
                if (row != null)
                {
                    if (row.SysNo > 0)
                    {
                        var result = MessageBox.Show(ClientHelper.GetResourceValue("ConfirmDeletion"), ClientHelper.GetResourceValue("DeleteConfirm"), MessageBoxButton.OKCancel);
                        if (result == MessageBoxResult.OK)
                        {
                            // The delete request is sent before the reload request, so the reload
                            // reflects the deletion. The reload message uses ReloadRecords as both
                            // its content and its token.
                            Messenger.Default.Send(row, StringKey.DeleteDetailBySysno);
                            Messenger.Default.Send(StringKey.ReloadRecords, StringKey.ReloadRecords);
                        }
                    }
                    else
                    {
                        TableView.DeleteRow(rowHandle);
                    }
                }
            }
            else
            {
                TableView.DeleteRow(rowHandle);
            }
        }

        /// <summary>
        /// 保存前提交正在编辑的单元格（其值只在提交时写入明细），再执行保存命令
        /// </summary>
        private void BtnSave_OnClick(object sender, RoutedEventArgs e)
        {
            TableView.CommitEditing(true);
        }

        /// <summary>
        /// 关闭前执行取消命令：清空记录并重新显示首页（加载记录时隐藏了首页）
        /// </summary>
        private void BtnClose_OnClick(object sender, RoutedEventArgs e)
        {
            (DataContext as RecordInfoViewModel)?.BtnCancelCmd.Execute(null);
        }

        /// <summary>
        /// Editors open only on detail rows. For any other row the open editor is closed.
        /// </summary>
        private void TableView_OnShowingEditor(object sender, ShowingEditorEventArgs e)
        {
            if (e.Row is ClientSingleWellDetail row)
            {
                // A row with no review status, or one that is Fail or WaitSubmit, stays
                // editable. Any other status blocks the editor.
                e.Cancel = row.AuditStatus.HasValue && row.AuditStatus != EAuditStatus.Fail && row.AuditStatus != EAuditStatus.WaitSubmit;
            }
            else
                TableView.CloseEditor();
        }

        /// <summary>
        /// 切换记录的钻头尺寸类型（加载记录时由绑定选中）：通知视图模型转换明细，钻头尺寸列标题随之更新
        /// </summary>
        private void SizeType_OnSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // The pattern match lets only an EBitSizeType value through, so a cleared selection
            // sends nothing.
            if (((ComboBox)sender).SelectedValue is EBitSizeType sizeType)
            {
                Messenger.Default.Send(sizeType, StringKey.CheckSizeType);
                // The temporary detail only carries the chosen size type into SetColBitSizeType.
                // It is never added to the grid.
                SetColBitSizeType(new ClientSingleWellDetail { BitSizeType = sizeType });
            }
        }

        /// <summary>
        /// Sets the bit size column header from resources. With no row it uses the current user's
        /// size type. Metric gives the metric label, and any other value gives the inch label.
        /// </summary>
        private void SetColBitSizeType(ClientSingleWellDetail row = null)
        {
            string result = string.Empty;
            if (row == null)
            {
                result = GlobalUser.CurrentUser.BitSizeType == EBitSizeType.Metric ? ClientHelper.GetResourceValue("BtnMetric") : ClientHelper.GetResourceValue("BtnInch");
            }
            else
            {
                result = row.BitSizeType == EBitSizeType.Metric ? ClientHelper.GetResourceValue("BtnMetric") : ClientHelper.GetResourceValue("BtnInch");
            }
            colBitSize.Header = result;
        }

        /// <summary>
        /// 根据右键获得grid列头信息
        /// 原先方案是 通过BasedEdit=EditorShowMode.MouseUp 右键显示表格菜单，
        /// 现在是关闭表格菜单，通过右键直接弹出该菜单，确定点击弹出菜单也是同时和右键
        /// 所有问题在于已经关闭grid的表格菜单，无法通过事件中获取表头信息，就只能动用dispatcher的方式执行，
        /// </summary>
        private void OnPreviewMouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Reports only right clicks that land on a column header. Clicks on cells or empty
            // space open no menu.
            TableViewHitInfo hitInfo = TableView.CalcHitInfo((DependencyObject)e.OriginalSource);
            if (hitInfo.InColumnHeader)
            {
                // Finds the header element whose DataContext is the hit column, so the popup can
                // be placed relative to that element.
                var columnHeader = LayoutHelper.FindElement(TableView, el => el is GridColumnHeader && (GridColumn)el.DataContext == hitInfo.Column) as GridColumnHeader;
                if (columnHeader != null)
                {
                    Dispatcher.BeginInvoke(new Action(() =>
                    {
                        // The click position is read relative to the header, so the offsets below
                        // place the menu at the pointer.
                        var point = e.GetPosition(columnHeader);
                        TableView.GridMenu.VerticalOffset = point.Y;
                        TableView.GridMenu.HorizontalOffset = point.X;
                        TableView.GridMenu.ShowPopup(columnHeader);
                    }), System.Windows.Threading.DispatcherPriority.Loaded);
                }
            }
        }

        /// <summary>
        /// Appends unit choices to a column's menu when the field name starts with a known prefix.
        /// Matching ignores case and uses the current culture. Each prefix is checked separately,
        /// so a name that matches several prefixes gets the items of each.
        /// </summary>
        private void TableView_ShowGridMenu(object sender, GridMenuEventArgs e)
        {
            if (e.MenuType == GridMenuType.Column)
            {
                if (e.MenuInfo.Column.FieldName.StartsWith("FlowRate", StringComparison.CurrentCultureIgnoreCase))
                {
                    var type = ECenterDictType.FlowRateUnit;
                    var items = menuService.GetFlowRateUnit();
                    SetMenuItem(type, e, items);
                }
                if (e.MenuInfo.Column.FieldName.StartsWith("Spp", StringComparison.CurrentCultureIgnoreCase))
                {
                    var type = ECenterDictType.SppUnit;
                    var items = menuService.GetSppUnit();
                    SetMenuItem(type, e, items);
                }
                if (e.MenuInfo.Column.FieldName.StartsWith("Torque", StringComparison.CurrentCultureIgnoreCase))
                {
                    var type = ECenterDictType.TorqueUnit;
                    var items = menuService.GetTorqueUnit();
                    SetMenuItem(type, e, items);
                }
                if (e.MenuInfo.Column.FieldName.StartsWith("WOB", StringComparison.CurrentCultureIgnoreCase))
                {
                    var type = ECenterDictType.WobUnit;
                    var items = menuService.GetWobUnit();
                    SetMenuItem(type, e, items);
                }
                // All five depth-style prefixes (MDIn, MDOut, Interval, TVDIn, TVDOut) share one
                // list from GetMdUnit, and all of them are reported as MdInUnit.
                if (e.MenuInfo.Column.FieldName.StartsWith("MDIn", StringComparison.CurrentCultureIgnoreCase) || e.MenuInfo.Column.FieldName.StartsWith("MDOut", StringComparison.CurrentCultureIgnoreCase) || e.MenuInfo.Column.FieldName.StartsWith("Interval", StringComparison.CurrentCultureIgnoreCase) || e.MenuInfo.Column.FieldName.StartsWith("TVDIn", StringComparison.CurrentCultureIgnoreCase) || e.MenuInfo.Column.FieldName.StartsWith("TVDOut", StringComparison.CurrentCultureIgnoreCase))
                {
                    var type = ECenterDictType.MdInUnit;
                    var items = menuService.GetMdUnit();
                    SetMenuItem(type, e, items);
                }
                if (e.MenuInfo.Column.FieldName.StartsWith("Rop", StringComparison.CurrentCultureIgnoreCase))
                {
                    var type = ECenterDictType.RopUnit;
                    var items = menuService.GetRopUnit();
                    SetMenuItem(type, e, items);
                }

                if (e.MenuInfo.Column.FieldName.StartsWith("Mw", StringComparison.CurrentCultureIgnoreCase))
                {
                    var type = ECenterDictType.MWUnit;
                    var items = menuService.GetMWUnit();
                    SetMenuItem(type, e, items);
                }
            }
        }

        /// <summary>
        /// Adds one menu button per dictionary entry, labelled with its ChineseName, after the
        /// menu's existing items. A click sends the column's unit type together with that entry on
        /// the SelectedUnitType token. Each click handler captures its own entry.
        /// </summary>
        private void SetMenuItem(ECenterDictType unitType, GridMenuEventArgs arg, List<CenterDict> items)
        {
            items.ForEach(item =>
            {
                var barItem = new DevExpress.Xpf.Bars.BarButtonItem() { Content = item.ChineseName, Tag = item };
                barItem.ItemClick += (sender, e) =>
                {
                    var unitTypeInfo = new UnitTypeInfo() { UnitType = unitType, Data = item };
                    Messenger.Default.Send(unitTypeInfo, StringKey.SelectedUnitType);
                };
                arg.MenuInfo.Menu.Items.Add(barItem);
            });
        }

        /// <summary>
        /// Line i of the clipboard goes to grid row focusedRowHandle + i. For example, with handle
        /// 2 and three lines, rows 2, 3 and 4 are written. A skipped line still uses up its offset.
        /// Past the last row, grid.GetRow returns null, so a new detail with the record's current
        /// size type is created and appended.
        /// </summary>
        private void SetRowData(string[] clipData, int startColumnIndex, RecordInfoViewModel dataContent)
        {
            int focusedRowHandle = TableView.FocusedRowHandle;
            for (int i = 0; i < clipData.Length; i++)
            {
                string cellValue = clipData[i];
                // Splitting "a\tb\r\nc\td\r\n" on '\r' gives "a\tb", "\nc\td" and "\n". The lone
                // "\n" left after the final line break is skipped here.
                if (cellValue == "\n")
                {
                    continue;
                }
                var strCells = cellValue.Split('\t');
                var cols = strCells.Length;
                if (cols <= 0)
                {
                    return;
                }
                object row = grid.GetRow(focusedRowHandle + i);
                var isNewRow = false;
                if (row == null)
                {
                    row = Activator.CreateInstance(typeof(ClientSingleWellDetail));
                    ((ClientSingleWellDetail)row).BitSizeType = dataContent.SingleWellInfo.CurrentBitSizeType;
                    isNewRow = true;
                }
                else if ((row as ClientSingleWellDetail)?.AuditStatus is EAuditStatus status && status != EAuditStatus.Fail && status != EAuditStatus.WaitSubmit)
                {
                    // A row under review or approved is locked, as in SetDataFromExcel, and keeps
                    // its values; the line meant for it is skipped.
                    continue;
                }

                // Value k goes to grid.Columns[startColumnIndex + k], by position in the Columns
                // collection. Values beyond the last column are dropped.
                for (int k = 0; k < cols; k++)
                {
                    if (startColumnIndex + k < 0 || startColumnIndex + k >= grid.Columns.Count)
                        break;
                    //获取列名
                    var filedName = grid.Columns[startColumnIndex + k].FieldName;
                    // Trim() also removes the leading '\n' that every line after the first keeps
                    // from the '\r'-only split.
                    var cellVal = strCells[k].Trim().Trim('\n');

                    //设置数据
                    var v = GetCellValue(filedName, cellVal, dataContent);
                    // Properties are found by reflection from the column's field name. Every
                    // string-typed property gets CellValue first, and the typed results below then
                    // set their own values.
                    var prop = row.GetType().GetProperty(filedName);
                    if (prop != null && prop.PropertyType == typeof(string))
                    {
                        prop.SetValue(row, v.CellValue);
                    }

                    if (v.RowSizeType != null)
                    {
                        // For a bit size, the property receives the entry's DictCode, and
                        // SelectedSizeType receives the entry itself.
                        prop.SetValue(row, v.RowSizeType.DictCode);
                        row.GetType().GetProperty("SelectedSizeType").SetValue(row, v.RowSizeType);
                    }
                    else if (v.LOC != null)
                    {
                        if (prop != null)
                        {
                            prop.SetValue(row, v.LOC);
                        }
                    }
                    else if (v.Date != null)
                    {
                        if (prop != null)
                        {
                            prop.SetValue(row, v.Date);
                        }
                    }
                    else if (v.IsSelected != null)
                    {
                        if (prop != null)
                        {
                            prop.SetValue(row, v.IsSelected);
                        }
                    }
                }

                // A new row is added only after all its cells are filled, so the collection never
                // holds it half-populated.
                if (isNewRow)
                {
                    dataContent.SingleWellDetails.Add(row as ClientSingleWellDetail);
                }
            }
        }

        /// <summary>
        /// Returns one more than the largest integer Code and ignores codes that are not numbers.
        /// For example, codes "3", "x" and "7" give 8, and an empty collection gives 1.
        /// </summary>
        private static int GetMaxCode(ObservableCollection<ClientSingleWellDetail> items)
        {
            int maxCode = 0;
            foreach (var item in items)
            {
                int outCode = 0;
                if (int.TryParse(item.Code, out outCode))
                {
                    maxCode = maxCode >= outCode ? maxCode : outCode;
                }
            }
            return maxCode + 1;
        }
        /// <summary>
        /// Turns pasted text into a typed result for the given column. Dictionary columns resolve
        /// the text through the view model's GetCodeByName with that column's list. Only OBitDullL
        /// and OBitDullOC pass true as the last argument. Columns not listed keep the raw text in
        /// CellValue.
        /// </summary>
        private CellData GetCellValue(string filedName, string cellValue, RecordInfoViewModel dataContent)
        {
            var result = new CellData();
            switch (filedName)
            {
                case "RunType":
                    result = dataContent.GetCodeByName(cellValue, dataContent.RunTypes, false);
                    break;

                case "BitSize":
                    // Accepts a size written in either inch or metric form, but only on an exact
                    // string match. If nothing matches, RowSizeType stays null.
                    var size = dataContent.SizeDicts.FirstOrDefault(b =>
                {
                    return b.InchSize == cellValue || b.MetricSize == cellValue;
                });
                    if (size != null)
                        result.RowSizeType = size.Clone() as CenterSingleWellSizeDict;
                    break;

                case "MFG":
                    result = dataContent.GetCodeByName(cellValue, dataContent.MfgItems.ToList(), false);
                    break;

                case "MudType":
                    result = dataContent.GetCodeByName(cellValue, dataContent.MudCategory.ToList(), false);
                    break;

                case "BitDullI":
                    result = dataContent.GetCodeByName(cellValue, dataContent.BitDullListI.ToList(), false);
                    break;

                case "BitDullO":
                    result = dataContent.GetCodeByName(cellValue, dataContent.BitDullListO.ToList(), false);
                    break;

                case "BitDullD":
                    result = dataContent.GetCodeByName(cellValue, dataContent.BitDullListD.ToList(), false);
                    break;

                case "OBitDullL":
                    result = dataContent.GetCodeByName(cellValue, dataContent.BitDullListL.ToList(), true);
                    break;

                case "OBitDullOC":
                    result = dataContent.GetCodeByName(cellValue, dataContent.BitDullListOC.ToList(), true);
                    break;

                case "BitDullB":
                    result = dataContent.GetCodeByName(cellValue, dataContent.BitDullListB.ToList(), false);
                    break;

                case "BitDullG":
                    result = dataContent.GetCodeByName(cellValue, dataContent.BitDullListG.ToList(), false);
                    break;

                case "BitDullRP":
                    result = dataContent.GetCodeByName(cellValue, dataContent.BitDullListRP.ToList(), false);
                    break;

                case "DriveType":
                    result = dataContent.GetCodeByName(cellValue, dataContent.DriverTypes.ToList(), false);
                    break;

                case "DriveMFG":
                    result = dataContent.GetCodeByName(cellValue, dataContent.Drivetypecompanys.ToList(), false);
                    break;

                case "RunDate":
                    // DateTime.TryParse follows the current culture. Text it cannot parse leaves
                    // Date null, so the date is not written.
                    if (DateTime.TryParse(cellValue, out var date))
                        result.Date = date;
                    break;

                case "DrilledShoe":
                    result.IsSelected = IsChecked(cellValue);
                    break;

                case "TightHole":
                    result.IsSelected = IsChecked(cellValue);
                    break;

                case "TrialTest":
                    result.IsSelected = IsChecked(cellValue);
                    break;

                default:
                    result.CellValue = cellValue;
                    break;
            }

            return result;
        }

        private bool IsChecked(string val)
        {
            // Any non-empty text other than "0", "FALSE" or "N" (in any case) counts as checked.
            // For example, "1", "Y" and "TRUE" set the flag.
            return !string.IsNullOrEmpty(val) && !new[] { "0", "FALSE", "N" }.Contains(val.ToUpperInvariant());
        }

        /// <summary>
        /// 从excel复制数据绑定时校验是否存在只读列
        /// </summary>
        /// <param name="e">The <see cref="PastingFromClipboardEventArgs"/> instance containing the event data.</param>
        private void SetDataFromExcel(object sender, PastingFromClipboardEventArgs e)
        {
            RecordInfoViewModel vm = DataContext as RecordInfoViewModel;
            if (vm == null)
            {
                return;
            }

            var row = grid.GetRow(TableView.FocusedRowHandle) as ClientSingleWellDetail;
            // Pasting is refused when the focused row has a review status other than Fail or
            // WaitSubmit. This uses the same rule as TableView_OnShowingEditor. SetRowData skips
            // the rows below it that the same rule locks.
            if (row != null && row.AuditStatus.HasValue && row.AuditStatus != EAuditStatus.Fail && row.AuditStatus != EAuditStatus.WaitSubmit)
            {
                return;
            }

            //获取剪贴板的内容，只能是文本内容
            string cell = Clipboard.GetText();
            if (string.IsNullOrWhiteSpace(cell))
            {
                return;
            }

            var rows = cell.Split(new char[] { '\r' }, StringSplitOptions.RemoveEmptyEntries);
            if (rows.Length == 0)
            {
                return;
            }

            var cols = rows[0].Split('\t');
            if (cols.Length <= 0)
            {
                return;
            }

            //获取focued RowHandle ColumnIndex
            var startColumnIndex = grid.Columns.IndexOf(TableView.FocusedColumn);
            SetRowData(rows, startColumnIndex, vm);

            // The view model is updated, open edits are committed, and then the event is marked
            // handled, so the grid's own paste does not also write the clipboard.
            TableView.CommitEditing(true);
            e.Handled = true;
        }

        private void TableView_OnShownEditor(object sender, EditorEventArgs e)
        {
            // A read-only RunType combo box loses its buttons and mouse-wheel spinning, so its
            // value cannot be changed by clicking or scrolling.
            bool isReadOnly = ((BaseEdit)e.Editor).IsReadOnly;
            if (e.Column.FieldName == "RunType" && isReadOnly)
            {
                ComboBoxEdit comboBoxEdit = (ComboBoxEdit)e.Editor;
                comboBoxEdit.ShowEditorButtons = false;
                comboBoxEdit.AllowSpinOnMouseWheel = false;
            }
        }

        private void PopupBaseEdit_OnPopupOpened(object sender, RoutedEventArgs e)
        {
            // Only LookUpEdit popups are adjusted, and other senders are ignored.
            LookUpEdit lookUpEdit = sender as LookUpEdit;
            if (lookUpEdit != null)
            {
                //解决查询搜索控件显示空文本时不显示Null文本问题
                lookUpEdit.GetGridControl().View.SearchControl.NullText = "";
            }
        }
    }
}
