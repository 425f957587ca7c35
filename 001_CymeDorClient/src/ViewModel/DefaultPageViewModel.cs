/*
 * Backs a WPF page with three lists (ClientWellName rows, ClientFineDrill rows and
 * ClientSingleWell records), plus a CenterWellName dropdown and an audit-status dropdown that
 * filter the record list. The constructor registers Messenger handlers and then, when a user code
 * is set, runs every query on a background task and assigns the results on the UI thread; with no
 * user code it opens the system-settings dialog instead. The first instance built is kept in a
 * static field, and the static delete command works through it: it picks the checked rows of one
 * list, asks for confirmation, deletes, and reloads that list. Row clicks open edit dialogs
 * through DialogHost, and an upload message hands checked rows that are still WaitSubmit to an
 * upload dialog.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using MaterialDesignThemes.Wpf;
using CymeDor.Client.UserControls;
using CymeDor.Common;
using CymeDor.Entity;
using CymeDor.Services;

namespace CymeDor.Client.ViewModel
{
    public class DefaultPageViewModel : ClientViewModel
    {
        static DefaultPageViewModel instance;

        #region 初始化行数据

        /// <summary>
        /// 井名列表
        /// </summary>
        ObservableCollection<CenterWellName> wells;
        public ObservableCollection<CenterWellName> Wells
        {
            get { return wells; }
            set
            {
                if (wells != value)
                {
                    wells = value;
                    RaisePropertyChanged("Wells");
                }
            }
        }

        /// <summary>
        /// 井的选中项
        /// </summary>
        private CenterWellName selectedWell = new CenterWellName();

        public CenterWellName SelectedWell
        {
            get { return selectedWell; }
            set
            {
                // A null pushed by the view is ignored, so the previous selection stays, and so
                // does the well code that later searches filter on.
                if (selectedWell != value && value != null)
                {
                    selectedWell = value;
                    RaisePropertyChanged("SelectedWell");
                }
            }
        }
        /// <summary>
        /// 单井的选中项
        /// </summary>
        private ClientSingleWell selectedSingleWell = new ClientSingleWell();
        /// <summary>
        /// Starts as a fresh object rather than a row of the list, so it is non-null before any row
        /// is chosen. BtnCommentCmd's null check only stops the command after the view sets this to
        /// null.
        /// </summary>
        public ClientSingleWell SelectedSingleWell
        {
            get { return this.selectedSingleWell; }
            set
            {
                if (this.selectedSingleWell != value)
                {
                    this.selectedSingleWell = value;
                    this.RaisePropertyChanged("SelectedSingleWell");
                }
            }
        }

        /// <summary>
        /// 微钻井列表选中行
        /// </summary>
        private ClientFineDrill selectedDrillingRow;

        public ClientFineDrill SelectedDrillingRow
        {
            get { return selectedDrillingRow; }
            set
            {
                if (selectedDrillingRow != value)
                {
                    selectedDrillingRow = value;
                    RaisePropertyChanged("SelectedDrillingRow");
                }
            }
        }

        /// <summary>
        /// 井信息列表选中行
        /// </summary>
        private ClientWellName selectedWellItemRow;

        public ClientWellName SelectedWellitemRow
        {
            get { return selectedWellItemRow; }
            set
            {
                if (selectedWellItemRow != value)
                {
                    selectedWellItemRow = value;
                    RaisePropertyChanged("SelectedWellitemRow");
                }
            }
        }

        /// <summary>
        /// 状态列表
        /// </summary>
        List<ClientDict> auditStatus;

        public List<ClientDict> AuditStatus
        {
            get { return auditStatus; }
            set
            {
                if (auditStatus != value)
                {
                    auditStatus = value;
                    RaisePropertyChanged("AuditStatus");
                }
            }
        }

        /// <summary>
        /// 井数据
        /// </summary>
        public WellData WellData
        {
            get { return wellData; }
            set
            {
                wellData = value;
                RaisePropertyChanged("WellData");
            }
        }

        /// <summary>
        /// 记录数据信息
        /// </summary>
        public SingleWellData SingleWellData
        {
            get { return singleWellData; }
            set
            {
                singleWellData = value;
                RaisePropertyChanged("SingleWellData");
            }
        }

        /// <summary>
        /// 小钻头数据
        /// </summary>
        public DrillingBitData DrillingBitData
        {
            get { return drillingBitData; }
            set
            {
                drillingBitData = value;
                RaisePropertyChanged("DrillingBitData");
            }
        }

        /// <summary>
        /// 选择的状态
        /// </summary>
        private ClientDict selectedAudit;

        /// <summary>
        /// Unlike the other selection properties, this setter raises PropertyChanged on every
        /// assignment, even when the value is unchanged.
        /// </summary>
        public ClientDict SelectedAuditStatus
        {
            get
            {
                return this.selectedAudit;
            }
            set
            {
                selectedAudit = null;
                this.selectedAudit = value;
                this.RaisePropertyChanged("SelectedAuditStatus");
            }
        }

        #endregion

        /// <summary>
        /// 井信息数据
        /// </summary>
        private WellData wellData = new WellData();

        /// <summary>
        /// 基础数据
        /// </summary>
        private SingleWellData singleWellData = new SingleWellData();

        /// <summary>
        /// 小钻头列表
        /// </summary>
        private DrillingBitData drillingBitData = new DrillingBitData();

        /// <summary>
        /// 初始化视图模式
        /// </summary>
        public DefaultPageViewModel()
        {
            // Handlers are registered before the initial load starts. A reload message that
            // arrives while the background query runs is handled, but the load's continuation then
            // replaces the lists with its own results.
            RegisterMessage();
            LoadData();
        }

        /// <summary>
        /// 初始化数据
        /// </summary>
        private void LoadData()
        {
            // Only the first constructed view model becomes the shared instance, with or without a
            // logged-in user. The static commands DelRowItemCmd and SelectedAll, and the reload
            // calls after a delete, always act on that instance, so later instances never receive
            // delete or reload actions through them.
            DefaultPageViewModel.instance = DefaultPageViewModel.instance??this;
            // With no user code, the settings dialog opens and no data is loaded; the lists stay
            // empty, so the delete command finds no row.
            if (string.IsNullOrWhiteSpace(GlobalUser.CurrentUser.UserCode))
            {
                SettingSystem();
                return;
            }
            // The continuation is scheduled on the synchronization context of the constructing
            // thread. The view model must therefore be built on the UI thread, or
            // TaskScheduler.FromCurrentSynchronizationContext throws InvalidOperationException.
            Task<SyncLoadResult>.Factory.StartNew(() =>
            {
                var result = new SyncLoadResult();
                ClientWellNameService wellNameSrv =
                    Utility.CreateInstance<ClientWellNameService>();
                result.WellItems = wellNameSrv.GetUserWellList();

                ClientFineDrillService fineDrillSrv = Utility.CreateInstance<ClientFineDrillService>();
                result.DrillingBitItems = fineDrillSrv.GetUserFineDrills();

                var singleWllSrv = Utility.CreateInstance<ClientSingleWellService>();
                // If nothing has set the selections before the task reads them, SelectedWell is
                // still the empty object from its field initializer and SelectedAuditStatus is
                // null. In that case the first record query carries no audit filter.
                var qF = new QF_ClientSingleWell()
                {
                    WellCode = this.SelectedWell?.WellCode,
                    Status = EStatus.Valid,
                };
                // The dictionary code is converted with ConvertHelper.ToInt and cast to the
                // nullable enum. For example, a DictCode of "2" filters on the member whose value
                // is 2. An entry with an empty code applies no audit filter.
                if (this.SelectedAuditStatus != null && !string.IsNullOrEmpty(this.SelectedAuditStatus.DictCode))
                    qF.AuditStatus = (EAuditStatus?)ConvertHelper.ToInt(this.SelectedAuditStatus?.DictCode);
                result.SingleWellList = singleWllSrv.QueryDataForDefaultShow(qF);
                var wellService = Utility.CreateInstance<CenterWellNameService>();
                result.Wells = wellService.QueryData(new QF_CenterWellName());
                return result;
            }).ContinueWith(ret =>
            {
                // If any of the four queries threw, reading Result rethrows it as an
                // AggregateException inside the continuation, and none of the collections below is
                // replaced.
                var result = ret.Result;
                // Each service result must be non-null, because the ObservableCollection
                // constructor rejects a null source.
                this.WellData.WellItems = new ObservableCollection<ClientWellName>(result.WellItems);
                this.DrillingBitData.DrillingBitItems = new ObservableCollection<ClientFineDrill>(result.DrillingBitItems);
                this.SingleWellData.SingleWellList = new ObservableCollection<ClientSingleWell>(result.SingleWellList);
                this.Wells = new ObservableCollection<CenterWellName>(result.Wells);
                // This "all" entry exists only on the client and is built without a WellCode.
                // Selecting it makes later searches pass that entry's WellCode value.
                var tmp = new CenterWellName()
                {
                    ChineseName = "全部",
                    EnglishName = "ALL"
                };
                this.Wells.Insert(0, tmp);
                this.SelectedWell = this.Wells[0];

                this.AuditStatus = EnumHelper.EnumDescToList<EAuditStatus>();
                // The enum list must have at least one entry, or the index throws. Its first entry
                // becomes the default filter.
                this.SelectedAuditStatus = this.AuditStatus[0];
            }, TaskScheduler.FromCurrentSynchronizationContext());
        }

        /// <summary>
        /// 加载记录数据
        /// </summary>
        private void LoadSingleWellRecords()
        {
            // Builds the same query as LoadData from the current dropdown selections, but runs
            // synchronously on the caller's thread. Both SearchCmd and the ReloadRecords message
            // use it, and so does the shared instance after a record delete.
            var singleWllSrv = Utility.CreateInstance<ClientSingleWellService>();
            var qF = new QF_ClientSingleWell()
            {
                WellCode = this.SelectedWell?.WellCode,
                Status = EStatus.Valid,
            };
            if (this.SelectedAuditStatus != null && !string.IsNullOrEmpty(this.SelectedAuditStatus.DictCode))
                qF.AuditStatus = (EAuditStatus?)ConvertHelper.ToInt(this.SelectedAuditStatus?.DictCode);
            var singleWells = singleWllSrv.QueryDataForDefaultShow(qF);
            this.SingleWellData.SingleWellList = new ObservableCollection<ClientSingleWell>(singleWells);
        }

        /// <summary>
        /// 加载小钻头数据
        /// </summary>
        private void LoadDrillingBitItems()
        {
            // Replaces the whole collection rather than editing it, so the grid rebinds to the new
            // list. This runs on a ReloadDrillingBit message and after a fine-drill delete.
            ClientFineDrillService service = Utility.CreateInstance<ClientFineDrillService>();
            var drillingBits = service.GetUserFineDrills();
            this.DrillingBitData.DrillingBitItems = new ObservableCollection<ClientFineDrill>(drillingBits);
        }

        /// <summary>
        /// 加载井名数据
        /// </summary>
        private void LoadWellItems()
        {
            ClientWellNameService wellNameSrv =
                                  Utility.CreateInstance<ClientWellNameService>();
            // Like the other loaders, it runs on whatever thread invokes it and assigns the result
            // straight into WellData.
            var clientwells = wellNameSrv.GetUserWellList();
            this.WellData.WellItems = new ObservableCollection<ClientWellName>(clientwells);
        }

        /// <summary>
        /// 注册消息
        /// </summary>
        private void RegisterMessage()
        {
            //接收重新加载井名消息
            Messenger.Default.Register<string>(this, StringKey.ReloadWellData, mes =>
            {
                // In all of these handlers the string payload is ignored; only the token selects
                // the action.
                LoadWellItems();
            });
            //接收重新加载小钻头消息
            Messenger.Default.Register<string>(this, StringKey.ReloadDrillingBit, mes =>
            {
                LoadDrillingBitItems();
            });
            //接收重新加载单井记录消息
            Messenger.Default.Register<string>(this, StringKey.ReloadRecords, mes =>
            {
                LoadSingleWellRecords();
            });
            //接收上传数据消息
            Messenger.Default.Register<string>(this, StringKey.UploadData, mes =>
            {
                UploadData();
            });
            Messenger.Default.Register<string>(this, StringKey.DropdownChange, mes =>
            {
                // Dispatcher.Invoke runs the rebuild on the UI thread and blocks the sender until
                // it finishes. The record list is not queried again here; it keeps its rows until
                // a search or a ReloadRecords message.
                Application.Current.Dispatcher.Invoke(() =>
                {
                    var wellService = Utility.CreateInstance<CenterWellNameService>();
                    var wells = wellService.QueryData(new QF_CenterWellName());
                    this.Wells = new ObservableCollection<CenterWellName>(wells);
                    var tmp = new CenterWellName()
                    {
                        ChineseName = "全部",
                        EnglishName = "ALL"
                    };
                    this.Wells.Insert(0, tmp);
                    // tmp is the entry just inserted at index 0, so this matches the selection
                    // made in LoadData.
                    this.SelectedWell = tmp;

                    this.AuditStatus = EnumHelper.EnumDescToList<EAuditStatus>();
                    this.SelectedAuditStatus = this.AuditStatus[0];
                });
            });
            // The language value itself is not used. Only the header callback runs.
            Messenger.Default.Register<ELanguage>(this, StringKey.ChangedLanguage, language =>
            {
                if (this.changeHeaderAction != null)
                    this.changeHeaderAction();
            });
        }

        /// <summary>
        /// Invoked with no arguments on every ChangedLanguage message; while it is null, the
        /// message has no effect.
        /// </summary>
        public Action changeHeaderAction;

        /// <summary>
        /// 查询按钮
        /// </summary>
        private RelayCommand searchCmd;

        public RelayCommand SearchCmd
        {
            get
            {
                // The command is created on first access and reused afterwards. Without a user
                // code it opens the settings dialog instead of searching, as LoadData does.
                searchCmd = searchCmd ?? new RelayCommand(() =>
                {
                    if (string.IsNullOrWhiteSpace(GlobalUser.CurrentUser.UserCode))
                    {
                        SettingSystem();
                        return;
                    }
                    LoadSingleWellRecords();
                }); return searchCmd;
            }
        }

        /// <summary>
        /// 添加备注按钮
        /// </summary>
        private RelayCommand btnCommentCmd;

        public RelayCommand BtnCommentCmd
        {
            get
            {
                btnCommentCmd = btnCommentCmd ?? new RelayCommand(() =>
                {
                    if (this.SelectedSingleWell == null)
                        return;
                    var uc = new AdditionalComment();
                    // The command only continues when the comment control's DataContext is a
                    // DefaultPageViewModel. The remark saved later is read from this view model's
                    // SelectedSingleWell.
                    if (!(uc.DataContext is DefaultPageViewModel))
                        return;
                    DialogHost.Show(uc, "RootDialog", (object a, DialogOpenedEventArgs e) =>
                    {

                    }, (object a, DialogClosingEventArgs e) =>
                    {
                        // A dialog closed without a button has a null parameter, which counts as
                        // a cancel.
                        if (e.Parameter != null && (bool)e.Parameter)
                        {
                            var singleWellService = Utility.CreateInstance<ClientSingleWellService>();
                            // The stored record is read again by SysNo, with a page size of 1, and
                            // only its Remarks is overwritten. Any other in-memory changes to the
                            // selected row are not written.
                            var well = singleWellService.QueryData(new QF_ClientSingleWell { PageSize = 1, SysNo = this.SelectedSingleWell.SysNo }).FirstOrDefault();
                            if (well != null)
                            {
                                well.Remarks = this.SelectedSingleWell.Remarks;
                                singleWellService.Update(well);
                            }
                            // The success message is shown whether or not a stored record was
                            // found and updated.
                            ClientHelper.ShowInfoMessageBox(ShowMessageKey.Message_SaveSuccess);
                        }
                    });
                }); return btnCommentCmd;
            }
        }

        /// <summary>
        /// 数据行鼠标单击
        /// </summary>
        RelayCommand<Object> rowItemCmd;

        public RelayCommand<Object> RowItemClickCmd
        {
            get
            {
                // Rows are dispatched by their runtime type in RowItemClick; a null parameter does
                // nothing.
                rowItemCmd = rowItemCmd ?? new RelayCommand<Object>((rowItem) =>
                {
                    if (rowItem == null)
                        return;
                    RowItemClick(rowItem);
                }); return rowItemCmd;
            }
        }

        static RelayCommand<string> delWellItemCmd;

        /// <summary>
        /// 删除行数据菜单按钮
        /// </summary>
        public static RelayCommand<string> DelRowItemCmd
        {
            get
            {
                // The flag comes in as a string: "3" selects the well list, "2" the fine-drill
                // list and "1" the record list, and any other value does nothing. Checked rows
                // awaiting audit are dropped silently. For example, if two rows are checked and
                // one awaits audit, only the other is passed on.
                delWellItemCmd = delWellItemCmd ?? new RelayCommand<string>((flag) =>
                {
                    if (flag == "3")
                    {
                        var singleWellitemRows = instance.WellData.WellItems.Where(x => x.IsSelected && x.AuditStatus != EAuditStatus.WaitAudit).ToList();
                        // When no deletable row is checked, the command falls back to the
                        // currently selected row, if any. That row may be awaiting audit, and the
                        // delete methods check the audit status again.
                        singleWellitemRows = singleWellitemRows.Any() || instance.SelectedWellitemRow == null ? singleWellitemRows : new List<ClientWellName> { instance.SelectedWellitemRow };
                        if (singleWellitemRows.Any())
                        {
                            instance.DeleteClientWellName(singleWellitemRows);
                        }
                    }
                    else if (flag == "2")
                    {
                        var drillingBitRows = instance.DrillingBitData.DrillingBitItems.Where(x => x.IsSelected && x.AuditStatus != EAuditStatus.WaitAudit).ToList();
                        // The same fallback rule as for the well list applies: the selected row is
                        // used only when no deletable row is checked.
                        drillingBitRows = drillingBitRows.Any() || instance.SelectedDrillingRow == null ? drillingBitRows : new List<ClientFineDrill> { instance.SelectedDrillingRow };
                        if (drillingBitRows.Any())
                        {
                            instance.DelFineDrill(drillingBitRows);
                        }
                    }
                    else if (flag == "1")
                    {
                        var rows = instance.SingleWellData.SingleWellList.Where(x => x.IsSelected && x.AuditStatus != EAuditStatus.WaitAudit).ToList();
                        // Same rule again for records; the selected record stands in only when the
                        // filtered checked list is empty.
                        rows = rows.Any() || instance.SelectedSingleWell == null ? rows : new List<ClientSingleWell> { instance.SelectedSingleWell };
                        if (rows.Any())
                        {
                            instance.DeleteSingleWell(rows);
                        }
                    }
                }); return delWellItemCmd;
            }
        }

        static RelayCommand<Object> selectedAll;

        /// <summary>
        /// 选择行数据
        /// </summary>
        public static RelayCommand<Object> SelectedAll
        {
            get
            {
                selectedAll = selectedAll ?? new RelayCommand<Object>((obj) =>
                {
                }); return selectedAll;
            }
        }

        #region 小钻头信息按钮

        private void DelFineDrill(List<ClientFineDrill> rows)
        {
            // This check is needed because a fallback row may be awaiting audit. If any row is,
            // the whole delete is refused.
            if (rows.Any(row => row.AuditStatus == EAuditStatus.WaitAudit))
            {
                ClientHelper.ShowInfoMessageBox(ShowMessageKey.Message_WaitAuditNoDelete);
                return;
            }

            // The callback runs only when the user confirms. If service.Delete returns false, no
            // message is shown and the list is not reloaded.
            ClientHelper.ShowCfmMessageBox(ShowMessageKey.Message_DeleteCfm, () =>
            {
                var ids = rows.Select(x => x.SysNo).ToList();
                var service = Utility.CreateInstance<ClientFineDrillService>();
                if (service.Delete(ids))
                {
                    // Executes DialogHost's routed close command with a null parameter and a null
                    // target.
                    DialogHost.CloseDialogCommand.Execute(null, null);
                    ClientHelper.ShowInfoMessageBox(ShowMessageKey.Message_DeleteSuccess);
                    // The reload goes through the shared instance, which is the one DelRowItemCmd
                    // read the rows from.
                    instance.LoadDrillingBitItems();
                }
            });
        }

        /// <summary>
        /// 删除井信息
        /// </summary>
        private void DeleteClientWellName(List<ClientWellName> rows)
        {
            if (rows.Any(row => row.AuditStatus == EAuditStatus.WaitAudit))
            {
                ClientHelper.ShowInfoMessageBox(ShowMessageKey.Message_WaitAuditNoDelete);
                return;
            }
            // The service is created before the confirmation and captured by the callback, so it
            // exists even if the user cancels.
            var service = Utility.CreateInstance<ClientWellNameService>();

            ClientHelper.ShowCfmMessageBox(ShowMessageKey.Message_DeleteCfm, () =>
            {
                var ids = rows.Select(x => x.SysNo).ToList();
                if (service.Delete(ids))
                {
                    DialogHost.CloseDialogCommand.Execute(null, null);
                    ClientHelper.ShowInfoMessageBox(ShowMessageKey.Message_DeleteSuccess);
                    instance.LoadWellItems();
                }
            });
        }

        #endregion

        #region 修改单井记录

        /// <summary>
        /// 删除记录
        /// </summary>
        private bool DeleteSingleWell(List<ClientSingleWell> rows)
        {
            if (rows.Any(row => row.AuditStatus == EAuditStatus.WaitAudit))
            {
                ClientHelper.ShowInfoMessageBox(ShowMessageKey.Message_WaitAuditNoDelete);
                return false;
            }

            var singleWellService = Utility.CreateInstance<ClientSingleWellService>();
            var singleWellDetailService = Utility.CreateInstance<ClientSingleWellDetailService>();
            // The details of every record in the list are queried before the confirmation. If any
            // detail is awaiting audit, the whole delete is refused, and the snapshot taken here
            // is what gets deleted after the user confirms.
            var singleWellDetailList = singleWellDetailService.QueryData(new QF_ClientSingleWellDetail()
            { SingleWellSysNos = rows.Select(x => x.SysNo).ToList() });
            if (singleWellDetailList.Any(r => r.AuditStatus == EAuditStatus.WaitAudit))
            {
                ClientHelper.ShowInfoMessageBox(ShowMessageKey.Message_DetailWaitAuditNoDelete);
                return false;
            }

            // The record is deleted before its details. Success is reported when the record
            // delete succeeds; the detail delete's return value is not checked.
            ClientHelper.ShowCfmMessageBox(ShowMessageKey.Message_DeleteCfm, () =>
            {
                //删除记录
                if (!singleWellService.DeleteSingleWell(rows)) return;

                //删除记录明细
                singleWellDetailService.BatchDelete(singleWellDetailList);
                DialogHost.CloseDialogCommand.Execute(null, null);
                ClientHelper.ShowInfoMessageBox(ShowMessageKey.Message_DeleteSuccess);
                instance.LoadSingleWellRecords();
            });

            // Returns true as soon as the confirmation box is shown, before the user answers.
            // False is returned only from the two audit checks.
            return true;
        }

        /// <summary>
        /// 数据行鼠标点击
        /// </summary>
        /// <param name="rowItem"></param>
        private void RowItemClick(Object rowItem)
        {
            // Only the SysNo is passed on, so each edit dialog loads the row again from storage.
            // Row types other than the three handled here are ignored.
            if (rowItem is ClientWellName)
            {
                var data = rowItem as ClientWellName;
                EditWellName(data.SysNo);
            }
            else if (rowItem is ClientFineDrill)
            {
                var data = rowItem as ClientFineDrill;
                EditFineDrill(data.SysNo);
            }
            else if (rowItem is ClientSingleWell)
            {
                var data = rowItem as ClientSingleWell;
                EditSingleWell(data.SysNo);
            }
        }

        /// <summary>
        /// 编辑记录信息
        /// </summary>
        /// <param name="sysNo"></param>
        private async void EditSingleWell(Int32 sysNo)
        {
            // The record editor gets its own view model and is shown in the "RecordDialog" host
            // rather than "RootDialog". Awaiting Show keeps this method running until the dialog
            // closes. Nothing is saved or reloaded here when the dialog closes.
            var uc = new UcSingleRecord();
            uc.DataContext = new RecordInfoViewModel(null);
            await DialogHost.Show(uc, "RecordDialog", (object a, DialogOpenedEventArgs e) =>
            {
                var model = uc.DataContext as RecordInfoViewModel;
                if (model != null)
                    model.LoadData(sysNo);
            }, (object a, DialogClosingEventArgs e) =>
            {
                var ret = e.Parameter != null && (bool)e.Parameter;
            });
        }

        /// <summary>
        /// 描述：编辑小钻头
        /// </summary>
        /// <param name="sysNo"></param>
        private void EditFineDrill(Int32 sysNo)
        {
            PopDrillingBit uc = new PopDrillingBit();
            if (!(uc.DataContext is DrillingBitViewModel dataContent))
                return;
            // Data is loaded before the dialog is shown. EditWellName instead loads its data in
            // the opened callback.
            dataContent.LoadData(sysNo);
            DialogHost.Show(uc, "RootDialog", (object a, DialogOpenedEventArgs e) =>
            {

            }, (object a, DialogClosingEventArgs e) =>
            {
                // The close button's parameter must be a bool or null; any other type makes the
                // cast throw InvalidCastException.
                var ret = e.Parameter != null && (bool)e.Parameter;
                if (ret)
                {
                    var success = dataContent.SaveData();
                    // Cancelling the closing event keeps the dialog open so the input can be
                    // corrected. On success the editor is reset, but the fine-drill list is not
                    // reloaded here.
                    if (!success)
                        e.Cancel();
                    else
                        dataContent.ResetData();
                }
            });
        }

        /// <summary>
        /// 描述：编辑井名
        /// </summary>
        /// <param name="sysNo"></param>
        private static void EditWellName(Int32 sysNo)
        {
            // Static because it uses nothing from an instance; the edit state lives entirely in
            // the dialog's CreateWellViewModel.
            var uc = new PopWellInfo();
            if (!(uc.DataContext is CreateWellViewModel dataContent))
                return;
            DialogHost.Show(uc, "RootDialog", (object a, DialogOpenedEventArgs e) =>
            {
                dataContent.InitEditData(sysNo);
            }, (object a, DialogClosingEventArgs e) =>
            {
                if (e.Parameter != null && (bool)e.Parameter)
                {
                    // The same save pattern as EditFineDrill: a failed save keeps the dialog open,
                    // and a successful save resets the editor.
                    var success = dataContent.SaveWellName();
                    if (!success)
                        e.Cancel();
                    if (success)
                        dataContent.ResetData();
                }
            });
        }

        #endregion

        #region 上传数据

        /// <summary>
        /// 上传数据
        /// </summary>
        private void UploadData()
        {
            // Only rows that are both checked and still to submit (WaitSubmit, the status
            // UploadDataViewModel re-queries wells and bits by) are offered for upload. The three
            // queries are deferred, so they are evaluated again at each Any and Select call.
            var warelistrows = SingleWellData.SingleWellList.Where(x => x.IsSelected && x.AuditStatus == EAuditStatus.WaitSubmit);
            var bitlistrows = DrillingBitData.DrillingBitItems.Where(x => x.IsSelected && x.AuditStatus == EAuditStatus.WaitSubmit);
            var welllistrows = WellData.WellItems.Where(x => x.IsSelected && x.AuditStatus == EAuditStatus.WaitSubmit);

            if (!welllistrows.Any() && !bitlistrows.Any() && !warelistrows.Any())
            {
                ClientHelper.ShowInfoMessageBox(ShowMessageKey.Message_DataNoSelected);
                return;
            }

            // The upload itself is left to the dialog's UploadDataViewModel; this method only
            // hands over the SysNo lists.
            var uc = new PopUpload();
            var dataContent = uc.DataContext as UploadDataViewModel;
            if (dataContent == null)
                return;
            // RestViewData is called before the lists are assigned. A list with no matching rows
            // is not assigned, so it stays as RestViewData leaves it.
            dataContent.RestViewData();
            if (welllistrows.Any())
                dataContent.UploadWellSysnos = welllistrows.Select(x => x.SysNo).ToList();
            if (bitlistrows.Any())
                dataContent.UploadFineDrillingSysnos = bitlistrows.Select(x => x.SysNo).ToList();
            if (warelistrows.Any())
                dataContent.UploadRecordSysnos = warelistrows.Select(x => x.SysNo).ToList();
            DialogHost.Show(uc, "RootDialog", (object a, DialogOpenedEventArgs e) =>
            {

            }, (object a, DialogClosingEventArgs e) =>
            {
                var ret = e.Parameter != null && (bool)e.Parameter;
            });
        }

        #endregion

        #region 系统设置

        private void SettingSystem()
        {
            var uc = new PopSystemSetting();
            // Closing the dialog with a null or false parameter closes it without saving. This
            // method does not load any list itself, even after a successful save.
            DialogHost.Show(uc, "RootDialog", (object a, DialogOpenedEventArgs e) =>
            {
            }, (object a, DialogClosingEventArgs e) =>
            {
                if (e.Parameter != null && (bool)e.Parameter)
                {
                    var systemVM = uc.DataContext as SystemSettingViewModel;
                    var isLoginSuccess = false;
                    if (systemVM != null)
                        isLoginSuccess = systemVM.SaveLoginUserInfo();

                    // IsSetBaseInfo comes from ClientViewModel. The dialog stays open until both
                    // the base settings are set and SaveLoginUserInfo succeeds, or until the user
                    // closes it without confirming.
                    if (!this.IsSetBaseInfo || !isLoginSuccess)
                    {
                        e.Cancel();
                    }
                }
            });
        }

        #endregion
    }
}
