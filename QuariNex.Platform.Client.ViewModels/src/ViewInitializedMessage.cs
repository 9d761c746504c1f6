/*
 * A message with no payload; receivers react only to its type.
 */
namespace QuariNex.Platform.Client.ViewModels {
	using QuariNex.Platform.Client.Common;

	public class ViewInitializedMessage : MessageBase {
		public ViewInitializedMessage()
			: base() {
		}
	}
}
