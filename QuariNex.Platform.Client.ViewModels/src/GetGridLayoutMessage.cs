/*
 * A command message that carries a Settings string, which stays null until something assigns it.
 */
namespace QuariNex.Platform.Client.ViewModels {
	using QuariNex.Platform.Client.Core;

	public class GetGridLayoutMessage : CommandMessageBase {
		public GetGridLayoutMessage()
			: base() {
		}

		public string Settings {
			get;
			set;
		}
	}
}
