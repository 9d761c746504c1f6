/*
 * Routed event data for turning a path between its edit form and its display form. Handlers read
 * the form the mode names as given and set the other one; both start as the given path.
 */
using System.Windows;

namespace QuariNex.Controls.Wpf.CALBETOBreadCrumb
{
    public class PathConversionEventArgs : RoutedEventArgs
    {
        public enum ConversionMode
        {
            DisplayToEdit,
            EditToDisplay
        }

        public PathConversionEventArgs(ConversionMode mode, string path, object root, RoutedEvent routedEvent)
            : base(routedEvent)
        {
            Mode = mode;
            DisplayPath = path;
            EditPath = path;
            Root = root;
        }

        public ConversionMode Mode { get; private set; }
        public string DisplayPath { get; set; }
        public string EditPath { get; set; }
        public object Root { get; private set; }
    }
}
