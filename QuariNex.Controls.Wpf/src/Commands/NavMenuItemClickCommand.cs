/*
 * Command of a navigation menu item: opens or closes the submenu of the menu item given as its
 * parameter.
 */
using System;
using System.Windows.Controls;
using System.Windows.Input;

namespace QuariNex.Controls.Wpf.Commands
{
    public class NavMenuItemClickCommand : ICommand
    {
        public event EventHandler CanExecuteChanged
        {
            add { CommandManager.RequerySuggested += value; }
            remove { CommandManager.RequerySuggested -= value; }
        }

        public bool CanExecute(object parameter)
        {
            return true;
        }

        public void Execute(object parameter)
        {
            MenuItem item = parameter as MenuItem;
            if (item != null)
                item.IsSubmenuOpen = !item.IsSubmenuOpen;
        }
    }
}
