/*
 * Uploads the chosen wells, drill bits and single-well records to the central service and shows
 * each step as a row in TaskItems. RestViewData sets the status back to WaitUpload and empties the
 * three sysno lists; a category whose list is null or empty is skipped. BtnSyncCmd hands a fresh
 * collection to UpLoadData. UpLoadData runs the queries and service calls on a worker thread, and
 * every progress row is written through the UI dispatcher. When the worker ends, it shows an error
 * or success message, sets UploadStatus to UploadSuccess and sends UploadComplated.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using GalaSoft.MvvmLight.Command;
using System.Windows;
using CymeDor.Entity;
using System.Collections.ObjectModel;
using CymeDor.Services;
using CymeDor.Entity.Model;
using CymeDor.Common;
using GalaSoft.MvvmLight.Messaging;
using System.Threading.Tasks;

namespace CymeDor.Client.ViewModel
{
    public class UploadDataViewModel : ClientViewModel
    {
        private CymeDor.Entity.EUploadStatus uploadStatus;
        /// <summary>
        /// Bound status: WaitUpload after RestViewData, Uploading while UpLoadData runs, and
        /// UploadSuccess when it ends, even if some rows ended as Error.
        /// </summary>
        public CymeDor.Entity.EUploadStatus UploadStatus
        {
            set
            {
                if (uploadStatus != value)
                {
                    uploadStatus = value;
                    RaisePropertyChanged("UploadStatus");
                }
            }
            get
            {
                return uploadStatus;
            }
        }
        public bool IsComplate { get; set; }
        /// <summary>
        /// Sysnos of the wells to upload; null or empty skips the well step.
        /// </summary>
        public List<int> UploadWellSysnos { set; get; }
        /// <summary>
        /// Sysnos of the drill bits to upload; null or empty skips the bit step.
        /// </summary>
        public List<int> UploadFineDrillingSysnos { set; get; }
        /// <summary>
        /// Sysnos of the single-well records to upload; null or empty skips the record step.
        /// </summary>
        public List<int> UploadRecordSysnos { set; get; }

        private ObservableCollection<DownLoadInfo> taskItems = new ObservableCollection<DownLoadInfo>();
        public ObservableCollection<DownLoadInfo> TaskItems
        {
            get { return taskItems; }
            set
            {
                if (taskItems != value)
                {
                    taskItems = value;
                    RaisePropertyChanged("TaskItems");
                }
            }
        }
        private RelayCommand btnSyncCmd;
        public RelayCommand BtnSyncCmd
        {
            get
            {
                // Built on first read and reused on every later read.
                btnSyncCmd = btnSyncCmd ?? new RelayCommand(() =>
                {
                    // Setting null and then a new collection raises two change notifications. The
                    // new instance is also passed straight to UpLoadData, so progress rows go into
                    // the collection the view is bound to.
                    TaskItems = null;
                    TaskItems = new ObservableCollection<DownLoadInfo>();
                    UpLoadData(TaskItems);
                });
                return btnSyncCmd;
            }
        }

        /// <summary>
        /// 初始化
        /// </summary>
        public void RestViewData()
        {
            UploadStatus = EUploadStatus.WaitUpload;
            UploadWellSysnos = new List<int>();
            UploadFineDrillingSysnos = new List<int>();
            UploadRecordSysnos = new List<int>();
            // TaskItems stays null, so the view shows no rows until BtnSyncCmd assigns a new
            // collection.
            TaskItems = null;
        }

        /// <summary>
        /// async void: the command returns at the await, and the code after it runs when the worker
        /// finishes.
        /// </summary>
        public async void UpLoadData(ObservableCollection<DownLoadInfo> taskItems)
        {
            UploadStatus = EUploadStatus.Uploading;
            // Progress protocol for every call: a trailing Doing row is first closed, as Error if
            // Error is passed, otherwise as Complate. Then a row for downLoadInfo is appended,
            // Doing when the status is null. Passing null info only closes the open row.
            Action<DownLoadInfo, DownloadFlag?> actionFun = new Action<DownLoadInfo, DownloadFlag?>((downLoadInfo, downLoadStatus) =>
            {
                // Invoke is synchronous, so the worker waits until the row is written before its
                // next step, and rows keep the order of the calls.
                App.Current.Dispatcher.Invoke(() =>
                {
                    if (taskItems.Any() && taskItems.Last().DownLoadStatus == DownloadFlag.Doing)
                    {
                        // Example: the last row is Doing and the call is (nextInfo, null); that
                        // row becomes Complate and a Doing row for nextInfo is appended. With
                        // (null, Error), the last row becomes Error and nothing is appended.
                        taskItems.Last().DownLoadStatus = downLoadStatus == DownloadFlag.Error ? DownloadFlag.Error : DownloadFlag.Complate;
                    }

                    if (downLoadInfo == null || string.IsNullOrWhiteSpace(downLoadInfo.MsgKey))
                    {
                        return;
                    }
                    //如果有配置传值使用String.Format格式化数据
                    string commandName = downLoadInfo.ExtendMessage != null && ((object[])downLoadInfo.ExtendMessage).Any()
                            ? string.Format(ClientHelper.GetResourceValue(downLoadInfo.MsgKey), (object[])downLoadInfo.ExtendMessage) : ClientHelper.GetResourceValue(downLoadInfo.MsgKey)
                        ;
                    // A null status appends the row as Doing, so the next call decides whether it
                    // ends as Complate or Error.
                    taskItems.Add(new DownLoadInfo { TaskName = commandName, DownLoadStatus = downLoadStatus.HasValue ? downLoadStatus.Value : DownloadFlag.Doing });
                });
            });

            // One service instance serves all three upload steps.
            var dataSyncService = Utility.CreateInstance<CenterDataSyncService>();
            await Task.Run(() =>
            {
                // The connect row is added as Complate at once, so it never stays Doing.
                actionFun.Invoke(new DownLoadInfo(ShowMessageKey.DownloadData_ConnectsStart), DownloadFlag.Complate);
                if (this.UploadWellSysnos != null && this.UploadWellSysnos.Any())
                {
                    var wellNameService = Utility.CreateInstance<ClientWellNameService>();
                    // Only Valid wells whose audit status is still WaitSubmit are picked from the
                    // chosen sysnos; other sysnos in the list give no row.
                    var wellNameQueryCriteria = new QF_ClientWellName() { Status = CymeDor.Entity.EStatus.Valid, AuditStatus = CymeDor.Entity.EAuditStatus.WaitSubmit, SysNoList = this.UploadWellSysnos };
                    var wells = wellNameService.QueryData(wellNameQueryCriteria);
                    if (!wells.Any())
                    {
                        // The notice row is added as Complate, and the step then continues with
                        // the well upload.
                        actionFun.Invoke(new DownLoadInfo(ShowMessageKey.Upload_WellNoArny), DownloadFlag.Complate);
                    }
                    // Left Doing; the service's own calls or the null call below close it.
                    actionFun.Invoke(new DownLoadInfo(ShowMessageKey.Upload_WellUpload), null);
                    dataSyncService.UploadWellNameData(wells.ToList(), actionFun);
                    // Closes whatever row the service left Doing, as Complate.
                    actionFun.Invoke(null, null);
                    // The reload is sent on a separate task that is not awaited, so listeners
                    // reload while the worker goes on to the next category.
                    Task.Factory.StartNew(() => Messenger.Default.Send<string>(StringKey.ReloadWellData, StringKey.ReloadWellData));
                }

                if (this.UploadFineDrillingSysnos != null && this.UploadFineDrillingSysnos.Any())
                {
                    var fineDrillService = Utility.CreateInstance<ClientFineDrillService>();
                    var fineDrillQueryCriteria = new QF_ClientFineDrill() { Status = CymeDor.Entity.EStatus.Valid, AuditStatus = CymeDor.Entity.EAuditStatus.WaitSubmit, SysNoList = this.UploadFineDrillingSysnos };
                    var finleDrills = fineDrillService.QueryData(fineDrillQueryCriteria);
                    if (!finleDrills.Any())
                    {
                        actionFun.Invoke(new DownLoadInfo(ShowMessageKey.Upload_DrillNoArny), DownloadFlag.Complate);
                    }
                    actionFun.Invoke(new DownLoadInfo(ShowMessageKey.Upload_DrillUpload), null);
                    dataSyncService.UploadFineDrillData(finleDrills.ToList(), actionFun);
                    actionFun.Invoke(null, null);
                    // Sent only when bits were selected, like the well reload above.
                    Task.Factory.StartNew(() => Messenger.Default.Send<string>(StringKey.ReloadDrillingBit, StringKey.ReloadDrillingBit));
                }

                if (this.UploadRecordSysnos != null && this.UploadRecordSysnos.Any())
                {
                    var singleWellService = Utility.CreateInstance<ClientSingleWellService>();
                    // Records are selected by UploadStatus = WaitUpload, not by audit status as
                    // wells and bits are.
                    var singleWellQueryCriteria = new QF_ClientSingleWell() { Status = CymeDor.Entity.EStatus.Valid, UploadStatus = EUploadStatus.WaitUpload, SysNoList = this.UploadRecordSysnos };
                    var singleWells = singleWellService.QueryData(singleWellQueryCriteria);
                    if (!singleWells.Any())
                    {
                        actionFun.Invoke(new DownLoadInfo(ShowMessageKey.Upload_SingleWellNoArny), DownloadFlag.Complate);
                    }
                    //装载详细
                    var singleWellDetailService = Utility.CreateInstance<ClientSingleWellDetailService>();
                    // One detail query per record. Only Valid, WaitSubmit details are attached
                    // before upload.
                    singleWells.ToList().ForEach(item =>
                    {
                        // N records lead to N detail queries, run one after another on the worker
                        // thread.
                        item.Detail = singleWellDetailService.QueryData(new QF_ClientSingleWellDetail() { SingleWellSysNo = item.SysNo, Status = EStatus.Valid, AuditStatus = EAuditStatus.WaitSubmit }).ToList();
                    });
                    actionFun.Invoke(new DownLoadInfo(ShowMessageKey.Upload_SingelWellUpload), null);
                    dataSyncService.UploadSingleWellData(singleWells.ToList(), actionFun);
                    actionFun.Invoke(null, null);
                }
                // Unlike the two reloads above, this one is sent even when no records were
                // selected.
                Task.Factory.StartNew(() => Messenger.Default.Send<string>(StringKey.ReloadRecords, StringKey.ReloadRecords));
            });
            // This runs after the await has completed and checks the rows from every step; a
            // single Error row picks the error message.
            if (taskItems.Any(r => r.DownLoadStatus == DownloadFlag.Error))
            {
                ClientHelper.ShowInfoMessageBox(ShowMessageKey.DownloadData_Error);
            }
            else
            {
                ClientHelper.ShowInfoMessageBox(ShowMessageKey.UploadData_Finsh); ;
            }
            // Set after either message, whatever the rows hold.
            UploadStatus = EUploadStatus.UploadSuccess;
            // PopUpload turns its upload button into a close button on this message.
            Messenger.Default.Send(true, StringKey.UploadComplated);
        }
    }
}
