/*
 * Shows modal message boxes and looks up localized text in the application resources, falling back
 * to the key itself so that plain text can be passed in place of a key. ChangeLanguage swaps which
 * of the two language dictionaries is merged into the application resources, so later
 * GetResourceValue lookups return text in that language. RestStart launches a new copy of the
 * running executable and then shuts this one down. OnPreviewGotKeyboardFocus selects all text in a
 * TextBox when it gains keyboard focus.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using CymeDor.Entity;

namespace CymeDor.Client
{
    /// <summary>
    /// 客户端帮助类：消息框、多语言资源、重启
    /// </summary>
    public static class ClientHelper
    {
        /// <summary>
        /// 中文资源字典
        /// </summary>
        private const string ZhCnDictionary = "/CymeDor.Client;component/Lang/zh-CN.xaml";

        /// <summary>
        /// 英文资源字典
        /// </summary>
        private const string EnUsDictionary = "/CymeDor.Client;component/Lang/en-US.xaml";

        /// <summary>
        /// 显示提示框（模态，不经过 RootDialog）
        /// </summary>
        /// <param name="keyOrText">资源键，找不到时按原文显示</param>
        /// <param name="onClosed">关闭后执行</param>
        public static void ShowInfoMessageBox(string keyOrText, Action onClosed = null)
        {
            // onClosed runs only after MessageBox.Show returns, that is, after the user has closed
            // the box.
            MessageBox.Show(GetResourceValue(keyOrText), GetResourceValue(ShowMessageKey.Tip_Title));
            onClosed?.Invoke();
        }

        /// <summary>
        /// 显示确认框（模态，不经过 RootDialog），确定时执行回调
        /// </summary>
        /// <param name="key">资源键</param>
        /// <param name="onConfirm">确定后执行</param>
        public static void ShowCfmMessageBox(string key, Action onConfirm)
        {
            // Cancel or closing the box runs nothing.
            if (MessageBox.Show(GetResourceValue(key), GetResourceValue(ShowMessageKey.Tip_Title), MessageBoxButton.OKCancel) == MessageBoxResult.OK)
            {
                onConfirm();
            }
        }

        /// <summary>
        /// 取当前语言的资源文本，找不到时返回键本身
        /// </summary>
        /// <param name="key">资源键</param>
        /// <returns>资源文本</returns>
        public static string GetResourceValue(string key)
        {
            // TryFindResource gives null for a missing key, and the as-cast gives null for a
            // resource that is not a string; both fall back to the key, so a sentence passed in is
            // shown unchanged.
            return Application.Current.TryFindResource(key) as string ?? key;
        }

        /// <summary>
        /// 切换界面语言：替换合并的语言资源字典
        /// </summary>
        /// <param name="language">语言</param>
        public static void ChangeLanguage(ELanguage language)
        {
            var dictionaries = Application.Current.Resources.MergedDictionaries;
            // Matching by file-name suffix finds whichever of the two language dictionaries is
            // currently merged, including one added in XAML; only the first match is removed.
            var current = dictionaries.FirstOrDefault(d => d.Source != null && (d.Source.OriginalString.EndsWith("zh-CN.xaml") || d.Source.OriginalString.EndsWith("en-US.xaml")));
            if (current != null)
            {
                dictionaries.Remove(current);
            }
            // Any language other than English selects Chinese. The new dictionary is added last,
            // so its keys take precedence over dictionaries merged earlier.
            dictionaries.Add(new ResourceDictionary { Source = new Uri(language == ELanguage.English ? EnUsDictionary : ZhCnDictionary, UriKind.Relative) });
        }

        /// <summary>
        /// 重启客户端：启动当前程序后关闭本程序
        /// </summary>
        /// <param name="b">恢复数据库后传true；重启方式相同</param>
        public static void RestStart(bool b = false)
        {
            // The new process is started before Shutdown, so the two instances briefly run at the
            // same time.
            Process.Start(Process.GetCurrentProcess().MainModule.FileName);
            Application.Current.Shutdown();
        }

        /// <summary>
        /// 类处理程序：文本框获得键盘焦点时全选其文本
        /// </summary>
        /// <param name="sender">注册类处理程序的控件</param>
        /// <param name="e">焦点变化参数</param>
        public static void OnPreviewGotKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            (e.NewFocus as TextBox)?.SelectAll();
        }
    }
}
