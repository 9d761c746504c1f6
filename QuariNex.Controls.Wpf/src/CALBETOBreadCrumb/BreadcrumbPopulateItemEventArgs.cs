/*
 * Breadcrumb item event data that adds a read-only PopulateString, fixed at construction alongside
 * the item.
 */
using System.Windows;

namespace QuariNex.Controls.Wpf.CALBETOBreadCrumb
{
    public class BreadcrumbPopulateItemEventArgs : BreadcrumbItemEventArgs
    {
        public BreadcrumbPopulateItemEventArgs(CALBETOBreadcrumbItem item, RoutedEvent routedEvent, string populateString) : base(item, routedEvent)
        {
            this.PopulateString = populateString;
        }


        public string PopulateString { get; private set; }
    }
}
