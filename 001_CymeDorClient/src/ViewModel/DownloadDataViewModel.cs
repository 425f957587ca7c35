/*
 * Downloads data from the data center and shows each step's progress in TaskItems. The sync
 * command clears the list and awaits DownLoadData. DownLoadData runs the sync service on a worker
 * thread and passes it a callback. Each callback closes the newest step as complete or failed and,
 * when given a message key, appends the next step. User data is synced only when IsAll is set, and
 * reload messages are sent over the default Messenger. A final message box reports failure if any
 * step ended with the Error status.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using CymeDor.Common;
using CymeDor.Entity;
using CymeDor.Entity.Model;
using CymeDor.Entity.PlatForm;
using CymeDor.Services;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace CymeDor.Client.ViewModel
{
    /// <summary>
    /// 同步加载数据实体
    /// </summary>
    public class SyncLoadResult
    {
        /// <summary>
        /// 区块维护数据集合
        /// </summary>
        public IEnumerable<ClientWellName> WellItems { get; internal set; }

        /// <summary>
        /// 钻井数据集合
        /// </summary>
        public IEnumerable<ClientFineDrill> DrillingBitItems { get; internal set; }

        /// <summary>
        /// 单井数据集合
        /// </summary>
        public IEnumerable<ClientSingleWell> SingleWellList { get; internal set; }

        /// <summary>
        /// 数据中心井名数据集合
        /// </summary>
        public IEnumerable<CenterWellName> Wells { get; internal set; }
    }

    /// <summary>
    /// 客户端数据下载ViewModel
    /// </summary>
    public class DownloadDataViewModel : ClientViewModel
    {
        /// <summary>
        /// 下载进度集合
        /// </summary>
        private ObservableCollection<DownLoadInfo> taskItems = new ObservableCollection<DownLoadInfo>();

        /// <summary>
        /// 获取或设置 下载进度集合
        /// </summary>
        public ObservableCollection<DownLoadInfo> TaskItems
        {
            get { return taskItems; }
            set
            {
                // The reference check skips the notification when the same collection is set
                // again; items added or removed are reported by the ObservableCollection itself.
                if (taskItems != value)
                {
                    taskItems = value;
                    RaisePropertyChanged("TaskItems");
                }
            }
        }

        /// <summary>
        /// 选择全部用户数据选项
        /// </summary>
        private bool isAll;

        /// <summary>
        /// 获取或设置 选择全部用户数据选项
        /// </summary>
        public bool IsAll
        {
            get { return isAll; }
            set
            {
                if (isAll != value)
                {
                    isAll = value;
                    RaisePropertyChanged("IsAll");
                }
            }
        }

        /// <summary>
        /// 下载按钮命令
        /// </summary>
        private RelayCommand btnSyncCmd;

        /// <summary>
        /// 获取或设置数据同步命令
        /// </summary>
        public RelayCommand BtnSyncCmd
        {
            get
            {
                // The command is built on first read and reused. Steps from an earlier run are
                // cleared first, so the Error checks at the end only look at this download.
                btnSyncCmd = btnSyncCmd ?? new RelayCommand(async () =>
                {
                    if (TaskItems != null && TaskItems.Any())
                    {
                        TaskItems.Clear();
                    }
                    //下载数据
                    await DownLoadData(IsAll,TaskItems);
                });
                return btnSyncCmd;
            }
        }

        /// <summary>
        /// 下载数据
        /// </summary>
        /// <param name="isAll"></param>
        private async System.Threading.Tasks.Task DownLoadData(bool isAll, ObservableCollection<DownLoadInfo> taskItems)
        {
            //数据同步过程pop更新回调
            Action<DownLoadInfo, DownloadFlag?> actionFun = (downLoadInfo, downLoadStatus) =>
            {
                // Dispatcher.Invoke applies the change on the UI thread and blocks the worker
                // until it is done. The bound collection is therefore only changed on its own
                // thread, and the worker's later status check sees every step already applied.
                System.Windows.Application.Current.Dispatcher.Invoke(() =>
                {
                    //完成上一步骤
                    if (taskItems.Any() && taskItems.Last().DownLoadStatus != DownloadFlag.Error)
                    {
                        // Closes the newest step as Error when this call reports Error, and as
                        // Complate otherwise; a step already in Error keeps it. For example, with
                        // step A Doing, a call with step B and no status makes A Complate and adds
                        // B as Doing, while a call with Error makes A Error and adds B as Error.
                        taskItems.Last().DownLoadStatus = downLoadStatus == DownloadFlag.Error ? DownloadFlag.Error : DownloadFlag.Complate;
                    }
                    // A call with no info or a blank key only closes the newest step.
                    if (downLoadInfo == null || string.IsNullOrWhiteSpace(downLoadInfo.MsgKey))
                    {
                        return;
                    }
                    //存在扩展参数时
                    taskItems.Add(new DownLoadInfo() { TaskName = downLoadInfo.ExtendMessage != null && downLoadInfo.ExtendMessage.Any() ? string.Format(ClientHelper.GetResourceValue(downLoadInfo.MsgKey), downLoadInfo.ExtendMessage) : ClientHelper.GetResourceValue(downLoadInfo.MsgKey), DownLoadStatus = downLoadStatus ?? DownloadFlag.Doing });
                });
            };

            var service = new CenterDataSyncService();
            // Awaiting the worker keeps the UI responsive. The message box after it runs once the
            // syncs and message sends are done, and it shows the error text if any step is in
            // Error.
            await System.Threading.Tasks.Task.Factory.StartNew(() =>
            {
                service.CenterBaseDataSync(actionFun);
                // Cached base data is dropped, as UserDataSyncViewModel does, so the screens read
                // the downloaded lists.
                CacheHelper.Clear();
                // Without the option, only base data is downloaded.
                if (isAll)
                {
                    service.UserDataSync(actionFun, EUserDataSyncType.All);
                }
                //下载数据完成
                if (taskItems.All(r => r.DownLoadStatus != DownloadFlag.Error))
                {
                    // Reached only when no step failed: this closes the last step and appends the
                    // finished line, both as Complate.
                    actionFun.Invoke(new DownLoadInfo() { MsgKey = ShowMessageKey.DownloadData_Finsh }, DownloadFlag.Complate);
                }
                // The home page reloads its lists and drop-downs, as after a user data sync.
                GalaSoft.MvvmLight.Messaging.Messenger.Default.Send<string>(StringKey.ReloadWellData, StringKey.ReloadWellData);
                GalaSoft.MvvmLight.Messaging.Messenger.Default.Send<string>(StringKey.ReloadDrillingBit, StringKey.ReloadDrillingBit);
                GalaSoft.MvvmLight.Messaging.Messenger.Default.Send<string>(StringKey.ReloadRecords, StringKey.ReloadRecords);
                GalaSoft.MvvmLight.Messaging.Messenger.Default.Send<string>(StringKey.DropdownChange, StringKey.DropdownChange);
            });

            //下载数据完成（有失败的步骤时提示错误）
            ClientHelper.ShowInfoMessageBox(taskItems.Any(r => r.DownLoadStatus == DownloadFlag.Error) ? ShowMessageKey.DownloadData_Error : ShowMessageKey.DownloadData_Finsh);
        }
    }
}
