/*
 * Shows plain, information and warning messages to the user.
 */
using System.Windows;

namespace QuariNex.Controls.Wpf
{
    public static class UIService
    {
        public static void ShowMessage(string message)
        {
            MessageBox.Show(message);
        }

        /// <summary>Asks the user to confirm the message; true when the answer is OK.</summary>
        public static bool ShowInfoMessage(string message, string caption)
        {
            return MessageBox.Show(message, caption, MessageBoxButton.OKCancel, MessageBoxImage.Information) == MessageBoxResult.OK;
        }

        public static void ShowWarningMessage(string message, string caption)
        {
            MessageBox.Show(message, caption, MessageBoxButton.OK, MessageBoxImage.Warning);
        }
    }
}
