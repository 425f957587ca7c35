/*
 * Starts and stops the WPF client, and the order of the startup steps matters. OnStartup
 * configures logging, updates the database, loads the server list and restores the saved online
 * user. It then switches the resource language, registers the view-model locator and checks the
 * client version. Only after MainWindow is shown does it start a Quartz scheduler that runs
 * SyncDataJob every five minutes. OnExit shuts that scheduler down and cleans up the locator.
 * GlobalUser.CurrentUser is shared state: ChangeLanguage reads its language, so it has to be set
 * before that call.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows;
using CymeDor.Client.ViewModel;
using CymeDor.Common;
using CymeDor.Entity;
using CymeDor.Entity.PlatForm;
using CymeDor.Entity.QFEntity;
using CymeDor.Services;
using log4net.Config;
using Quartz;
using Quartz.Impl;

namespace CymeDor.Client
{
    /// <summary>
    /// App.xaml 的交互逻辑：客户端的启动与退出
    /// </summary>
    public partial class App : Application
    {
        /// <summary>
        /// 后台同步审核结果的调度器
        /// </summary>
        private IScheduler scheduler;

        /// <summary>
        /// 启动：日志、数据库结构、服务地址、当前用户、语言、版本、主窗体、后台同步
        /// </summary>
        /// <param name="e">启动参数</param>
        protected override async void OnStartup(StartupEventArgs e)
        {
            // Raises the Startup event before any of the client's own setup runs.
            base.OnStartup(e);

            // Logging is configured before DBUpdater.Exec, so anything logged from there on uses
            // this configuration. The path is built from the executable's folder, not the working
            // directory.
            XmlConfigurator.Configure(new FileInfo(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Config", "log4net.config")));
            DBUpdater.Exec();

            // 服务器列表读入 GlobalUser.ServiceConfig；ServiceUrl 留空，由下一次请求的 ChcekNetwork 选择默认或第一个可用的服务器
            ServiceConfigService.GetServiceConfig();

            // 保存的用户为在线用户（ClientLoginConfigService.CreateUpdate），没有时为空用户，首页会打开系统设置
            var loginConfig = Utility.CreateInstance<ClientLoginConfigService>().QueryData(new QF_ClientLoginConfig { UserStatus = EUserStatus.OnLine }).FirstOrDefault();
            // With no online user saved, GlobalUser.CurrentUser keeps the value it already held,
            // and the language below is read from that value.
            if (loginConfig != null)
            {
                GlobalUser.CurrentUser = new UserLoginInfo
                {
                    UserCode = loginConfig.UserCode,
                    UserPsd = loginConfig.UserPsd,
                    UserName = loginConfig.UserName,
                    CurrentLanguage = loginConfig.Language,
                    BitSizeType = loginConfig.BitSizeType
                };
            }
            ClientHelper.ChangeLanguage(GlobalUser.CurrentUser.CurrentLanguage);

            // 视图通过 {StaticResource Locator} 取视图模型；首页视图模型的构造函数读取当前用户，所以在加载用户之后创建
            var locator = new ViewModelLocator();
            Resources["Locator"] = locator;

            // 版本检查在语言之后，新版本提示才有当前语言的文本
            locator.Main.ClientVersion = ClientUpdater.GetClientVersion();
            if (ClientUpdater.IsUpdate())
            {
                ClientHelper.ShowInfoMessageBox(ShowMessageKey.SysUpdate_UpdateTip);
            }

            // The scheduler is created after this line, so the first sync, which fires at once
            // because of StartNow, cannot run before the main window exists.
            new MainWindow().Show();

            // 间隔代码中没有规定，取5分钟
            scheduler = await new StdSchedulerFactory().GetScheduler();
            await scheduler.ScheduleJob(JobBuilder.Create<SyncDataJob>().Build(),
                TriggerBuilder.Create().StartNow().WithSimpleSchedule(x => x.WithIntervalInMinutes(5).RepeatForever()).Build());
            await scheduler.Start();
        }

        /// <summary>
        /// 退出（包括 ClientHelper.RestStart 重启时）：停止后台同步
        /// </summary>
        /// <param name="e">退出参数</param>
        protected override void OnExit(ExitEventArgs e)
        {
            // scheduler is still null if the app exits before OnStartup reaches the GetScheduler
            // await, hence the null-conditional; the task returned by Shutdown is not awaited.
            scheduler?.Shutdown();
            ViewModelLocator.Cleanup();
            base.OnExit(e);
        }
    }
}
