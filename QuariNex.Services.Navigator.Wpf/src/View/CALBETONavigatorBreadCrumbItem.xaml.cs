/*
 * Raises OnItemClicked with the column index of the clicked breadcrumb, taken from the
 * BreadCrumbItemViewModel in the DataContext.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using QuariNex.Services.Navigator.Wpf.ViewModel;

namespace QuariNex.Services.Navigator.Wpf.View
{
    /// <summary>
    /// Interaction logic for CALBETONavigatorBreadCrumbItem.xaml
    /// </summary>
    public partial class CALBETONavigatorBreadCrumbItem : UserControl
    {
        /// <summary>
        /// Subscribers read the clicked column index from NewValue; nothing is raised when the
        /// DataContext is not a BreadCrumbItemViewModel.
        /// </summary>
        public event RoutedPropertyChangedEventHandler<int> OnItemClicked = null;
        public CALBETONavigatorBreadCrumbItem()
        {
            InitializeComponent();
        }

        private void border_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            var breadCrumbItem = this.DataContext as BreadCrumbItemViewModel;
            if (null != breadCrumbItem)
            {
                var itemClicked = new RoutedPropertyChangedEventArgs<int>(0, breadCrumbItem.ColumnIndex);// NB: 1st parameter is not used..
                // The null check lets a click pass silently when no listener is attached.
                if (null != OnItemClicked) OnItemClicked(this, itemClicked);
            }
        }
    }
}
