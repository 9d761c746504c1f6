/*
 * A tab control whose tab containers are always PropertyTabItem, with its own default style key.
 */
using System.Windows;

namespace QuariNex.Controls.Wpf {
	/// <summary>
	/// A system-styled tab control
	/// </summary>
	/// <QualityBand>Experimental</QualityBand>
	public class PropertyTabControl : CALBETOTabControl {
		static PropertyTabControl() {
			// Points the default style lookup at a theme style keyed by PropertyTabControl rather
			// than the base class style.
			FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(PropertyTabControl), new FrameworkPropertyMetadata(typeof(PropertyTabControl)));
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="PropertyTabControl"/> class.
		/// </summary>
		public PropertyTabControl() {
		}

		/// <summary>
		/// Prepares the specified element to display the specified item.
		/// </summary>
		/// <param name="element">Element used to display the specified item.</param>
		/// <param name="item">Specified item.</param>
		protected override void PrepareContainerForItemOverride(DependencyObject element, object item) {
			// Only defers to the base preparation; each tab needs no extra setup.
			base.PrepareContainerForItemOverride(element, item);
		}

		/// <summary>
		/// Determines whether the specified item is (or is eligible to be) its own container.
		/// </summary>
		/// <param name="item">Specified item.</param>
		/// <returns>true if the item is (or is eligible to be) its own container; otherwise, false.</returns>
		protected override bool IsItemItsOwnContainerOverride(object item) {
			// Items that already are PropertyTabItem instances are shown as they are; any other
			// item is wrapped in one.
			return item is PropertyTabItem;
		}

		/// <summary>
		/// Creates the element that is used to display a given item.
		/// </summary>
		/// <returns>A new <see cref="PropertyTabItem"/>.</returns>
		protected override DependencyObject GetContainerForItemOverride() {
			// The generator creates this wrapper for each item that is not its own container.
			return new PropertyTabItem();
		}
	}
}
