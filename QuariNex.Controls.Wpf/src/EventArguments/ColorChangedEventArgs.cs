/*
 * Routed event arguments that carry a Color. The constructor sets RoutedEvent, so the arguments
 * can be raised directly.
 */
using System.Windows;
using System.Windows.Media;
namespace QuariNex.Controls.Wpf.EventArguments
{
	public class ColorChangedEventArgs : RoutedEventArgs
	{
		public Color Color { get; set; }
		public ColorChangedEventArgs(RoutedEvent routedEvent, Color color):
			base()
		{							
			RoutedEvent = routedEvent;
			Color = color;
		}
	}
}
