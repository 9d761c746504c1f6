/*
 * Routed event data that carries a component, a property item and a Cancel flag a handler may set.
 * The constructors only pass the routed event and source on to RoutedEventArgs.
 */
using System.Windows;

namespace QuariNex.Controls.Wpf.EventArguments
{
    public class PropertyItemEventArgs : RoutedEventArgs
    {
        #region Properties

        public object Component { get; set; }

        public PropertyItem PropertyItem { get; set; }

        public bool Cancel { get; set; }

        #endregion

        public PropertyItemEventArgs()
            : base()
        { }

        public PropertyItemEventArgs(RoutedEvent routedEvent)
            : base(routedEvent)
        { }

        public PropertyItemEventArgs(RoutedEvent routedEvent, object source)
            : base(routedEvent, source)
        { }
    }
}
