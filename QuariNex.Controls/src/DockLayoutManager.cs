/*
 * Subclasses the DevExpress dock layout manager without changing its behavior.
 */
namespace QuariNex.Controls {
  public class DockLayoutManager : DevExpress.Xpf.Docking.DockLayoutManager {
    public DockLayoutManager() {
    }
  }
}
