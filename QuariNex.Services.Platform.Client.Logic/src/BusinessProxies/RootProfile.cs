/*
 * Serves as the root entry of the profile tree. It takes its header text from the constructor and
 * has nothing to validate or filter. It keeps IsActive in a local field instead of in profile
 * storage. Its error state is derived from its sub-entries.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using QuariNex.Platform.Client.Core;
using QuariNex.Platform.Core;
using QuariNex.Services.Platform.Client.Core;
using QuariNex.Services.Platform.Core;

namespace QuariNex.Services.Platform.Client.Logic.BusinessProxies {
	[SettingEdition(EditionTypes.OperaionalManagement)]
	[SettingEdition(EditionTypes.Platform)]
	public class RootProfile : EntryProfileBase {
		public RootProfile(String headerName) {
			Header = headerName;
			PropertyPageHeader = headerName;
		}

		private bool _isActived = true;
		public override bool IsActive {
			get {
				return _isActived;
			}
			set {
				_isActived = value;
			}
		}

		public override EProfileCategory Category {
			get {
				return EProfileCategory.Root;
			}
		}

		public override EProfileType EntryType {
			get {
				return EProfileType.Root;
			}
		}

		protected override string[] ValidatedProperties {
			get {
				return new string[] { };
			}
		}

		protected override bool[] PropertyStates {
			get {
				return new bool[] { };
			}
		}

		public override List<string> FilterableStrings {
			get {
				return new List<string> { };
			}
		}

		protected override string GetValidationError(string propertyName) {
			return string.Empty;
		}

		public override Bitmap EntryIcon {
			get {
				return Localization.Properties.Resources.Root;
			}
		}

		/// <summary>
		/// True when at least one sub-entry is in error, not counting entries of type ADS; if only
		/// ADS entries are in error, the root reports no error.
		/// </summary>
		public override bool HasError() {
			return SubEntries.Count(tmp => tmp.IsError && tmp.EntryType != EProfileType.ADS) > 0;
		}
	}
}
