/*
 * Subclasses the DevExpress bar static item link with no added behavior.
 */
namespace QuariNex.Controls {
  public class BarStaticItemLink : DevExpress.Xpf.Bars.BarStaticItemLink {
    public BarStaticItemLink() {
    }
  }
}
