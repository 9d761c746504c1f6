/*
 * Extension methods that walk the WPF visual tree lazily: Descendents goes depth-first, each child
 * before its subtree, down to a depth limit, and Ancestors climbs parent by parent to the root.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;

namespace QuariNex.Platform.Client.Controls
{
    public static class VisualTreeEnumeration
    {
        /// <summary>
        /// A depth of 0 yields only the direct children and 1 adds grandchildren; each child is
        /// yielded before its own children.
        /// </summary>
        public static IEnumerable<DependencyObject> Descendents(this DependencyObject root, int depth)
        {
            int count = VisualTreeHelper.GetChildrenCount(root);
            for (int i = 0; i < count; i++)
            {
                var child = VisualTreeHelper.GetChild(root, i);
                yield return child;
                if (depth > 0)
                {
                    foreach (DependencyObject descendent in Descendents(child, depth - 1))
                    {
                        yield return descendent;
                    }
                }
            }
        }

        public static IEnumerable<DependencyObject> Descendents(this DependencyObject root)
        {
            // int.MaxValue serves as no depth limit in practice.
            return Descendents(root, int.MaxValue);
        }

        public static IEnumerable<DependencyObject> Ancestors(this DependencyObject root)
        {
            // Starts at the parent, so the root itself is never yielded; the walk ends at the
            // first null parent.
            var current = VisualTreeHelper.GetParent(root);
            while (current != null)
            {
                yield return current;
                current = VisualTreeHelper.GetParent(current);
            }
        }
    }
}
