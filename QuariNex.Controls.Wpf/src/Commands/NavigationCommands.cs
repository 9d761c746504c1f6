/*
 * Exposes one shared NavMenuItemClickCommand instance as the menu item click command.
 */
using System.Windows.Input;

namespace QuariNex.Controls.Wpf.Commands
{
	public static class NavigationCommands
	{
		private static ICommand MenuItemClick = new NavMenuItemClickCommand();

		public static ICommand MenuItemClickCommand
		{
			get { return NavigationCommands.MenuItemClick; }
		}
	}
}
