/*
 * Carries a ViewModelBase reference, set by the constructor and replaceable afterwards through the
 * public setter.
 */
namespace QuariNex.Platform.Client.ViewModels {
	using QuariNex.Platform.Client.Common;

	public class ViewModelInitializedMessage : MessageBase {
		/// <param name="viewModel"></param>
		public ViewModelInitializedMessage(ViewModelBase viewModel)
			: base() {
			ViewModel = viewModel;
		}

		public ViewModelBase ViewModel {
			get;
			set;
		}
	}
}
