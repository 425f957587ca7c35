/*
 * Base view model for the client's main pages, built on MvvmLight's ViewModelBase. Each settable
 * property stores its value in a backing field and raises PropertyChanged under its own name only
 * when the value changes. CurrentUser and IsSetBaseInfo are computed on each read from the shared
 * GlobalUser.CurrentUser and have no backing field. The logger is created in a field initializer,
 * where GetCurrentMethod is ClientViewModel's constructor, so subclasses also log under
 * ClientViewModel's name.
 */
using GalaSoft.MvvmLight.Command;
using CymeDor.Client.ViewModel;
using CymeDor.Common;
using CymeDor.Entity;
using CymeDor.Entity.PlatForm;
using System.Reflection;
using System.Windows;
using System.Windows.Input;
using CymeDor.Services;
using GalaSoft.MvvmLight;

namespace CymeDor.Client.ViewModel
{
    /// <summary>
    /// ViewModel 主页面的基类
    /// </summary>
    public class ClientViewModel : ViewModelBase
    {
        #region 成员变量

        // 主体窗体的关闭命令
        private ICommand btnCancelCmd;

        // 主体窗体的确认命令
        private ICommand btnYesCmd;

        // 客户端软件版本
        private string clientVersion;

        // 按钮执行状态
        private ExecuteStatus btnExecuteStatus;

        // 日志管理
        public readonly log4net.ILog logger = log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        #endregion

        #region 构造函数

        /// <summary>
        /// 构造函数
        /// </summary>
        public ClientViewModel()
        {
        }

        #endregion

        #region 成员属性

        /// <summary>
        /// 主窗体的关闭命令
        /// </summary>
        public ICommand BtnCancelCmd
        {
            get { return this.btnCancelCmd; }
            set
            {
                // The comparison is by reference, so assigning the same command object again
                // raises no notification.
                if (this.btnCancelCmd != value)
                {
                    this.btnCancelCmd = value;
                    this.RaisePropertyChanged("BtnCancelCmd");
                }
            }
        }

        /// <summary>
        /// 主窗体的确认命令
        /// </summary>
        public ICommand BtnYesCmd
        {
            get { return this.btnYesCmd; }
            set
            {
                if (this.btnYesCmd != value)
                {
                    this.btnYesCmd = value;
                    this.RaisePropertyChanged("BtnYesCmd");
                }
            }
        }

        /// <summary>
        /// 获取当前登录信息
        /// </summary>
        public UserLoginInfo CurrentUser
        {
            get
            {
                // There is no cached copy: each read returns whatever user GlobalUser holds at
                // that moment, so a login change shows up on the next read.
                return GlobalUser.CurrentUser;
            }
        }

        /// <summary>
        /// 判断用户是否有基本信息
        /// </summary>
        public bool IsSetBaseInfo
        {
            get
            {
                // True only when both the user code and the password are non-empty, so a user with
                // a code but no stored password counts as having no base info. Assumes a current
                // user has been set.
                return !string.IsNullOrEmpty(CurrentUser.UserCode) && !string.IsNullOrEmpty(CurrentUser.UserPsd);
            }
        }

        /// <summary>
        /// 客户端版本状态
        /// </summary>
        public string ClientVersion
        {
            get
            {
                return this.clientVersion;
            }
            set
            {
                if (this.clientVersion != value)
                {
                    this.clientVersion = value;
                    this.RaisePropertyChanged("ClientVersion");
                }
            }
        }

        /// <summary>
        /// 按钮执行状态
        /// </summary>
        public ExecuteStatus BtnExecuteStatus
        {
            get
            {
                return this.btnExecuteStatus;
            }
            set
            {
                // Same pattern as the other setters: bindings are notified only on an actual
                // status change.
                if (this.btnExecuteStatus != value)
                {
                    this.btnExecuteStatus = value;
                    this.RaisePropertyChanged("BtnExecuteStatus");
                }
            }
        }

        #endregion
    }
}
