/*
 * Carries the component and category of a routed category-item event, plus a Cancel flag a handler
 * can set. The constructors forward to RoutedEventArgs.
 */
using System.Windows;

namespace QuariNex.Controls.Wpf.EventArguments
{
  public class CategoryItemEventArgs : RoutedEventArgs
  {
    public object Component { get; set; }

    public CategoryItem Category { get; set; }

    public bool Cancel { get; set; }

    public CategoryItemEventArgs()
    {

    }

    public CategoryItemEventArgs(RoutedEvent routedEvent) 
      : base(routedEvent)
    {
    }

    public CategoryItemEventArgs(RoutedEvent routedEvent, object source)
      : base(routedEvent, source)
    {
    }
  }
}
