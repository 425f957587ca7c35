/*
 * Registers the client's nine view models with MVVM Light's SimpleIoc and exposes each one as a
 * property for XAML binding. The constructor points ServiceLocator at SimpleIoc.Default before
 * registering. Each property resolves its type through ServiceLocator.Current, and SimpleIoc
 * returns the same instance on every read by default. So state such as UploadDataViewModel's sysno
 * lists is shared by every view bound to it.
 */
using CommonServiceLocator;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Ioc;
using System;
using System.Windows.Controls;
using CymeDor.Common;

namespace CymeDor.Client.ViewModel
{
    public class ViewModelLocator
    {
        public ViewModelLocator()
        {
            // This must run before any property is read, since every property resolves through
            // ServiceLocator.Current.
            ServiceLocator.SetLocatorProvider(() =>
            SimpleIoc.Default
            );


            SimpleIoc.Default.Register<MainViewModel>();
            SimpleIoc.Default.Register<RecordInfoViewModel>();
            SimpleIoc.Default.Register<CreateWellViewModel>();
            SimpleIoc.Default.Register<SystemSettingViewModel>();
            SimpleIoc.Default.Register<DefaultPageViewModel>();
            SimpleIoc.Default.Register<DrillingBitViewModel>();
            SimpleIoc.Default.Register<DownloadDataViewModel>();
            SimpleIoc.Default.Register<UserDataSyncViewModel>();
            SimpleIoc.Default.Register<UploadDataViewModel>();
        }

        public UploadDataViewModel UploadDataVM
        {
            // Each read returns the shared instance, not a new one.
            get => ServiceLocator.Current.GetInstance<UploadDataViewModel>();
        }
        public UserDataSyncViewModel SyncUserData
        {
            get
            {
                return ServiceLocator.Current.GetInstance<UserDataSyncViewModel>();
            }
        }
        public DownloadDataViewModel DownLoadVM
        {
            get => ServiceLocator.Current.GetInstance<DownloadDataViewModel>();
        }
        public DrillingBitViewModel DrillingBitVM
        {
            get => ServiceLocator.Current.GetInstance<DrillingBitViewModel>();
        }
        public SystemSettingViewModel SystemSettingVM
        {
            get => ServiceLocator.Current.GetInstance<SystemSettingViewModel>();
        }

        public MainViewModel Main
        {
            get => ServiceLocator.Current.GetInstance<MainViewModel>();
        }
        public RecordInfoViewModel RecordInfoVM
        {
            get => ServiceLocator.Current.GetInstance<RecordInfoViewModel>();
        }
        public CreateWellViewModel CreateWellVM
        {
            get => ServiceLocator.Current.GetInstance<CreateWellViewModel>();
        }
        public DefaultPageViewModel DefaultPageVM
        {
            get => ServiceLocator.Current.GetInstance<DefaultPageViewModel>();
        }

        public static void Cleanup()
        {
        }


        /// <summary>
        /// Maps two page keys to XAML pages; a navigation key not configured here has no page.
        /// </summary>
        private GalaSoft.MvvmLight.Views.INavigationService CreateNavigationService()
        {
            NavigationService navigationService = new NavigationService();
            // Relative pack URIs resolve the pages inside the CymeDor.Client assembly.
            navigationService.Configure(StringKey.NavigateToPageDefault, new Uri("/CymeDor.Client;component/Pages/DefaultPage.xaml", UriKind.Relative));
            navigationService.Configure(StringKey.NavigateToPageRecord, new Uri("/CymeDor.Client;component/Pages/RecordInfo.xaml", UriKind.Relative));
            return navigationService;
        }
    }
}
