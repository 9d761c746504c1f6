/*
 * Builds the dialog layout in a DockPanel: the OK button is docked at the bottom, and the
 * StackPanel of placeholders, added last, fills the remaining space.
 */
using System.Windows;
using System.Windows.Controls;

namespace QuariNex.Platform.Client.Wpf.Containers
{
    /// <summary>
    /// Shows the views of the frame one below the other above a button that closes the dialog window.
    /// </summary>
    public class DialogContainer : FrameContainerBase
    {
        public override bool OnInit()
        {
            var panel = new DockPanel();
            // Being both the default and the cancel button, it is clicked by Enter and by Escape
            // alike.
            var close = new Button { Content = "OK", IsDefault = true, IsCancel = true, MinWidth = 75, Margin = new Thickness(8), HorizontalAlignment = HorizontalAlignment.Right };
            close.Click += (sender, e) =>
            {
                // GetWindow returns null when the container is not hosted in a window; the click
                // then does nothing.
                var window = Window.GetWindow(this);
                if (window != null)
                {
                    window.Close();
                }
            };
            // The button must be added before the views, because with DockPanel's default
            // LastChildFill the last child added takes the remaining space.
            DockPanel.SetDock(close, Dock.Bottom);
            panel.Children.Add(close);

            var views = new StackPanel();
            foreach (var item in ContainerPlaceholders.Create(this))
            {
                views.Children.Add(item.Value);
            }
            panel.Children.Add(views);
            Content = panel;
            return true;
        }
    }
}
