/*
 * Carries the calendar display mode that was active before a change and the one that replaced it.
 */
using System.Windows;

namespace QuariNex.Controls.Wpf
{
	public class CalendarModeChangedEventArgs : RoutedEventArgs
	{
		public CalendarModeChangedEventArgs( CalendarMode oldMode, CalendarMode newMode )
		{
			OldMode = oldMode;
			NewMode = newMode;
		}

		public CalendarMode NewMode
		{
			get;
			private set;
		}

		public CalendarMode OldMode
		{
			get;
			private set;
		}
	}
}
