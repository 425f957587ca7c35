/*
 * Edits the client's login settings and service address list for the system settings dialog. The
 * constructor loads the current user's stored login row, or a blank one, and turns the service
 * config into one "Name=SiteUrl" line per entry in WebPath. BtnSaveConfig writes WebPath back and
 * reloads the names. MainViewModel calls SaveLoginUserInfo when the dialog is confirmed: it
 * validates, saves the row, replaces GlobalUser.CurrentUser and, when the chosen default service
 * changed, saves that too.
 */
namespace CymeDor.Client.ViewModel
{
    using GalaSoft.MvvmLight;
    using GalaSoft.MvvmLight.Command;
    using GalaSoft.MvvmLight.Messaging;
    using CymeDor.Common;
    using CymeDor.Entity;
    using CymeDor.Entity.PlatForm;
    using CymeDor.Entity.QFEntity;
    using CymeDor.Services;
    using System;
    using System.Collections.ObjectModel;
    using System.Linq;
    using System.Windows.Forms;

    public class SystemSettingViewModel : ClientViewModel
    {
        private RelayCommand btnSaveConfig;
        /// <summary>
        /// LoadData runs in the constructor, so the view model reflects the stored settings at the
        /// moment it was created.
        /// </summary>
        public SystemSettingViewModel()
        {
            LoadData();
            RegisterMessage();
        }

        private ObservableCollection<ClientDict> configItems;
        private ClientDict selectedService;
        private ClientLoginConfig userInfo;
        private string webPath;
        private string selectConfigName;
        private ObservableCollection<string> configNames;
        private bool setFlipped;

        public string WebPath
        {
            get
            {
                return webPath;
            }
            set
            {
                if (webPath != value)
                {
                    webPath = value;
                    RaisePropertyChanged(() => WebPath);
                }
            }
        }

        public string SelectConfigName
        {
            get
            {
                return selectConfigName;
            }
            set
            {
                if (selectConfigName != value)
                {
                    selectConfigName = value;
                    RaisePropertyChanged(() => SelectConfigName);
                }
            }
        }

        public ObservableCollection<string> ConfigName
        {
            get
            {
                return configNames;
            }
            set
            {
                if (configNames != value)
                {
                    configNames = value;
                    RaisePropertyChanged(() => ConfigName);
                }
            }
        }        

        public RelayCommand BtnSaveConfig
        {
            get
            {
                // Flipper is sent after SaveConfig in every case, since SaveConfig reports no
                // failure.
                btnSaveConfig = btnSaveConfig ?? new RelayCommand(() =>
                {
                    SaveConfig();
                    Messenger.Default.Send(true, StringKey.Flipper);
                });
                return btnSaveConfig;
                
            }
        }        

        /// <summary>
        /// 服务配置集合
        /// </summary>
        public ObservableCollection<ClientDict> ConfigItems
        {
            get
            {
                return configItems;
            }

            set
            {
                if (configItems != value)
                {
                    configItems = value;
                    RaisePropertyChanged(() => this.ConfigItems);
                }
            }
        }

        /// <summary>
        /// 选择的服务
        /// </summary>
        public ClientDict SelectedService
        {
            get
            {
                return selectedService;
            }

            set
            {
                if (selectedService != value)
                {
                    selectedService = value;
                    RaisePropertyChanged(() => this.SelectedService);
                }
            }
        }

        /// <summary>
        /// 登录配置信息
        /// </summary>
        public ClientLoginConfig UserInfo
        {
            get
            {
                return userInfo;
            }

            set
            {
                if (userInfo != value)
                {
                    userInfo = value;
                    RaisePropertyChanged(() => this.UserInfo);
                }
            }
        }      

        public override void Cleanup()
        {
            base.Cleanup();
        }

        private void LoadData()
        {
            // Starts from a blank config so UserInfo is never null: with no user code or no stored
            // row, the ?? below keeps this blank one.
            UserInfo = new ClientLoginConfig();

            if (CurrentUser != null && !string.IsNullOrWhiteSpace(CurrentUser.UserCode))
            {
                var loginConfigService = Utility.CreateInstance<ClientLoginConfigService>();
                this.UserInfo = loginConfigService.QueryData(new QF_ClientLoginConfig()
                {
                    UserCode = CurrentUser.UserCode
                }).FirstOrDefault() ?? UserInfo;
            }

            var service = ServiceConfigService.GetServiceConfig();
            this.ConfigName = new ObservableCollection<string>(service.ServiceNameList);
            // For entries A with URL x and B with URL y, WebPath becomes "A=x" and "B=y" joined by
            // Environment.NewLine.
            this.WebPath = string.Join(Environment.NewLine, service.ServiceConfigList.Select(x => string.Format("{0}={1}", x.Name, x.SiteUrl)));
            // Writes the field directly, so no PropertyChanged is raised for SelectConfigName.
            selectConfigName = service.DefaultConfig.Name;
        }

        private void RegisterMessage()
        {
            
        }

        private void SaveConfig()
        {
            // An empty WebPath leaves the stored config unchanged, yet the names are still
            // reloaded and success is still shown.
            if (!string.IsNullOrEmpty(WebPath))
            {
                ServiceConfigService.SaveServiceConfig(WebPath);
            }

            var service = ServiceConfigService.GetServiceConfig();
            ConfigName = new ObservableCollection<string>(service.ServiceNameList);
            ClientHelper.ShowInfoMessageBox(ShowMessageKey.Message_SaveSuccess);
        }

        public bool SaveLoginUserInfo()
        {
            // ClientDictSysNo is always forced to 1 on save.
            UserInfo.ClientDictSysNo = 1;
            // UserInfo was read when this view model was built; the language may have been
            // switched since.
            UserInfo.Language = GlobalUser.CurrentUser.CurrentLanguage;
            // UserName gets the trimmed user code, while UserCode itself stays untrimmed: " abc "
            // gives UserName "abc" and UserCode " abc ". The password is trimmed in place.
            UserInfo.UserName = UserInfo?.UserCode?.Trim();
            UserInfo.UserPsd = UserInfo?.UserPsd?.Trim();

            if (!CheckUserInfo(UserInfo))
            {
                return false;
            }
            var service = Utility.CreateInstance<ClientLoginConfigService>();
            bool isSuc = false;              
            // Compares the untrimmed UserCode with the current user's code.
            if(userInfo.UserCode != GlobalUser.CurrentUser.UserCode)
            {
                  // Switching to another user needs confirmation. On confirm, CurrentUser keeps
                  // only code and password, without language or bit size type, and RestStart is
                  // called. If the user declines, isSuc stays false, so the caller keeps the
                  // dialog open.
                  ClientHelper.ShowCfmMessageBox(ShowMessageKey.SystemSet_CfmSaveUser, () =>
                  {
                          isSuc = service.CreateUpdate(UserInfo);
                          GlobalUser.CurrentUser = new UserLoginInfo
                          {
                              UserCode = this.userInfo.UserCode,
                              UserPsd = this.userInfo.UserPsd

                          };
                          ClientHelper.RestStart();
                  });
            }else
            {
                isSuc = service.CreateUpdate(UserInfo);
                // Once saved, the new UserLoginInfo carries the code and password and keeps the
                // language and bit size type of the previous CurrentUser. Its token is dropped, so
                // the next request logs in again.
                if (isSuc)
                {
                    GlobalUser.CurrentUser = new UserLoginInfo
                    {
                        UserCode = this.userInfo.UserCode,
                        UserPsd = this.userInfo.UserPsd,
                        CurrentLanguage = GlobalUser.CurrentUser.CurrentLanguage,
                        BitSizeType = GlobalUser.CurrentUser.BitSizeType
                    };
                    ClientHelper.ShowInfoMessageBox(ShowMessageKey.Message_SaveSuccess);
                }

            }
           

            // Runs whether or not the user save succeeded. The new default name is written into
            // GlobalUser.ServiceConfig and saved, and GlobalUser.ServiceUrl is cleared.
            if(GlobalUser.ServiceConfig.DefaultConfig.Name != SelectConfigName)
            {
                GlobalUser.ServiceConfig.DefaultConfig.Name = SelectConfigName;
                GlobalUser.ServiceUrl = string.Empty;
                ServiceConfigService.SaveServiceConfig(GlobalUser.ServiceConfig);
            }   
               
            

            return isSuc;

        }

        /// <summary>
        /// Checks UserCode first, then the password, and returns false at the first failure after
        /// showing that field's message. Whitespace-only values count as empty.
        /// </summary>
        private bool CheckUserInfo(ClientLoginConfig loginConfig)
        {
            if (string.IsNullOrWhiteSpace(loginConfig.UserCode))
            {
                ClientHelper.ShowInfoMessageBox(ShowMessageKey.SystemSet_UserCodeEmptiy);
                return false;
            }

            if (string.IsNullOrWhiteSpace(loginConfig.UserPsd))
            {
                ClientHelper.ShowInfoMessageBox(ShowMessageKey.SystemSet_UserPsdEmptiy);
                return false;
            }
            

            return true;
        }
    }
}
