/*
 * Combo box for the property grid that suppresses selection-change handling whenever its data
 * context is a PropertyItemValue with a value and the new selection differs from that value.
 */
using System.Windows;
using System.Windows.Controls;
using System;

namespace QuariNex.Controls.Wpf
{
	/// <summary>
	/// Dropdown designed for CALBETOPropertyGrid. For selection of item without binding.
	/// </summary>
	public class CALBETOEnumDropdown : ComboBox
	{
		protected override void OnSelectionChanged( SelectionChangedEventArgs e )
		{
			PropertyItemValue propertyItem = this.DataContext as PropertyItemValue;

			// When all three conditions hold, base.OnSelectionChanged is skipped, so the
			// SelectionChanged event is not raised for that change.
			if ( propertyItem != null && propertyItem.Value != null ) // done in order to not to rebind, when user is using drow-down and perform new selection
			{
				if ( this.SelectedValue != null )
				{
					if ( !this.SelectedValue.Equals( propertyItem.Value ) )
					{
						return;
					}
				}
			}

			base.OnSelectionChanged( e );
		}
	}
}
