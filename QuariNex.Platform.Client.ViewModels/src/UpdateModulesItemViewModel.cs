/*
 * Presents one update module to the UI by delegating to an IUpdateModuleItem. The descriptive
 * properties are read-only, and the install, remove and release-notes actions all call through to
 * the model and return its answer. DateInstalled and Enabled are writable and raise a notification
 * on every set. The IsNew, IsDirty and IsDelete flags that ISourceItem requires are kept locally
 * in auto-properties and never reach the model.
 */
namespace QuariNex.Platform.Client.ViewModels {
	using QuariNex.Platform.Client.Core;
	using System;
	using System.Windows.Media;

	public class UpdateModulesItemViewModel : ViewModelItemBase, ISourceItem {
		public UpdateModulesItemViewModel(IUpdateModuleItem modelItem)
			: base(modelItem) {
		}

		public String Name {
			get { return this.GetModel<IUpdateModuleItem>().Name; }
		}

		public String Product {
			get { return this.GetModel<IUpdateModuleItem>().Product; }
		}

		public String Version {
			get { return this.GetModel<IUpdateModuleItem>().Version; }
		}

		public String Build {
			get { return this.GetModel<IUpdateModuleItem>().Build; }
		}

		public DateTime? DateInstalled {
			get { return this.GetModel<IUpdateModuleItem>().DateInstalled; }
			// There is no equality check here, unlike ScreenLayoutAreaViewModelItem:
			// PropertyChanged is raised even when the same value is assigned again.
			set {
				this.GetModel<IUpdateModuleItem>().DateInstalled = value;
				RaisePropertyChanged(() => DateInstalled);
			}
		}

		public Boolean Enabled {
			get { return this.GetModel<IUpdateModuleItem>().Enabled; }
			set {
				this.GetModel<IUpdateModuleItem>().Enabled = value;
				RaisePropertyChanged(() => Enabled);
			}
		}

		public ImageSource Icon {
			get { return this.GetModel<IUpdateModuleItem>().Icon; }
		}

		public String Title {
			get { return this.GetModel<IUpdateModuleItem>().Title; }
		}

		public String Description {
			get { return this.GetModel<IUpdateModuleItem>().Description; }
		}

		public String ReleaseNotesPath {
			get { return this.GetModel<IUpdateModuleItem>().ReleaseNotesPath; }
		}

		public String Path {
			get { return this.GetModel<IUpdateModuleItem>().Path; }
		}

		/// <summary>
		/// These flags live only in this object; they are never read from or written to the module
		/// item, and setting them raises no notification.
		/// </summary>
		public Boolean IsNew {
			get;
			set;
		}

		public Boolean IsDirty {
			get;
			set;
		}

		public Boolean IsDelete {
			get;
			set;
		}

		public void OpenReleaseNotes() {
			this.GetModel<IUpdateModuleItem>().OpenReleaseNotes();
		}

		/// <summary>
		/// UpdateXmlFile, InstallTo, CanRemoveUpdate and RemoveUpdate return exactly what the model
		/// reports, with no checks or retries added in this class.
		/// </summary>
		public Boolean UpdateXmlFile() {
			return this.GetModel<IUpdateModuleItem>().UpdateXmlFile();
		}

		public Boolean InstallTo(String destinationFolder) {
			return this.GetModel<IUpdateModuleItem>().InstallTo(destinationFolder);
		}

		public Boolean CanRemoveUpdate() {
			return this.GetModel<IUpdateModuleItem>().CanRemoveUpdate();
		}

		public Boolean RemoveUpdate() {
			return this.GetModel<IUpdateModuleItem>().RemoveUpdate();
		}
	}
}
