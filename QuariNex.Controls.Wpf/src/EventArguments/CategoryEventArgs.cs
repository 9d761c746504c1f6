/*
 * Routed event data naming the category of a property grid the event concerns.
 */
using System.Windows;

namespace QuariNex.Controls.Wpf.EventArguments
{
    public class CategoryEventArgs : RoutedEventArgs
    {
        public CategoryEventArgs(RoutedEvent routedEvent, CategoryItem category)
            : base(routedEvent)
        {
            Category = category;
        }

        public CategoryItem Category { get; private set; }
    }
}
