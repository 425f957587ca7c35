/*
 * Downloads the central base data and then the user's data, and lists each step in
 * UserInfoTaskItems. BtnSyncUserInfoCmd sets DownloadStatus to Doing and calls SyncUserInfo with
 * SelectedSyncType. SyncUserInfo runs the base sync, a cache clear and the user sync in that order
 * on a worker, and writes progress rows through the UI dispatcher. Afterwards it shows an error or
 * finish message; on success the message's callback sends ClosePopPage. Reload messages for wells,
 * bits, records and dropdowns are sent whatever the outcome.
 */
using GalaSoft.MvvmLight.Command;
using CymeDor.Common;
using CymeDor.Entity;
using CymeDor.Entity.Model;
using CymeDor.Entity.PlatForm;
using CymeDor.Services;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;

namespace CymeDor.Client.ViewModel
{
    public class UserDataSyncViewModel : ClientViewModel
    {
        private ObservableCollection<DownLoadInfo> userInfoTaskItems = new ObservableCollection<DownLoadInfo>();
        /// <summary>
        /// Null before the first sync, Doing while one runs, and Complate after it, even when rows
        /// ended as Error.
        /// </summary>
        private DownloadFlag? downloadStatus;
        public DownloadFlag? DownloadStatus
        {
            get { return downloadStatus; }
            set
            {
                if (downloadStatus != value)
                {
                    downloadStatus = value;
                    RaisePropertyChanged("DownloadStatus");
                }
            }
        }
        public ObservableCollection<DownLoadInfo> UserInfoTaskItems
        {
            get { return userInfoTaskItems; }
            set
            {
                if (userInfoTaskItems != value)
                {
                    userInfoTaskItems = value;
                    RaisePropertyChanged("UserInfoTaskItems");
                }
            }
        }
        public UserDataSyncViewModel()
        {
            userInfoTaskItems.Clear();
        }


        private RelayCommand btnSyncUserInfoCmd;
        public RelayCommand BtnSyncUserInfoCmd
        {
            get
            {
                btnSyncUserInfoCmd = btnSyncUserInfoCmd ?? new RelayCommand(() =>
                {
                    DownloadStatus = DownloadFlag.Doing;
                    // The current collection is passed, so SyncUserInfo clears and refills the
                    // bound instance instead of replacing it.
                    SyncUserInfo(SelectedSyncType, UserInfoTaskItems);
                });
                return btnSyncUserInfoCmd;
            }
        }

        private async void SyncUserInfo(EUserDataSyncType type, ObservableCollection<DownLoadInfo> taskItems)
        {
            // Clearing the same instance keeps the binding and removes the rows of the previous
            // run.
            taskItems.Clear();
            // Same progress protocol as the upload screen: close the trailing Doing row, then
            // append a row for the new info. Null info only closes.
            Action<DownLoadInfo, DownloadFlag?> actionFun = new Action<DownLoadInfo, DownloadFlag?>((downLoadInfo, downLoadStatus) =>
            {
                App.Current.Dispatcher.Invoke(() =>
                {
                    if (taskItems.Any() && taskItems.Last().DownLoadStatus == DownloadFlag.Doing)
                    {
                        taskItems.Last().DownLoadStatus = downLoadStatus == DownloadFlag.Error ? DownloadFlag.Error : DownloadFlag.Complate;
                    }

                    //数据为空继续
                    if (downLoadInfo == null || string.IsNullOrWhiteSpace(downLoadInfo.MsgKey))
                    {
                        return;
                    }
                    //如果有配置传值使用String.Format格式化数据
                    string commandName = downLoadInfo.ExtendMessage != null && ((object[])downLoadInfo.ExtendMessage).Any()
                          ? string.Format(ClientHelper.GetResourceValue(downLoadInfo.MsgKey), (object[])downLoadInfo.ExtendMessage) : ClientHelper.GetResourceValue(downLoadInfo.MsgKey)
                      ;
                    //如果重复
                    if (taskItems.Any() && taskItems.Last().TaskName == commandName)
                    {
                        return;
                    }
                    taskItems.Add(new DownLoadInfo { TaskName = commandName, DownLoadStatus = downLoadStatus.HasValue ? downLoadStatus.Value : DownloadFlag.Doing });
                });
            });
            CenterDataSyncService centerDataSyncService = new CenterDataSyncService();
            await Task.Factory.StartNew(() =>
            {
                actionFun.Invoke(new DownLoadInfo(ShowMessageKey.DownloadData_ConnectsStart), DownloadFlag.Complate);
                centerDataSyncService.CenterBaseDataSync(actionFun);
                CacheHelper.Clear();
                // The user's data follows, of the chosen type: PersonData (the default) or All.
                centerDataSyncService.UserDataSync(actionFun, type);

                //如果同步都成功
                if (taskItems.All(r => r.DownLoadStatus != DownloadFlag.Error))
                {
                    actionFun.Invoke(new DownLoadInfo { MsgKey = ShowMessageKey.DownloadData_Finsh }, DownloadFlag.Complate);
                }
            });
            // Set before the message is shown, and to Complate even when errors occurred.
            DownloadStatus = DownloadFlag.Complate;
            if (taskItems.Any(r => r.DownLoadStatus == DownloadFlag.Error))
            {
                ClientHelper.ShowInfoMessageBox(ShowMessageKey.DownloadData_Error);
            }
            else
            {
                // The callback given to the message box is the only place ClosePopPage is sent, so
                // the popup stays open after an error.
                ClientHelper.ShowInfoMessageBox(ShowMessageKey.DownloadData_Finsh, () =>
                 {
                     GalaSoft.MvvmLight.Messaging.Messenger.Default.Send<string>(StringKey.ClosePopPage, StringKey.ClosePopPage);
                 });
            }
            //刷新下拉菜单
            await Task.Factory.StartNew(() =>
            {
                GalaSoft.MvvmLight.Messaging.Messenger.Default.Send<string>(StringKey.ReloadWellData, StringKey.ReloadWellData);
                GalaSoft.MvvmLight.Messaging.Messenger.Default.Send<string>(StringKey.ReloadDrillingBit, StringKey.ReloadDrillingBit);
                GalaSoft.MvvmLight.Messaging.Messenger.Default.Send<string>(StringKey.ReloadRecords, StringKey.ReloadRecords);
                GalaSoft.MvvmLight.Messaging.Messenger.Default.Send<string>(StringKey.DropdownChange, StringKey.DropdownChange);
            });
        }

        /// <summary>
        /// PersonData until the view binds a different value.
        /// </summary>
        private EUserDataSyncType selectedSyncType = EUserDataSyncType.PersonData;
        public EUserDataSyncType SelectedSyncType
        {
            get
            {
                return selectedSyncType;
            }
            set
            {
                if (selectedSyncType != value)
                {
                    selectedSyncType = value;
                    RaisePropertyChanged("SelectedSyncType");
                }
            }
        }
    }
}
