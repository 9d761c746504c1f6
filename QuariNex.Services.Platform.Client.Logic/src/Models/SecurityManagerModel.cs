/*
 * Holds the data behind the security manager view: access right descriptors and user access levels
 * keyed by string, access objects keyed by int, and the list of root access objects. Only code in
 * the same assembly can replace these collections.
 */
using System.Collections.Generic;
using QuariNex.Services.Platform.Client.Logic.BusinessProxies;
using QuariNex.Platform.Client.Logic;


namespace QuariNex.Services.Platform.Client.Logic.Models {
	/// <summary>
	/// defines the MV Model for the security manager view
	/// </summary>
	public class SecurityManagerModel : ModelBase {

		#region ctor

		/// <summary>
		/// UsedAccessRightDescriptorMap is not assigned here, so it also starts as null.
		/// </summary>
		public SecurityManagerModel() {
			this.AccessDescriptorList = null;
			this.UserAccessRightsLevel = null;
			this.RootAccessObjects = null;
			this.AccessObjects = null;
		}
		#endregion ctor

		#region Data-Properties

		public Dictionary<string, AccessRightDescriptorProxy> AccessDescriptorList { get; internal set; }
		public Dictionary<string, string> UsedAccessRightDescriptorMap { get; internal set; }
		public Dictionary<string, AccessRightLevelProxy> UserAccessRightsLevel { get; internal set; }
		public Dictionary<int, AccessObjectBP> AccessObjects { get; internal set; }
		public IList<AccessObjectBP> RootAccessObjects { get; internal set; }

		#endregion Data-Properties
	}
}
