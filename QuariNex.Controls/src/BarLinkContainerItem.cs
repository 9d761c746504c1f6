/*
 * Subclasses the DevExpress bar link container item, adding no behavior.
 */
using DevExpress.Xpf.Bars;

namespace QuariNex.Controls {
	public class BarLinkContainerItem : DevExpress.Xpf.Bars.BarLinkContainerItem {

		public BarLinkContainerItem() : base() {
		}
	}
}
