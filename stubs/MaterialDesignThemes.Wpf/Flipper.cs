// Stand-in for MaterialDesignThemes' Flipper: a WPF control showing FrontContent, or BackContent while
// IsFlipped, toggled by FlipCommand; only the members CymeDor's client uses and its views set.
using System.Collections;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;

namespace MaterialDesignThemes.Wpf
{
    /// <summary>
    /// Shows FrontContent, or BackContent while IsFlipped is true (no animation). FlipCommand, executed
    /// from a control inside the Flipper, toggles IsFlipped.
    /// </summary>
    public class Flipper : Control
    {
        public static readonly RoutedCommand FlipCommand = new RoutedCommand("Flip", typeof(Flipper));

        public static readonly DependencyProperty FrontContentProperty = DependencyProperty.Register(
            nameof(FrontContent), typeof(object), typeof(Flipper), new PropertyMetadata(null, OnSideChanged));

        public static readonly DependencyProperty BackContentProperty = DependencyProperty.Register(
            nameof(BackContent), typeof(object), typeof(Flipper), new PropertyMetadata(null, OnSideChanged));

        /// <summary>
        /// IsFlipped has no change callback here, so no IsFlippedChanged routed event is raised,
        /// while the library's Flipper raises that event whenever IsFlipped changes.
        /// </summary>
        public static readonly DependencyProperty IsFlippedProperty = DependencyProperty.Register(
            nameof(IsFlipped), typeof(bool), typeof(Flipper),
            new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        private static readonly ControlTemplate FlipperTemplate = CreateTemplate();

        static Flipper()
        {
            CommandManager.RegisterClassCommandBinding(typeof(Flipper), new CommandBinding(FlipCommand, (s, e) =>
            {
                var flipper = (Flipper)s;
                flipper.SetCurrentValue(IsFlippedProperty, !flipper.IsFlipped);
            }));
        }

        public Flipper()
        {
            // The template is set here as a local value, so a Template setter in any style is
            // ignored. The library's Flipper takes its template from its default theme style
            // instead.
            Template = FlipperTemplate;
        }

        public object FrontContent
        {
            get { return GetValue(FrontContentProperty); }
            set { SetValue(FrontContentProperty, value); }
        }

        public object BackContent
        {
            get { return GetValue(BackContentProperty); }
            set { SetValue(BackContentProperty, value); }
        }

        public bool IsFlipped
        {
            get { return (bool)GetValue(IsFlippedProperty); }
            set { SetValue(IsFlippedProperty, value); }
        }

        /// <summary>Both sides, so that bindings and resources reach the hidden one too.</summary>
        protected override IEnumerator LogicalChildren
        {
            get
            {
                var children = new List<object>();
                if (FrontContent != null)
                    children.Add(FrontContent);
                if (BackContent != null)
                    children.Add(BackContent);
                return children.GetEnumerator();
            }
        }

        private static void OnSideChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var flipper = (Flipper)d;
            flipper.RemoveLogicalChild(e.OldValue);
            flipper.AddLogicalChild(e.NewValue);
        }

        private static ControlTemplate CreateTemplate()
        {
            var root = new FrameworkElementFactory(typeof(Grid));

            var front = new FrameworkElementFactory(typeof(ContentPresenter), "PART_Front");
            front.SetBinding(ContentPresenter.ContentProperty,
                new Binding(nameof(FrontContent)) { RelativeSource = RelativeSource.TemplatedParent });
            root.AppendChild(front);

            var back = new FrameworkElementFactory(typeof(ContentPresenter), "PART_Back");
            back.SetBinding(ContentPresenter.ContentProperty,
                new Binding(nameof(BackContent)) { RelativeSource = RelativeSource.TemplatedParent });
            back.SetValue(VisibilityProperty, Visibility.Collapsed);
            root.AppendChild(back);

            var template = new ControlTemplate(typeof(Flipper)) { VisualTree = root };
            var flipped = new Trigger { Property = IsFlippedProperty, Value = true };
            flipped.Setters.Add(new Setter(VisibilityProperty, Visibility.Collapsed, "PART_Front"));
            flipped.Setters.Add(new Setter(VisibilityProperty, Visibility.Visible, "PART_Back"));
            template.Triggers.Add(flipped);
            template.Seal();
            return template;
        }
    }
}
