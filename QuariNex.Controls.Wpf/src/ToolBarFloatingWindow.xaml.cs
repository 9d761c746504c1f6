/*
 * Hosts one toolbar taken out of a ToolBarTray and puts it back in that tray when the window
 * closes.
 */
using System;
using System.Windows;

using System.Windows.Controls;

namespace QuariNex.Controls.Wpf {
    /// <summary>
    /// Lógica de interacción para ToolBarFloatingWindow.xaml
    /// </summary>
    public partial class ToolBarFloatingWindow : Window {
        ToolBarTray _owner;
        ToolBar _toolBar;
        public ToolBarFloatingWindow() {
            InitializeComponent();
        }

        /// <summary>
        /// Must be called before the window closes, since OnClosed uses _owner. The extra 20 units
        /// of width leave room around the toolbar.
        /// </summary>
        public void AddToolBar(ToolBar toolBar, ToolBarTray owner) {
            toolBarBorder.Child = toolBar;
            _owner = owner;
            _toolBar = toolBar;
            this.Width = toolBar.ActualWidth + 20;
        }
        protected override void OnClosed(EventArgs e) {
            // The toolbar leaves the border first, because a WPF element can have only one logical
            // parent at a time.
            toolBarBorder.Child = null;
            _owner.ToolBars.Add(_toolBar);
            base.OnClosed(e);
        }
    }
}
