/*
 * Routed event data that carries the breadcrumb item the event concerns, fixed when the args are
 * created.
 */
using System.Windows;

namespace QuariNex.Controls.Wpf.CALBETOBreadCrumb
{
    public class BreadcrumbItemEventArgs : RoutedEventArgs
    {
        public BreadcrumbItemEventArgs(CALBETOBreadcrumbItem item, RoutedEvent routedEvent) : base(routedEvent)
        {
            this.Item = item;
        }

        public CALBETOBreadcrumbItem Item { get; private set; }
    }
}
