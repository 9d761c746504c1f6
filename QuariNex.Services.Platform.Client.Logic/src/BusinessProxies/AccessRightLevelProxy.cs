/*
 * Wraps an AccessRightLevelData contract as a read-only business proxy. The three data properties
 * read straight from the contract held by the base class. The display and tooltip texts combine
 * the descriptor id with the level, written as lowercase hexadecimal.
 */
using QuariNex.Platform.Client.Common;
using QuariNex.Services.Platform.ServiceDomain;


namespace QuariNex.Services.Platform.Client.Logic.BusinessProxies {
	/// <summary>
	/// Business proxy of <see cref="AccessRightLevelData"/>
	/// </summary>
	public class AccessRightLevelProxy : BusinessProxyBase<AccessRightLevelData> {

		#region ctor

		public AccessRightLevelProxy() { }

		public AccessRightLevelProxy(AccessRightLevelData contractData) : base(contractData) { }
		#endregion ctor

		#region IBusinessProxy properties

		public string AccessRightDescriptorId { get { return base.DataContract.AccessRightDescriptorId; } }

		public int AccessRightId { get { return base.DataContract.AccessRightId; } }

		public int AccessRightLevel { get { return base.DataContract.AccessRightLevel; } }
		#endregion IBusinessProxy properties

		#region IModel properties

		/// <summary>
		/// The level is written as lowercase hex with no prefix, so descriptor "A" with level 255
		/// is shown as "[A]:ff".
		/// </summary>
		public override string DisplayText {
			get {
				return string.Format("[{0}]:{1}",
				   base.DataContract.AccessRightDescriptorId,
				   base.DataContract.AccessRightLevel.ToString("x"));
			}
		}

		public override string ToolTipText {
			get {
				return string.Format("Access Right: descriptorId: [{0}] AccessLevel:{1}",
				   base.DataContract.AccessRightDescriptorId,
				   base.DataContract.AccessRightLevel.ToString("x"));
			}
		}
		#endregion IModel properties
	}
}
