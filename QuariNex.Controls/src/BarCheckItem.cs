/*
 * Subclasses the DevExpress bar check item, adding no behavior.
 */
using DevExpress.Xpf.Bars;

namespace QuariNex.Controls {
	public class BarCheckItem : DevExpress.Xpf.Bars.BarCheckItem {

		public BarCheckItem() : base() {
		}
	}
}
