/*
 * Subclasses the DevExpress link container item link, adding no behavior.
 */
using DevExpress.Xpf.Bars;

namespace QuariNex.Controls {
	public class BarLinkContainerItemLink : DevExpress.Xpf.Bars.BarLinkContainerItemLink {
		public BarLinkContainerItemLink() {

		}
	}
}
