/*
 * An items control for breadcrumb steps that records each BreadCrumbItemViewModel's position as
 * its container is prepared.
 */
using System.Windows;
using System.Windows.Controls;
using QuariNex.Services.Navigator.Wpf.ViewModel;


namespace QuariNex.Services.Navigator.Wpf.View
{
	public class CALBETONavigatorBreadCrumbControl : ItemsControl
	{

		public CALBETONavigatorBreadCrumbControl()
		{
		
		}
		/// <summary>
		/// With three steps, the item at index 2 gets ColumnIndex 2 and IsLast true, and the others
		/// get only their index.
		/// </summary>
		protected override void PrepareContainerForItemOverride(DependencyObject element, object item)
		{
			BreadCrumbItemViewModel vm = item as BreadCrumbItemViewModel;
			if (vm != null)
			{
				int index = this.Items.IndexOf(item);
				if (index == (this.Items.Count - 1))
				{
					foreach (object other in this.Items)
					{
						BreadCrumbItemViewModel otherVm = other as BreadCrumbItemViewModel;
						if (otherVm != null && !object.ReferenceEquals(otherVm, vm))
						{
							otherVm.IsLast = false;
						}
					}
					vm.IsLast = true;
				}
				vm.ColumnIndex = index;
			}
			base.PrepareContainerForItemOverride(element, item);
		}
	}


}
