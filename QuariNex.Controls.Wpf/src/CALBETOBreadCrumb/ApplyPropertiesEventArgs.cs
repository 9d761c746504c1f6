/*
 * Routed event data that carries a fixed item and its breadcrumb item, both set once at
 * construction. It also has Image, Trace and TraceValue, which start null and can be set by
 * handlers.
 */
using System.Windows;
using System.Windows.Media;

namespace QuariNex.Controls.Wpf.CALBETOBreadCrumb
{
    public class ApplyPropertiesEventArgs : RoutedEventArgs
    {
        public ApplyPropertiesEventArgs(object item, CALBETOBreadcrumbItem breadcrumb, RoutedEvent routedEvent)
            : base(routedEvent)
        {
            this.Item = item;
            this.Breadcrumb = breadcrumb;
        }

        public ImageSource Image { get; set; }

        public CALBETOBreadcrumbItem Breadcrumb { get; private set; }

        public object Item { get; private set; }

        public object Trace { get; set; }

        public string TraceValue { get; set; }
    }
}
