/*
 * Wraps a DockPanelViewModel as a message payload, handing it unchanged to the generic Message
 * base.
 */
namespace QuariNex.Platform.Client.ViewModels {
	using QuariNex.Platform.Client.Common;

	public class DockContainerMessage : Message<DockPanelViewModel> {
		/// <param name="dockcontainerVM"></param>
		public DockContainerMessage(DockPanelViewModel dockcontainerVM)
			: base(dockcontainerVM) {
		}
	}
}
