/*
 * Code-behind for the upload popup: when an upload-complete message carrying true arrives, the
 * save button becomes a close button for the enclosing DialogHost.
 */
using System.Windows;
using System.Windows.Controls;
using GalaSoft.MvvmLight.Messaging;
using MaterialDesignThemes.Wpf;
using CymeDor.Common;
using CymeDor.Entity;

namespace CymeDor.Client.UserControls
{
    /// <summary>
    /// PopUpload.xaml 的交互逻辑
    /// </summary>
    public partial class PopUpload : UserControl
    {
        public PopUpload()
        {
            InitializeComponent();
            Messenger.Default.Register<bool>(this, StringKey.UploadComplated, (bool isComplate) =>
            {
                if (isComplate)
                {
                    // The label follows the current user's language, "关闭" for Chinese and "Close"
                    // otherwise.
                    this.BtnSave.Content = GlobalUser.CurrentUser.CurrentLanguage == ELanguage.Chinese ? "关闭" : "Close";
                    // After this swap the button closes the dialog with the parameter false.
                    this.BtnSave.Command = DialogHost.CloseDialogCommand;
                    this.BtnSave.CommandParameter = false;
                }
            });
        }
    }
}
