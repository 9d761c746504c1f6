/*
 * Defines the data contracts for the permission operations. LoadPermissions sends descriptor
 * strings and one access object id, and gets back a Right number for each descriptor. The object
 * permission operations exchange a tree: each ObjectPermissionData holds PermissionRoleData
 * entries, and each of those holds PermissionData entries plus lists of user and group ids. Saving
 * sends that tree as Operations and gets the same shape back, and loading by object ids returns it
 * as well. Every member is required, so the serializer rejects any message that omits one.
 */
using System;
using System.Runtime.Serialization;

namespace QuariNex.Services.Platform.ServiceDomain {
	#region Contracts.PermissionsContract.LoadPermissions

	/// <summary>
	/// Request Structure für die <b>LoadPermissions</b> Operation.
	/// </summary>
	[DataContract]
	public class LoadPermissionsRequest {

		[DataMember(IsRequired = true)]
		public String[] Descriptors {
			get;
			set;
		}

		[DataMember(IsRequired = true)]
		public Int32 AccessObjectId {
			get;
			set;
		}
	}

	[DataContract]
	public class LoadPermissionsResponse {

		[DataMember(IsRequired = true)]
		public PermissionData[] Permissions {
			get;
			set;
		}
	}

	[DataContract]
	public class PermissionData {
		[DataMember(IsRequired = true)]
		public String Descriptor {
			get;
			set;
		}

		[DataMember(IsRequired = true)]
		public Int32 Right {
			get;
			set;
		}

	}

	#endregion

	#region Contracts.PermissionsContract.SaveObjectPermissions

	[DataContract]
	public class SaveObjectPermissionsRequest {
		[DataMember(IsRequired = true)]
		public ObjectPermissionData[] Operations {
			get;
			set;
		}
	}

	[DataContract]
	public class ObjectPermissionData {

		[DataMember(IsRequired = true)]
		public Int16 Operation {
			get;
			set;
		}

		[DataMember(IsRequired = true)]
		public Int32 ObjectId {
			get;
			set;
		}

		/// <summary>
		/// Required yet nullable, so the element must appear, but a nil value is accepted.
		/// </summary>
		[DataMember(IsRequired = true)]
		public Int32? ParentId {
			get;
			set;
		}

		[DataMember(IsRequired = true)]
		public PermissionRoleData[] Roles {
			get;
			set;
		}

		[DataMember(IsRequired = true)]
		public Int32 Version {
			get;
			set;
		}

	}

	[DataContract]
	public class PermissionRoleData {

		[DataMember(IsRequired = true)]
		public Int16 Operation {
			get;
			set;
		}

		[DataMember(IsRequired = true)]
		public Int32 RoleId {
			get;
			set;
		}

		[DataMember(IsRequired = true)]
		public PermissionData[] Permissions {
			get;
			set;
		}

		/// <summary>
		/// A required array must be present as an element; an empty array meets this rule, and a
		/// null one is written as nil.
		/// </summary>
		[DataMember(IsRequired = true)]
		public Int32[] UserIds {
			get;
			set;
		}

		[DataMember(IsRequired = true)]
		public Int32[] GroupIds {
			get;
			set;
		}

		/// <summary>
		/// A Version travels on each role entry as well as on each object, so one tree carries
		/// several version values.
		/// </summary>
		[DataMember(IsRequired = true)]
		public Int32 Version {
			get;
			set;
		}
	}

	[DataContract]
	public class LoadObjectPermissionsResponse {

		[DataMember(IsRequired = true)]
		public ObjectPermissionData[] Permissions {
			get;
			set;
		}

	}

	#endregion

	#region Contracts.PermissionsContract.LoadObjectPermissions

	[DataContract]
	public class LoadObjectPermissionsRequest {

		[DataMember(IsRequired = true)]
		public Int32[] ObjectIds {
			get;
			set;
		}

	}

	#endregion

	#region Contracts.PermissionsContract.SaveObjectPermissions

	[DataContract]
	public class SaveObjectPermissionsResponse {

		/// <summary>
		/// Uses the same ObjectPermissionData shape as the save request and as
		/// LoadObjectPermissionsResponse.
		/// </summary>
		[DataMember(IsRequired = true)]
		public ObjectPermissionData[] Permissions {
			get;
			set;

		}

	}
	#endregion

}
