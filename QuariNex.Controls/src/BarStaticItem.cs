/*
 * Subclasses the DevExpress bar static item, adding nothing beyond a constructor.
 */
namespace QuariNex.Controls {
  public class BarStaticItem : DevExpress.Xpf.Bars.BarStaticItem {
    public BarStaticItem() {
    }
  }
}
