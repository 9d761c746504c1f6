/*
 * Searches the WPF trees for an element of a given type. FindVisualChild goes downward depth
 * first: it tests each child in order and explores that child's whole subtree before moving to the
 * next sibling, then returns the first match. FindVisualParent goes upward through visual parents.
 * For content elements such as text runs, it first climbs logical parents until it reaches a
 * visual one. Both turn any exception into null, so null means either not found or not searchable.
 */
using System;
using System.Windows;
using System.Windows.Media;
using Media = System.Windows.Media;
using Media3D = System.Windows.Media.Media3D;

namespace QuariNex.Controls.Wpf.Utils
{
    /// <summary>
    /// Provides static helper methods for obtaining information about a given element in the visual or logical
    /// tree.
    /// </summary>
    public static class VisualHelper
    {
        #region Methods

        /// <summary>
        /// Searches the visual tree for a control of type TChildItem.
        /// </summary>
        /// <typeparam name="TChildItem">The type of element for which to search.</typeparam>
        /// <param name="obj">The <see cref="DependencyObject"/> from which to begin the search.</param>
        /// <returns>The control instance, if found; null otherwise.</returns>
        public static TChildItem FindVisualChild<TChildItem>(this DependencyObject obj)
                 where TChildItem : DependencyObject
        {
            try
            {
                // GetChildrenCount throws for null or for an object that is neither Visual nor
                // Visual3D; the catch turns that into a null result.
                for (Int32 i = 0; i < VisualTreeHelper.GetChildrenCount(obj); i++)
                {
                    DependencyObject child = VisualTreeHelper.GetChild(obj, i);

                    if (child != null)
                    {
                        // The start object itself is never tested, only its descendants. For
                        // children [A, B] where B matches and A holds a match deep inside, A's
                        // nested match is returned.
                        if (child is TChildItem)
                        {
                            return (TChildItem)child;
                        }

                        TChildItem foundInChild = FindVisualChild<TChildItem>(child);

                        if (foundInChild != null)
                        {
                            return foundInChild;
                        }
                    }
                }
            }
            catch (Exception)
            {
                return null;
            }
            return null;
        }

        /// <summary>
        /// Searches the visual tree for a control of type TParentItem.
        /// </summary>
        /// <typeparam name="TParentItem">The type of element for which to search.</typeparam>
        /// <param name="obj">The <see cref="DependencyObject"/> from which to begin the search.</param>
        /// <returns>The control instance, if found; null otherwise.</returns>
        public static TParentItem FindVisualParent<TParentItem>(DependencyObject obj) where TParentItem : DependencyObject
        {
            DependencyObject element = obj;

            try
            {
                if (element is Media.Visual || element is Media3D.Visual3D)
                {
                    // The start element is tested first, so an obj that already is a TParentItem
                    // is returned as is; reaching the root gives null.
                    while (element != null && !(element is TParentItem))
                    {
                        element = VisualTreeHelper.GetParent(element);
                    }
                }
                else if (element is FrameworkContentElement)
                {
                    FrameworkContentElement fce = obj as FrameworkContentElement;

                    if (fce != null)
                    {
                        // Climbs logical parents while they are content elements. A parent that is
                        // neither Visual nor FrameworkContentElement makes fce null and ends the
                        // climb with no visual result.
                        while (fce.Parent != null && !(fce.Parent is Media.Visual))
                        {
                            fce = fce.Parent as FrameworkContentElement;
                        }

                        if (fce != null && fce.Parent is Media.Visual)
                        {
                            // Continues as a visual search from the first visual ancestor; the
                            // content element and its content parents are never tested against
                            // TParentItem.
                            element = FindVisualParent<TParentItem>(fce.Parent);
                        }
                    }
                }
            }
            catch (Exception)
            {
                return null;
            }

            // Without a visual ancestor, element still holds obj, so a content element that is
            // itself a TParentItem is returned.
            return element as TParentItem;
        }
        #endregion
    }
}
