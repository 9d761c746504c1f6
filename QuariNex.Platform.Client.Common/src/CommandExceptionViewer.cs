using System.Windows;
using QuariNex.Platform.Client.Core;

namespace QuariNex.Platform.Client.Common
{
    /// <summary>
    /// Shows the error of a failed command to the user in a message box.
    /// </summary>
    public class CommandExceptionViewer : ICommandExceptionViewer
    {
        public void ShowError(string error)
        {
            MessageBox.Show(error, "QuariNex", MessageBoxButton.OK, MessageBoxImage.Error);
        }
    }
}
