using System.Windows;

namespace QuariNex.Controls.Common
{
    /// <summary>
    /// Arguments of the event raised before a control opens its menu; a handler clears Allow to keep it shut.
    /// </summary>
    public class MenuOpenEventArgs : RoutedEventArgs
    {
        public MenuOpenEventArgs(RoutedEvent routedEvent, object menu)
            : base(routedEvent)
        {
            this.Menu = menu;
            this.Allow = true;
        }

        public object Menu { get; private set; }

        public bool Allow { get; set; }
    }
}
