// Stand-in for DevExpress WPF's DevExpress.Xpf.Core.Native.LayoutHelper: only FindElement, a search of
// the visual tree, which is what CymeDor's client uses.
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Media3D;

namespace DevExpress.Xpf.Core.Native
{
    public static class LayoutHelper
    {
        /// <summary>
        /// Returns the first element, in breadth-first order over the visual tree below
        /// <paramref name="treeRoot"/> (the root included), that <paramref name="predicate"/> accepts;
        /// null if none does.
        /// </summary>
        public static FrameworkElement FindElement(FrameworkElement treeRoot, Predicate<FrameworkElement> predicate)
        {
            if (treeRoot == null || predicate == null)
                return null;
            var queue = new Queue<DependencyObject>();
            queue.Enqueue(treeRoot);
            while (queue.Count > 0)
            {
                DependencyObject current = queue.Dequeue();
                if (current is FrameworkElement element && predicate(element))
                    return element;
                if (!(current is Visual) && !(current is Visual3D))
                    continue;
                int count = VisualTreeHelper.GetChildrenCount(current);
                for (int i = 0; i < count; i++)
                    queue.Enqueue(VisualTreeHelper.GetChild(current, i));
            }
            return null;
        }
    }
}
