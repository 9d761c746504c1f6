/*
 * Code-behind handlers for the navigator panel's resource-dictionary template, wired up from its
 * XAML. Hovering a grid opens the popup named "popup" inside it, and leaving closes it unless the
 * pointer has moved onto that popup. Clicking a grid activates the window described by its
 * ElementViewModel, and clicking a close text block asks that window to close.
 */
using QuariNex.Services.Navigator.Wpf.Common;
using QuariNex.Services.Navigator.Wpf.ViewModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace QuariNex.Services.Navigator.Wpf.Themes.Controls
{
    /// <summary>
    /// Event handlers of Panel UI
    /// </summary>
    public partial class CALBETONavigatorViewTemplateClass : ResourceDictionary
    {
        private void OnCloseButtonClicked(object sender, RoutedEventArgs e)
        {
            var senderTextBlock = sender as TextBlock;
            if (null != senderTextBlock)
            {
                var elementVM = senderTextBlock.DataContext as ElementViewModel;
                if (null != elementVM)
                {
                    if (NativeMethods.User32.IsWindowEnabled(elementVM.Handle))
                    {
                        // Only an enabled window is asked to close, and the request is posted
                        // rather than sent, so this handler returns without waiting for the target
                        // window to handle it.
                        NativeMethods.PostMessage(elementVM.Handle, 0x0010, 0, 0);// WM_CLOSE = 0x0010
                    }
                }
            }
        }
        private void OnGridMouseEnter(object sender, RoutedEventArgs e)
        {
            var senderGrid = sender as Grid;
            if (null != senderGrid)
            {
                var popup = senderGrid.FindName("popup") as Popup;
                if (null != popup)
                {
                    popup.IsOpen = true;
                }
            }
        }

        private void OnGridMouseLeave(object sender, RoutedEventArgs e)
        {
            var senderGrid = sender as Grid;
            if (null != senderGrid)
            {
                var popup = senderGrid.FindName("popup") as Popup;
                // Checking IsMouseOver keeps the popup open when the pointer leaves the grid by
                // moving into the popup itself.
                if (null != popup && popup.IsMouseOver == false)
                {
                    popup.IsOpen = false;
                }
            }
        }

        private void OnGridMouseLeftButtonDown(object sender, RoutedEventArgs e)
        {
            var senderGrid = sender as Grid;

            if (null != senderGrid)
            {
                var elementVM = senderGrid.DataContext as ElementViewModel;
                // Passes the view model's service gateway, URL and handle to the shared
                // ActivateWindow command.
                Commands.Commands.ActivateWindow(elementVM.ColumnRepository.ServiceGateway, elementVM.Url, elementVM.Handle);
            }
        }
    }
}
