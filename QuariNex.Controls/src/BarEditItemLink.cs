/*
 * Subclasses the DevExpress bar edit item link without adding any behavior.
 */
namespace QuariNex.Controls {
  public class BarEditItemLink : DevExpress.Xpf.Bars.BarEditItemLink {
    public BarEditItemLink() {
    }
  }
}
