/*
 * Ribbon process bar with its own default style key that collapses itself when bound to a
 * collection with no items.
 */
using System.Collections;
using System.Collections.Specialized;
using System.Windows;

namespace QuariNex.Platform.Client.Controls
{
	/// <summary>
	/// 按钮组控件
	/// </summary>
	public class ProcessBar : global::QuariNex.Controls.ProcessBar
	{
		/// <summary>
		/// Initializes a new instance of the
		/// <see cref="ProcessBar" /> class.
		/// </summary>
		public ProcessBar()
		{
			//设置默认样式
			this.DefaultStyleKey = typeof(ProcessBar);   
		}

		/// <summary>
		/// Called when [items changed].
		/// </summary>
		/// <param name="e">
		/// The <see cref="System.Collections.Specialized.NotifyCollectionChangedEventArgs"/>
		/// instance containing the event data.
		/// </param>
		protected override void OnItemsChanged(NotifyCollectionChangedEventArgs e)
		{
			// Rechecked on every items change: a non-empty collection makes the bar visible again,
			// and so does an ItemsSource that is not an ICollection, including null.
			if (this.ItemsSource is ICollection && (this.ItemsSource as ICollection).Count == 0)
			{
				base.Visibility = System.Windows.Visibility.Collapsed;
			}
			else
			{
				base.Visibility = System.Windows.Visibility.Visible;
			}
   
		}
	}
}
