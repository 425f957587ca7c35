/*
 * Backs the main window: builds each command lazily, opens its form in a MaterialDesign
 * DialogHost, and listens on the MVVM Light Messenger for page visibility and pop-up close
 * requests. Most data commands (drilling bit, record, well info, download, upload, sync) first
 * check IsSetBaseInfo and open the system settings dialog instead when it is false. SettingSystem
 * shows PopSystemSetting and lets it close on confirm only when
 * SystemSettingViewModel.SaveLoginUserInfo succeeds. Backup and restore copy CymeDor.db in the
 * application folder. The language toggle updates the stored login config, broadcasts two messages
 * and then clears CacheHelper.
 */
namespace CymeDor.Client.ViewModel
{
    using GalaSoft.MvvmLight;
    using GalaSoft.MvvmLight.Command;
    using GalaSoft.MvvmLight.Messaging;
    using MaterialDesignThemes.Wpf;
    using CymeDor.Client.UserControls;
    using CymeDor.Common;
    using CymeDor.Entity;
    using System;
    using System.Linq;
    using System.Windows;
    using System.Windows.Forms;
    using CymeDor.Services;
    using CymeDor.Entity.QFEntity;
    using System.IO;


    public class MainViewModel:ClientViewModel
    {
        public MainViewModel()
        {
            // Registration happens in the constructor with this instance as recipient, so messages
            // sent before the view model exists are not seen.
            RegisterMessage();
        }

        #region 成员
        private RelayCommand changeLanguage;
        private RelayCommand createDrillingBitCmd;
        private RelayCommand createRecordCmd;
        private RelayCommand createWellInfoCmd;
        private RelayCommand downLoadCmd;
        private RelayCommand systemSettingCmd;
        private bool closePopPage;
        private Visibility defaultPageShow;

        /// <summary>
        /// Only ever set to false in the shown code, by the ClosePopPage message; the setter raises
        /// PropertyChanged only when the value actually changes.
        /// </summary>
        public bool ClosePopPage
        {
            get
            {
                return closePopPage;
            }

            set
            {
                if (closePopPage != value)
                {
                    closePopPage = value;
                    RaisePropertyChanged(() => ClosePopPage);
                }
            }
        }

        /// <summary>
        /// 系统默认界面
        /// </summary>
        public Visibility DefaultPageShow
        {
            get
            {
                return defaultPageShow;
            }

            set
            {
                // Written by the ShowDefaultPage message, whose payload is the Visibility to
                // apply.
                if (defaultPageShow != value)
                {
                    defaultPageShow = value;
                    RaisePropertyChanged(() => DefaultPageShow);
                }
            }
        }       

        #endregion

        #region Command

        public RelayCommand ChangeLanguageCmd
        {
            get
            { 
                // Every command in this class is created on first read of its property and cached
                // in its field, so repeated bindings get the same RelayCommand.
                changeLanguage = changeLanguage ?? new RelayCommand(() =>
                {
                    // Toggles between ELanguage.Chinese and ELanguage.English. Any other current value
                    // falls back to ELanguage.Chinese.
                    var language = ELanguage.Chinese;

                    switch (GlobalUser.CurrentUser.CurrentLanguage)
                    {
                        case ELanguage.Chinese:
                            language = ELanguage.English;
                            break;
                        case ELanguage.English:
                            language = ELanguage.Chinese;
                            break;
                        default:
                            break;
                    }

                    ClientHelper.ChangeLanguage(language);
                    this.CurrentUser.CurrentLanguage = language;

                    // The choice is only written back when a user code with a stored row exists,
                    // and it overwrites that row's Language.
                    if (CurrentUser != null && !string.IsNullOrWhiteSpace(CurrentUser.UserCode))
                    {
                        // Looks up the stored login row by user code and takes the first match;
                        // with no row, nothing is saved and the switch applies to this session
                        // only.
                        var loginConfigService = Utility.CreateInstance<ClientLoginConfigService>();
                        var loginConfig = loginConfigService.QueryData(new QF_ClientLoginConfig()
                        {
                            UserCode = CurrentUser.UserCode
                        }).FirstOrDefault();
                        if (loginConfig != null)
                        {
                            loginConfig.Language = CurrentUser.CurrentLanguage;
                            loginConfigService.Update(loginConfig);
                        }
                    }

                    // MVVM Light sends synchronously, so handlers of both messages run before
                    // CacheHelper.Clear. DropdownChange carries its own key string as payload;
                    // ChangedLanguage carries the new ELanguage.
                    Messenger.Default.Send(StringKey.DropdownChange, StringKey.DropdownChange);
                    Messenger.Default.Send(language, StringKey.ChangedLanguage);
                    CacheHelper.Clear();
                }); 
                return changeLanguage;
            }
        }

        public RelayCommand CreateDrillingBitCmd
        {
            get
            {
                createDrillingBitCmd = createDrillingBitCmd ?? new RelayCommand(() =>
                {
                    // When base info is missing, only the settings dialog opens; this form is not
                    // shown afterwards, and the command must be run again.
                    if (!IsSetBaseInfo)
                    {
                        SettingSystem();
                        return;
                    }

                    // The control supplies its own DataContext; if it is not a
                    // DrillingBitViewModel, nothing is shown.
                    var uc = new PopDrillingBit();
                    var dataContent = uc.DataContext as DrillingBitViewModel;
                    if (dataContent == null)
                    {
                        return;
                    }

                    // DialogHost.Show is not awaited, so the command returns as soon as the dialog
                    // opens. LoadData runs in the opened handler, after the dialog is on screen.
                    DialogHost.Show(uc, "RootDialog", (a, e) =>
                    {
                        dataContent.LoadData();
                    }, (a, e) =>
                    {
                        // A close without a button (null parameter) counts as a cancel. A failed
                        // save cancels the close and keeps the form open.
                        if (e.Parameter != null && (bool)e.Parameter)
                        {
                            if (!dataContent.SaveData())
                            {
                                e.Cancel();
                            }
                        }
                    });
                });

                return createDrillingBitCmd;
            }
        }

        public RelayCommand CreateRecordCmd
        {
            get
            {
                createRecordCmd = createRecordCmd ?? new RelayCommand(() =>
                {
                    if (!IsSetBaseInfo)
                    {
                        SettingSystem();
                        return;
                    }

                    // Unlike the other forms, the record form gets a fresh RecordInfoViewModel
                    // assigned here and is shown in the "RecordDialog" host, not "RootDialog".
                    var uc = new UcSingleRecord();
                    var dbContent = new RecordInfoViewModel();
                    uc.DataContext = dbContent;

                    DialogHost.Show(uc, "RecordDialog", (a, e) =>
                    {
                        dbContent.LoadData();
                    }, (a, e) =>
                    {
                        // The result is read but no action is taken, so a confirm simply closes
                        // the dialog.
                        if (e.Parameter != null && (bool)e.Parameter)
                        {
                        }
                    });
                });

                return createRecordCmd;
            }
        }

        public RelayCommand CreateWellInfoCmd
        {
            get
            {
                createWellInfoCmd = createWellInfoCmd ?? new RelayCommand(() =>
                {
                    if (!IsSetBaseInfo)
                    {
                        SettingSystem();
                        return;
                    }

                    var uc = new PopWellInfo();
                    var dataContent = uc.DataContext as CreateWellViewModel;
                    if (dataContent == null)
                    {
                        return;
                    }

                    // ResetVisibility is set before the dialog opens, so the form shows its reset
                    // part from the start; InitData then runs once it is open.
                    dataContent.ResetVisibility = Visibility.Visible;
                    DialogHost.Show(uc, "RootDialog", (a, e) =>
                    {
                        dataContent.InitData();
                    }, (a, e) =>
                    {
                        // A confirm saves the well name and always cancels the close, so the
                        // dialog stays open after saving. Only a close with a false or null
                        // parameter ends it.
                        if (e.Parameter != null && (bool)e.Parameter)
                        {
                            dataContent.SaveWellName();
                            e.Cancel();
                        }
                    });
                });

                return createWellInfoCmd;
            }
        }

        public RelayCommand DownLoadCmd
        {
            get
            {
                downLoadCmd = downLoadCmd ?? new RelayCommand(() =>
                {
                    if (!IsSetBaseInfo)
                    {
                        SettingSystem();
                        return;
                    } 
                    var uc = new PopDownload();
                    var dataContent = uc.DataContext as DownloadDataViewModel;
                    if (dataContent == null)
                    {
                        return;
                    }

                    // TaskItems is cleared both before showing and in the opened handler, so items
                    // left from a previous run never appear.
                    dataContent.TaskItems.Clear();
                    DialogHost.Show(uc, "RootDialog", (a, e) =>
                    {
                        dataContent.TaskItems.Clear();
                    }, (a, e) =>
                    {
                        if (e.Parameter != null && (bool)e.Parameter)
                        {
                           
                        }
                    });
                });

                return downLoadCmd;
            }
        }

        public RelayCommand BackUpCmd
        {
            get
            {
                backUpCmd = backUpCmd ?? new RelayCommand(() =>
                {
                    // Uses the WinForms folder picker; any result other than OK does nothing.
                    FolderBrowserDialog dialog = new FolderBrowserDialog();
                    DialogResult result = dialog.ShowDialog();
                    if (result == System.Windows.Forms.DialogResult.OK)
                    {
                        string filePath = dialog.SelectedPath;
                        BackUpDb(filePath);

                    }
                });

                return backUpCmd;
            }
        }
        public RelayCommand RestoreCmd
        {
            get
            {
                restoreCmd = restoreCmd ?? new RelayCommand(() =>
                {

                    // The confirmation box comes first; the file picker opens only inside its
                    // confirm callback. The filter lists .bak first and also allows any file.
                    ClientHelper.ShowCfmMessageBox(ShowMessageKey.Message_RestoreDb, () =>
                    { 
                        OpenFileDialog dialog = new OpenFileDialog();
                        dialog.Filter = "(*.bak)|*.bak|All files(*.*)|*.*";
                        DialogResult result = dialog.ShowDialog();//弹出对话框
                        if (result == System.Windows.Forms.DialogResult.OK)
                        {
                            string filePath = dialog.FileName;
                            RestoreDb(filePath);

                        }
                    });
                });

                return restoreCmd;
            }
        }                

        public RelayCommand SystemSettingCmd
        {
            get
            {
                systemSettingCmd = systemSettingCmd ?? new RelayCommand(() => 
                {
                    // Not gated by IsSetBaseInfo, since this is the dialog that sets it.
                    SettingSystem();
                });

                return systemSettingCmd;
            }
        }
        #endregion

        /// <summary>
        /// 上传命令
        /// </summary> 
        public RelayCommand UploadCmd
        {
            get
            {
                uploadCmd = uploadCmd ?? new RelayCommand(() =>
                {
                    if (!IsSetBaseInfo)
                    {
                        SettingSystem();
                        return;
                    }
                    // Upload work is not done here; the command only sends the string "true" under
                    // the UploadData key to whichever handler is registered for it.
                    Messenger.Default.Send("true", StringKey.UploadData);
                });
                return uploadCmd;
            }
        }

        private void RegisterMessage()
        {
            Messenger.Default.Register<Visibility>(this, StringKey.ShowDefaultPage, (isShow) =>
            {
                DefaultPageShow = isShow;
            });

            Messenger.Default.Register<string>(this, StringKey.ClosePopPage, (type) =>
            {
                // The message payload is ignored; any ClosePopPage message sets the flag to false.
                ClosePopPage = false;
            });

           
        }

        #region 备份还原

        private RelayCommand backUpCmd;
        private RelayCommand restoreCmd;
        private RelayCommand uploadCmd;
        private RelayCommand aboutCmd;

        private void BackUpDb(string dist)
        {
            // Copies CymeDor.db from the application folder to SELRIREX-<yyyyMMddHHmmss>.bak,
            // a 14-digit timestamp to the second. CopyTo does not overwrite, so a second backup to
            // the same folder within one second throws IOException.
            FileInfo targetFile = new FileInfo(System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "CymeDor.db"));
            string distFile = System.IO.Path.Combine(dist, "SELRIREX-" + DateTime.Now.ToString("yyyyMMddHHmmss") + ".bak");

            targetFile.CopyTo(distFile);
            // Reached only when CopyTo succeeds; a copy exception propagates out of the command
            // and the message is not shown.
            ClientHelper.ShowInfoMessageBox(ShowMessageKey.Message_BackUpDb);
        }
                
        public void RestoreDb(string filePath)
        {
            // A missing file returns silently, with no message and no change to the database.
            if (!File.Exists(filePath))
            {
                return;
            }

            string targetFile = System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "CymeDor.db");

            // Overwrites CymeDor.db in the application folder while the application is running,
            // then calls ClientHelper.RestStart at once with no success message.
            File.Copy(filePath, targetFile, true);
            ClientHelper.RestStart(true);
        }

        #endregion        

        /// <summary>
        /// 关于命令
        /// </summary>
        public RelayCommand AboutCmd
        {
            get
            {
                aboutCmd = aboutCmd ?? new RelayCommand(() =>
                {
                    var uc = new UserControls.About();
                    DialogHost.Show(uc, "RootDialog", (a, e) =>
                    {
                    }, (a, e) =>
                    {
                        if (e.Parameter != null && (bool)e.Parameter)
                        {

                        }
                    });
                });
                return aboutCmd;

            }
        }

        /// <summary>
        /// async void so it can await the dialog. On a confirm, the dialog closes only when the
        /// settings view model saved and IsSetBaseInfo is true when checked after that save. A
        /// close with a false or null parameter closes without saving.
        /// </summary>
        private async void SettingSystem()
        {          


            var uc = new PopSystemSetting();
            await DialogHost.Show(uc, "RootDialog", (a, e) =>
            {
              
            }, (a, e) =>
            {
                if (e.Parameter != null && (bool)e.Parameter)
                {
                    // If the control's DataContext is not a SystemSettingViewModel, isSave stays
                    // false and a confirm can never close the dialog.
                    var viewModel = uc.DataContext as SystemSettingViewModel;
                    bool isSave = false;
                    if (viewModel != null)
                    {
                        isSave = viewModel.SaveLoginUserInfo();
                    }

                    if (!(IsSetBaseInfo && isSave))
                    {
                        e.Cancel();
                    }
                }
            });
        }

        private RelayCommand syncUserInfoCmd;
        private RelayCommand helpCmd;

        /// <summary>
        /// 同步数据
        /// </summary>
        public RelayCommand SyncUserInfoCmd
        {
            get
            {
                syncUserInfoCmd = syncUserInfoCmd ?? new RelayCommand(() =>
                {
                    if (!IsSetBaseInfo)
                    {
                        SettingSystem();
                        return;
                    }

                    var uc = new PopUserDataSync();
                    var dataContent = uc.DataContext as UserDataSyncViewModel;
                    if (dataContent == null)
                    {
                        return;
                    }
                    // Null-conditional, unlike DownLoadCmd, so a null UserInfoTaskItems is
                    // skipped; DownloadStatus is reset each time the dialog opens.
                    dataContent.UserInfoTaskItems?.Clear();
                    DialogHost.Show(uc, "RootDialog", (a, e) =>
                    {
                        dataContent.DownloadStatus = null;
                    }, (a, e) =>
                    {
                        if (e.Parameter != null && (bool)e.Parameter)
                        {
                            
                        }
                    });
                });

                return syncUserInfoCmd;
            }
        }

        public RelayCommand HelpCmd
        {
            get
            {
                helpCmd = helpCmd ?? new RelayCommand(() =>
                {
                    // Shown without the IsSetBaseInfo check, like About; both closing handlers
                    // ignore the result.
                    var uc = new UcHelp();
                    DialogHost.Show(uc, "RootDialog", (a, e) =>
                    {
                    }, (a, e) =>
                    {
                        if (e.Parameter != null && (bool)e.Parameter)
                        {

                        }
                    });
                });
                return helpCmd;
            }
        }
    }
}
