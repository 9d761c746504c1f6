/*
 * A toolbar tray whose toolbars can be torn off into floating windows. A toolbar floats when it is
 * double-clicked, or when a press on a Rectangle inside it is released above or below the tray.
 * Every toolbar that becomes a visual child gets three mouse handlers; floating removes the
 * handlers and the toolbar, and ToolBarFloatingWindow adds the toolbar back on close, which
 * attaches the handlers again.
 */
using System.Collections.Generic;
using System.Windows.Controls;
using System.Windows;
using System.Windows.Media;
using System.Windows.Input;
using System.Windows.Markup;
using System.Windows.Shapes;
namespace QuariNex.Controls.Wpf {
    public class CALBETOToolBarTray : ToolBarTray {
        /// <summary>
        /// Set only when a press starts on a Rectangle, and cleared on the next release over the
        /// toolbar or on a double-click.
        /// </summary>
        private bool isMouseDown;
        public CALBETOToolBarTray() {
            AllowDrop = true;
            IsHitTestVisible = true;
            // A non-null background lets empty areas of the tray receive mouse input.
            Background = Brushes.White;
        }

        protected override void OnVisualChildrenChanged(DependencyObject visualAdded, DependencyObject visualRemoved) {
            // Only added toolbars are wired here; toolbars are unhooked in SetToolbarFloating.
            ToolBar toolBarAdded = visualAdded as ToolBar;
            if (toolBarAdded != null)
                AddMouseEvents(toolBarAdded);
            base.OnVisualChildrenChanged(visualAdded, visualRemoved);
        }

        private void toolBarAdded_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e) {
            if (isMouseDown) {
                // Y is relative to the tray. For example, with ActualHeight 30, a release at Y 45
                // or Y -5 detaches the toolbar, while Y 12 does nothing.
                double yPos = Mouse.GetPosition(this).Y;
                if (yPos < 0 || yPos > ActualHeight)
                    SetToolbarFloating(sender as ToolBar);
                isMouseDown = false;
            }
        }

        private void toolBarAdded_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e) {
            // Which Rectangle a press lands on depends on the toolbar template; any Rectangle
            // source counts.
            Rectangle rectOriginalSourceType = e.OriginalSource as Rectangle;
            if (rectOriginalSourceType != null)
                isMouseDown = true;
        }

        private void toolBarAdded_MouseDoubleClick(object sender, MouseButtonEventArgs e) {
            isMouseDown = false;
            SetToolbarFloating(sender as ToolBar);
        }

        private void AddMouseEvents(ToolBar toolBarAdded) {
            toolBarAdded.MouseDoubleClick += toolBarAdded_MouseDoubleClick;
            toolBarAdded.PreviewMouseLeftButtonDown += toolBarAdded_PreviewMouseLeftButtonDown;
            toolBarAdded.PreviewMouseLeftButtonUp += toolBarAdded_PreviewMouseLeftButtonUp;
        }

        private void RemoveMouseEvents(ToolBar toolBarRemoved) {
            toolBarRemoved.MouseDoubleClick -= toolBarAdded_MouseDoubleClick;
            toolBarRemoved.PreviewMouseLeftButtonDown -= toolBarAdded_PreviewMouseLeftButtonDown;
            toolBarRemoved.PreviewMouseLeftButtonUp -= toolBarAdded_PreviewMouseLeftButtonUp;
        }

        private void SetToolbarFloating(ToolBar toolBarFloating) {
            RemoveMouseEvents(toolBarFloating);
            ToolBars.Remove(toolBarFloating);
            ToolBarFloatingWindow window = new ToolBarFloatingWindow();
            window.AddToolBar(toolBarFloating, this);
            // An owned window stays above the main window and closes with it, and closing it
            // returns the toolbar to this tray.
            window.Owner = Application.Current.MainWindow;
            window.Show();
        }
    }
}
