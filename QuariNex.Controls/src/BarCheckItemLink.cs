/*
 * Subclasses the DevExpress bar check item link, adding no behavior.
 */
using DevExpress.Xpf.Bars;

namespace QuariNex.Controls {
	public class BarCheckItemLink : DevExpress.Xpf.Bars.BarCheckItemLink {
		public BarCheckItemLink() {

		}
	}
}
