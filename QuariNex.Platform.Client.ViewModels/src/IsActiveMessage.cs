/*
 * An internal message carrying a single Boolean value through the generic Message base.
 */
namespace QuariNex.Platform.Client.ViewModels {
	using QuariNex.Platform.Client.Common;
	using System;

	internal class IsActiveMessage : Message<Boolean> {
		public IsActiveMessage(Boolean value)
			: base(value) {
		}
	}
}
