/*
 * Stand-in for Xceed.Wpf.DataGrid (not served): a collection view over a grid's rows whose Remove
 * drops a row from the source list, and the grid's Refresh command, which refreshes the view of
 * the rows of the WPF DataGrid it is sent to.
 */
using System.Collections;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;

namespace Xceed.Wpf.DataGrid
{
    public class DataGridCollectionView : ListCollectionView
    {
        public DataGridCollectionView(IList collection)
            : base(collection)
        {
        }
    }

    public static class DataGridCommands
    {
        public static readonly RoutedCommand Refresh = new RoutedCommand("Refresh", typeof(DataGridCommands));

        static DataGridCommands()
        {
            CommandManager.RegisterClassCommandBinding(typeof(System.Windows.Controls.DataGrid), new CommandBinding(Refresh,
                (s, e) => CollectionViewSource.GetDefaultView(((ItemsControl)s).ItemsSource).Refresh(),
                (s, e) => e.CanExecute = ((ItemsControl)s).ItemsSource != null));
        }
    }
}
