/*
 * Code-behind for the desktop container; its context menu opens the widgets profile dialog or
 * moves the desktop bar between the bottom and the top of the dock panel.
 */
using System;
using System.IO;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;

using QuariNex.Platform.Client.Common;
using QuariNex.Platform.Client.Core;
using QuariNex.Platform.Common;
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
            // The desktop bar shows the widgets the product specification names (desktopWidgets).
            var widgets = new WrapPanel();
            foreach (IWidgetSpecification widgetSpecification in ClientEnvironment.Instance.ProductSpecification.WidgetSpecifications)
            {
                var assembly = Assembly.LoadFrom(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, widgetSpecification.Assembly));
                var widget = (UIElement)Activator.CreateInstance(assembly.GetType(widgetSpecification.Type, true));
                widgets.Children.Add(widget);

                var view = widget as IView;
                if (view != null)
                {
                    view.Initialize(Frame);
                }
            }
            desktopBar.Child = widgets;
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
                ClientEnvironment.Instance.Mediator.Publish(MessageCommands.ViewWidgetsProfile, new MessageContainer());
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
