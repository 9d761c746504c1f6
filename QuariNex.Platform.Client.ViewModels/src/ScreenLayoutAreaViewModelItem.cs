/*
 * Exposes a ScreenLayoutAreaModel's fields as bindable properties. Each property reads and writes
 * straight through to the model obtained by GetModel, so the view model keeps no copies of its
 * own. Setters write only when the new value differs from the model's and then raise
 * PropertyChanged, so assigning the same value twice fires no second notification.
 */
namespace QuariNex.Platform.Client.ViewModels {
	using QuariNex.Platform.Client.Core;
	using QuariNex.Platform.Client.Logic;
	using System;

	public class ScreenLayoutAreaViewModelItem : ViewModelItemBase, ISourceItem {
		/// <summary>
		/// The model passed here is read as a ScreenLayoutAreaModel by every property through
		/// GetModel.
		/// </summary>
		public ScreenLayoutAreaViewModelItem(IModel model)
			: base(model) {
		}

		public String Text {
			get { return this.GetModel<ScreenLayoutAreaModel>().Text; }
			set {
				if (this.GetModel<ScreenLayoutAreaModel>().Text != value) {
					this.GetModel<ScreenLayoutAreaModel>().Text = value;
					RaisePropertyChanged(() => Text);
				}
			}
		}

		public Int32 Id {
			get { return this.GetModel<ScreenLayoutAreaModel>().Id; }
			set {
				if (this.GetModel<ScreenLayoutAreaModel>().Id != value) {
					this.GetModel<ScreenLayoutAreaModel>().Id = value;
					RaisePropertyChanged(() => Id);
				}
			}
		}

		public Boolean IsNew {
			get { return this.GetModel<ScreenLayoutAreaModel>().IsNew; }
			set {
				if (this.GetModel<ScreenLayoutAreaModel>().IsNew != value) {
					this.GetModel<ScreenLayoutAreaModel>().IsNew = value;
					RaisePropertyChanged(() => IsNew);
				}
			}
		}

		public Boolean IsDirty {
			get { return this.GetModel<ScreenLayoutAreaModel>().IsDirty; }
			set {
				if (this.GetModel<ScreenLayoutAreaModel>().IsDirty != value) {
					this.GetModel<ScreenLayoutAreaModel>().IsDirty = value;
					RaisePropertyChanged(() => IsDirty);
				}
			}
		}

		/// <summary>
		/// Unlike UpdateModulesItemViewModel, the IsNew, IsDirty and IsDelete flags here are stored
		/// on the model rather than in the view model.
		/// </summary>
		public Boolean IsDelete {
			get { return this.GetModel<ScreenLayoutAreaModel>().IsDelete; }
			set {
				if (this.GetModel<ScreenLayoutAreaModel>().IsDelete != value) {
					this.GetModel<ScreenLayoutAreaModel>().IsDelete = value;
					RaisePropertyChanged(() => IsDelete);
				}
			}
		}
	}
}
