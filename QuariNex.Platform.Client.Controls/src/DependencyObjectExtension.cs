/*
 * Searches the WPF visual tree in both directions. Upwards it finds the first ancestor of a given
 * type, following IBreakVisualParenting objects to their nominal parent instead of the visual one.
 * Downwards it searches depth-first for a child by type and name or by name alone, or enumerates
 * every descendant of a type.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;

namespace QuariNex.Platform.Client.Controls
{
	/// <summary>
	/// Provides extension methods for DependencyObjects.
	/// </summary>
	public static class DependencyObjectExtension
	{
		/// <summary>
		/// Provides a way for searching an objects visual ancestors
		/// </summary>
		public static T FirstVisualAncestorOfType<T>(this DependencyObject element) where T : DependencyObject
		{
			// The element itself is never tested; the search starts with its parent and returns
			// null after passing the root.
			if(element == null)
				return null;

			DependencyObject parent = VisualTreeHelper.GetParent(element);
			while(parent != null)
			{
				if(parent is T)
				{
					return (T)parent;
				}
				if(parent is IBreakVisualParenting)
					parent = ((IBreakVisualParenting)parent).Parent;
				else
					parent = VisualTreeHelper.GetParent(parent);
			}
			return null;
		}

		/// <summary>
		/// Depth-first, testing each child before its subtree. The type must match exactly by full
		/// name, so subclasses of T are skipped, and a null or empty name accepts the first match
		/// of that type.
		/// </summary>
		public static T GetChildObject<T>(this DependencyObject obj, string name) where T : DependencyObject
		{
			for(int i = 0; i < VisualTreeHelper.GetChildrenCount(obj); i++)
			{
				var child = VisualTreeHelper.GetChild(obj, i);
				if(child.GetType().FullName == typeof(T).FullName)
				{
					if(string.IsNullOrEmpty(name) || ((FrameworkElement)child).Name == name)
						return (T)child;
				}

				var childItem = GetChildObject<T>(child, name);
				if(childItem != null && (childItem.GetType().FullName == typeof(T).FullName))
					return childItem;
			}
			return null;
		}

        /// <summary>
        /// Matches by name alone, whatever the type; a null or empty name never matches, so the
        /// whole subtree is walked and null returned.
        /// </summary>
        public static object GetChildObject(this DependencyObject obj, string name)
        {
            for (int i = 0; i < VisualTreeHelper.GetChildrenCount(obj); i++)
            {
                var child = VisualTreeHelper.GetChild(obj, i);
                if (!string.IsNullOrEmpty(name) && child is FrameworkElement && ((FrameworkElement)child).Name == name)
                    return child;
                var childItem = GetChildObject(child, name);
                if (childItem != null)
                    return childItem;
            }
            return null;
        }

		/// <summary>
		/// Lazy depth-first enumeration that yields each matching child before its descendants,
		/// reading each child count once per level. Unlike GetChildObject&lt;T&gt; it uses an is
		/// test, so subclasses of T are included.
		/// </summary>
		public static IEnumerable<T> GetChildren<T>(this DependencyObject d) where T:DependencyObject
		{
			int childCount = VisualTreeHelper.GetChildrenCount(d);
			for(var i = 0; i < childCount; i++)
			{
				var child = VisualTreeHelper.GetChild(d, i);
				if(child is T) 
					yield return (T)child;

				foreach(var c in child.GetChildren<T>())
					yield return c;
			}
		}

		/// <summary>
		/// This interface is designed to allow an object to control how visual parenting works.
		/// </summary>
		public interface IBreakVisualParenting
		{
			/// <summary>
			/// Return the "nominal" visual parent.
			/// </summary>
			DependencyObject Parent { get; }
		}
	}
}
