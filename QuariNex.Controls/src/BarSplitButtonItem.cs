/*
 * Subclasses the DevExpress bar split button item, adding no behavior.
 */
using DevExpress.Xpf.Bars;

namespace QuariNex.Controls {
	public class BarSplitButtonItem : DevExpress.Xpf.Bars.BarSplitButtonItem {

		public BarSplitButtonItem() : base() {
		}
	}
}
