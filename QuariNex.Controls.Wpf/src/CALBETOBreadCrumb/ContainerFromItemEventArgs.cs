/*
 * Routed event data carrying a fixed item and a settable BreadcrumbItem for the container that
 * matches that item; BreadcrumbItem stays null until a handler sets it.
 */
using System.Windows;

namespace QuariNex.Controls.Wpf.CALBETOBreadCrumb
{
    public class ContainerFromItemEventArgs : RoutedEventArgs
    {
        public ContainerFromItemEventArgs(object item, RoutedEvent routedEvent)
            : base(routedEvent)
        {
            this.Item = item;
        }

        public object Item { get; private set; }

        public CALBETOBreadcrumbItem BreadcrumbItem { get; set; }
    }
}
