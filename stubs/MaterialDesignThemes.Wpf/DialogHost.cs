// Stand-in for MaterialDesignThemes' DialogHost (with IsOpen, CloseDialogCommand, the opened/closing handler
// delegates and their event data): a WPF ContentControl that shows a dialog over its own content, with
// only the members CymeDor's client uses and its views set.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace MaterialDesignThemes.Wpf
{
    public delegate void DialogOpenedEventHandler(object sender, DialogOpenedEventArgs eventArgs);

    public delegate void DialogClosingEventHandler(object sender, DialogClosingEventArgs eventArgs);

    /// <summary>The data of the handler DialogHost.Show calls once the dialog is shown.</summary>
    public class DialogOpenedEventArgs : EventArgs
    {
        internal DialogOpenedEventArgs()
        {
        }
    }

    /// <summary>The data of the handler DialogHost.Show calls before the dialog closes.</summary>
    public class DialogClosingEventArgs : EventArgs
    {
        internal DialogClosingEventArgs(object parameter)
        {
            Parameter = parameter;
        }

        /// <summary>The close parameter (the CloseDialogCommand's CommandParameter).</summary>
        public object Parameter { get; }

        internal bool IsCancelled { get; private set; }

        /// <summary>Keeps the dialog open.</summary>
        public void Cancel() => IsCancelled = true;
    }

    /// <summary>
    /// The type of DialogHost.CloseDialogCommand: a RoutedCommand. Executed from a control inside a
    /// dialog, it closes the innermost open dialog around it with the CommandParameter. Executed from
    /// code with no target (<c>Execute(parameter, null)</c>), it closes the most recently opened dialog.
    /// </summary>
    public sealed class CloseDialogRoutedCommand : RoutedCommand
    {
        internal CloseDialogRoutedCommand()
            : base("CloseDialog", typeof(DialogHost))
        {
        }

        public new void Execute(object parameter, IInputElement target)
        {
            if (target == null)
                DialogHost.CloseMostRecent(parameter);
            else
                base.Execute(parameter, target);
        }
    }

    /// <summary>
    /// Shows its Content and, while a dialog is open, the dialog content in a box over a dimmed cover
    /// of the Content. While it is loaded (in a shown window), Show finds it by its Identifier.
    /// </summary>
    public class DialogHost : ContentControl
    {
        public static readonly CloseDialogRoutedCommand CloseDialogCommand = new CloseDialogRoutedCommand();

        public static readonly DependencyProperty IdentifierProperty = DependencyProperty.Register(
            nameof(Identifier), typeof(object), typeof(DialogHost), new PropertyMetadata(null));

        public static readonly DependencyProperty IsOpenProperty = DependencyProperty.Register(
            nameof(IsOpen), typeof(bool), typeof(DialogHost),
            new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnIsOpenChanged));

        private static readonly ControlTemplate HostTemplate = CreateTemplate();
        private static readonly List<WeakReference<DialogHost>> AllHosts = new List<WeakReference<DialogHost>>();
        private static readonly List<DialogHost> OpenHosts = new List<DialogHost>();

        private FrameworkElement cover;
        private ContentControl dialog;
        private TaskCompletionSource<object> completion;
        private DialogClosingEventHandler closingHandler;

        public DialogHost()
        {
            Template = HostTemplate;
            AllHosts.RemoveAll(r => !r.TryGetTarget(out _));
            AllHosts.Add(new WeakReference<DialogHost>(this));
            CommandBindings.Add(new CommandBinding(CloseDialogCommand,
                (s, e) => Close(e.Parameter),
                (s, e) =>
                {
                    // A host with no open dialog lets the command go on to an outer host.
                    e.CanExecute = completion != null;
                    e.ContinueRouting = completion == null;
                }));
        }

        /// <summary>The name by which Show finds this host.</summary>
        public object Identifier
        {
            get { return GetValue(IdentifierProperty); }
            set { SetValue(IdentifierProperty, value); }
        }

        /// <summary>
        /// True while a dialog is shown (binds two-way). Set to false, it closes the dialog without
        /// calling the closing handler; the Show task completes with null.
        /// </summary>
        public bool IsOpen
        {
            get { return (bool)GetValue(IsOpenProperty); }
            set { SetValue(IsOpenProperty, value); }
        }

        private static void OnIsOpenChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (!(bool)e.NewValue)
                ((DialogHost)d).End(null);
        }

        /// <summary>
        /// Shows <paramref name="content"/> in the loaded DialogHost whose Identifier equals
        /// <paramref name="dialogIdentifier"/> and calls <paramref name="openedEventHandler"/>. The task
        /// completes with the close parameter once the dialog has closed. Throws if no loaded host (or
        /// more than one) has that identifier, or if that host already shows a dialog.
        /// </summary>
        public static Task<object> Show(object content, object dialogIdentifier,
            DialogOpenedEventHandler openedEventHandler, DialogClosingEventHandler closingEventHandler)
        {
            if (content == null)
                throw new ArgumentNullException(nameof(content));
            List<DialogHost> hosts = LoadedHosts().Where(h => Equals(h.Identifier, dialogIdentifier)).ToList();
            if (hosts.Count == 0)
                throw new InvalidOperationException($"No loaded DialogHost has the Identifier '{dialogIdentifier}'.");
            if (hosts.Count > 1)
                throw new InvalidOperationException($"More than one loaded DialogHost has the Identifier '{dialogIdentifier}'.");
            return hosts[0].Open(content, openedEventHandler, closingEventHandler);
        }

        /// <summary>
        /// The hosts that are in a shown window. (Checked directly rather than through the Loaded
        /// event, so that a host is found from its window's own Loaded handler too.)
        /// </summary>
        private static IEnumerable<DialogHost> LoadedHosts()
        {
            foreach (WeakReference<DialogHost> reference in AllHosts)
            {
                if (reference.TryGetTarget(out DialogHost host) && PresentationSource.FromVisual(host) != null)
                    yield return host;
            }
        }

        internal static void CloseMostRecent(object parameter)
        {
            if (OpenHosts.Count > 0)
                OpenHosts[OpenHosts.Count - 1].Close(parameter);
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            cover = GetTemplateChild("PART_Cover") as FrameworkElement;
            dialog = GetTemplateChild("PART_Dialog") as ContentControl;
        }

        private Task<object> Open(object content, DialogOpenedEventHandler opened, DialogClosingEventHandler closing)
        {
            if (completion != null)
                throw new InvalidOperationException($"The DialogHost '{Identifier}' already shows a dialog.");
            ApplyTemplate();
            completion = new TaskCompletionSource<object>(TaskCreationOptions.RunContinuationsAsynchronously);
            closingHandler = closing;
            dialog.Content = content;
            cover.Visibility = Visibility.Visible;
            OpenHosts.Add(this);
            SetCurrentValue(IsOpenProperty, true);
            Task<object> task = completion.Task;
            opened?.Invoke(this, new DialogOpenedEventArgs());
            return task;
        }

        private void Close(object parameter)
        {
            if (completion == null)
                return;
            var args = new DialogClosingEventArgs(parameter);
            closingHandler?.Invoke(this, args);
            if (!args.IsCancelled)
                End(parameter);
        }

        private void End(object parameter)
        {
            if (completion == null)
                return;
            TaskCompletionSource<object> done = completion;
            completion = null;
            closingHandler = null;
            OpenHosts.Remove(this);
            cover.Visibility = Visibility.Collapsed;
            dialog.Content = null;
            SetCurrentValue(IsOpenProperty, false);
            done.TrySetResult(parameter);
        }

        private static ControlTemplate CreateTemplate()
        {
            var root = new FrameworkElementFactory(typeof(Grid));
            root.AppendChild(new FrameworkElementFactory(typeof(ContentPresenter)));

            var cover = new FrameworkElementFactory(typeof(Grid), "PART_Cover");
            var dim = new SolidColorBrush(Color.FromArgb(0x80, 0, 0, 0));
            dim.Freeze();
            cover.SetValue(Panel.BackgroundProperty, dim);
            cover.SetValue(VisibilityProperty, Visibility.Collapsed);

            var box = new FrameworkElementFactory(typeof(Border));
            box.SetValue(Border.BackgroundProperty, SystemColors.WindowBrush);
            box.SetValue(HorizontalAlignmentProperty, HorizontalAlignment.Center);
            box.SetValue(VerticalAlignmentProperty, VerticalAlignment.Center);

            var dialog = new FrameworkElementFactory(typeof(ContentControl), "PART_Dialog");
            dialog.SetValue(FocusableProperty, false);
            dialog.SetValue(IsTabStopProperty, false);

            box.AppendChild(dialog);
            cover.AppendChild(box);
            root.AppendChild(cover);

            var template = new ControlTemplate(typeof(DialogHost)) { VisualTree = root };
            template.Seal();
            return template;
        }
    }
}
