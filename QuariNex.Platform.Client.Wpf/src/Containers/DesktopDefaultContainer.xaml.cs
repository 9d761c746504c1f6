/*
 * Code-behind for the desktop container; its context menu opens the widgets profile dialog or
 * moves the desktop bar between the bottom and the top of the dock panel.
 */
using System.Windows;
using System.Windows.Controls;

using QuariNex.Platform.Client.Common;
using QuariNex.Platform.Client.Core;
using QuariNex.Platform.Core;

namespace QuariNex.Platform.Client.Wpf.Containers
{
    public partial class DesktopDefaultContainer
    {
        private const string THEMEFILE = @"\Themes\ThemeSets.xml";
        private const string THEME = "Theme";

        public DesktopDefaultContainer()
        {
            InitializeComponent();
        }

        public override bool OnInit()
        {
            return true;
        }

        private void ShowWidgetsList(object sender, RoutedEventArgs e)
        {
            // Without the "2Basic" module in the product specification, this menu item does
            // nothing.
            if (ClientEnvironment.Instance.ProductSpecification.GetModuleSpecification("2Basic") != null)
            {
                DialogFrame wizWidgetsList = new DialogFrame("2Basic", "Profile");
                // The mediator is notified before ShowDialog, which blocks until the dialog
                // closes.
                ClientEnvironment.Instance.Mediator.Notify(MessageCommands.ViewWidgetsProfile);
                wizWidgetsList.ShowDialog();
            }
        }

        private void SwitchDesktopPosition(object sender, RoutedEventArgs e)
        {
            // Any dock other than Bottom is switched to Bottom; the XAML starts the bar at Bottom.
            if (DockPanel.GetDock(DesktopBorder) == Dock.Bottom)
            {
                DockPanel.SetDock(DesktopBorder, Dock.Top);
                this.InvalidateVisual();
            }
            else
            {
                DockPanel.SetDock(DesktopBorder, Dock.Bottom);
            }
        }
    }
}
