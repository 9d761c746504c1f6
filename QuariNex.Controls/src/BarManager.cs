/*
 * Subclasses the DevExpress bar manager, inheriting all its behavior unchanged.
 */
namespace QuariNex.Controls {
  public class BarManager : DevExpress.Xpf.Bars.BarManager {
    public BarManager() {
    }
  }
}
