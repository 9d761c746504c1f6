/*
 * Raises the grid's row-changing routed event and reports whether the move may proceed, first
 * activating the nearest enclosing docking panel so that panel becomes the active one.
 */
using System.Windows;
using System.Windows.Media;
using DevExpress.Xpf.Docking;
using QuariNex.Controls.Common;
using QuariNex.Controls.Core;

namespace QuariNex.Controls {
  public partial class GridControl {
    protected internal virtual bool RaiseFocusedRowChanging(int rowHandle, int newRow) {
      return RaiseChangingRowEvent(FocusedRowChangingEvent, rowHandle, newRow);
    }
    /// <summary>
    /// Walks up the visual tree to the first LayoutPanel ancestor; if there is none, the loop ends
    /// at the root and no panel is touched. The method returns the Allow value the event args hold
    /// after the event is raised.
    /// </summary>
    protected bool RaiseChangingRowEvent(RoutedEvent routedEvent, int rowHandle, int newRow) {
      DependencyObject parent = VisualTreeHelper.GetParent(this);
      while(parent != null && !(parent is LayoutPanel)) {
        parent = VisualTreeHelper.GetParent(parent);
      };
      if(parent != null) {
        LayoutPanel layoutPanel = parent as LayoutPanel;
        if(layoutPanel != null) {
          layoutPanel.IsActive = true;
        }
      }
      ChangingRowEventArgs e = new ChangingRowEventArgs(routedEvent, View as IGridViewBase, rowHandle, newRow);
      RaiseEventInOriginationGrid(e);
      return e.Allow;
    }
  }
}
