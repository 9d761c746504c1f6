/*
 * Exposes the fields of a ReportConnectionData contract as bindable properties. Each getter reads
 * the contract held by BusinessProxyBase. Each setter writes through to that contract and raises
 * NotifyPropertyChanged with the property's name, but only when the value differs. Because writes
 * go straight to the contract object, the contract itself holds the edited values.
 */
using System;
using QuariNex.Platform.Client.Common;
using QuariNex.Services.Platform.ServiceDomain;

namespace QuariNex.Services.Platform.Client.Logic {
	public class ReportConnectionBPBase : BusinessProxyBase<ReportConnectionData> {
		public ReportConnectionBPBase(ReportConnectionData baseDataContract)
			: base(baseDataContract) {
		}

		/// <summary>
		/// Every property dereferences base.DataContract, so it must be non-null before any
		/// property is read or set.
		/// </summary>
		public ReportConnectionBPBase() { }

		public int Id {
			get {
				return base.DataContract.Id;
			}
			set {
				if (value != base.DataContract.Id) {
					base.DataContract.Id = value;
					this.NotifyPropertyChanged("Id");
				}
			}
		}

		public string Name {
			get {
				return base.DataContract.Name;
			}
			set {
				// Strings are compared by value, so assigning an equal string raises no
				// notification, while null and empty count as different values.
				if (value != base.DataContract.Name) {
					base.DataContract.Name = value;
					this.NotifyPropertyChanged("Name");
				}
			}
		}

		public Int16 Type {
			get {
				return base.DataContract.Type;
			}
			set {
				if (value != base.DataContract.Type) {
					base.DataContract.Type = value;
					this.NotifyPropertyChanged("Type");
				}
			}
		}

		public string Username {
			get {
				return base.DataContract.Username;
			}
			set {
				if (value != base.DataContract.Username) {
					base.DataContract.Username = value;
					this.NotifyPropertyChanged("Username");
				}
			}
		}

		public string Password {
			get {
				return base.DataContract.Password;
			}
			set {
				if (value != base.DataContract.Password) {
					base.DataContract.Password = value;
					this.NotifyPropertyChanged("Password");
				}
			}
		}

		public string Database {
			get {
				return base.DataContract.Database;
			}
			set {
				if (value != base.DataContract.Database) {
					base.DataContract.Database = value;
					this.NotifyPropertyChanged("Database");
				}
			}
		}

		public string Instance {
			get {
				return base.DataContract.Instance;
			}
			set {
				if (value != base.DataContract.Instance) {
					base.DataContract.Instance = value;
					this.NotifyPropertyChanged("Instance");
				}
			}
		}

		public int Version {
			get {
				return base.DataContract.Version;
			}
			set {
				if (value != base.DataContract.Version) {
					base.DataContract.Version = value;
					this.NotifyPropertyChanged("Version");
				}
			}
		}
	}
}
