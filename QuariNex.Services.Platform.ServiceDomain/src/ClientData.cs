/*
 * Defines the WCF data contracts for the client operations: a response with client records, role
 * and user assignment records per client, and the requests that select those assignments by client
 * or user id. Each class is a plain property bag for the DataContractSerializer. A member with
 * IsRequired true must be present in an incoming message, or deserialization fails. An optional
 * member that is absent keeps its type default. The classes hold no logic and share no state;
 * callers fill the arrays and the serializer walks them.
 */
using System;
using System.Runtime.Serialization;


namespace QuariNex.Services.Platform.ServiceDomain {

	#region Contracts.ClientServices.LoadClients

	[DataContract]
	public class LoadClientsResponse {
		[DataMember(IsRequired = true)]
		public ClientData[] Clients {
			get;
			set;
		}
	}

	#endregion

	#region Contracts.ClientServices

	[DataContract]
	public class ClientData {
		[DataMember(IsRequired = true)]
		public Int32 Id {
			get;
			set;
		}

		/// <summary>
		/// Nullable but required, so the element must still appear in the message, though it may
		/// carry a nil value.
		/// </summary>
		[DataMember(IsRequired = true)]
		public Int32? ParentId {
			get;
			set;
		}

		[DataMember(IsRequired = true)]
		public String Name {
			get;
			set;
		}

		[DataMember(IsRequired = true)]
		public String Description {
			get;
			set;
		}

		[DataMember(IsRequired = true)]
		public Boolean IsHidden {
			get;
			set;
		}

		[DataMember(IsRequired = true)]
		public Boolean IsDisabled {
			get;
			set;
		}
	}

	#endregion

	#region Contracts.ClientContract.LoadClientAssignedRoles

	[DataContract]
	public class ClientRoleData {
		/// <summary>
		/// Optional on the wire, but the type is not nullable, so an absent element arrives as 0
		/// rather than null.
		/// </summary>
		[DataMember(IsRequired = false)]
		public Int32 UserId {
			get;
			set;
		}

		[DataMember(IsRequired = true)]
		public Int32 ClientId {
			get;
			set;
		}

		[DataMember(IsRequired = true)]
		public Int32 RoleId {
			get;
			set;
		}

		[DataMember(IsRequired = true)]
		public String RoleName {
			get;
			set;
		}
	}

	[DataContract]
	public class LoadClientAssignedRolesResponse {

		[DataMember(IsRequired = true)]
		public ClientRoleData[] Roles {
			get;
			set;
		}
	}

	#endregion

	#region Contracts.ClientContract.LoadClientAssignedUsers

	[DataContract]
	public class ClientUserData {

		[DataMember(IsRequired = true)]
		public Int32 ClientId {
			get;
			set;
		}

		[DataMember(IsRequired = true)]
		public Int32 UserId {
			get;
			set;
		}

		[DataMember(IsRequired = true)]
		public String UserLogonName {
			get;
			set;
		}
	}

	[DataContract]
	public class LoadClientAssignedUsersRequest {

		[DataMember(IsRequired = true)]
		public Int32 ClientId {
			get;
			set;
		}
	}

	[DataContract]
	public class LoadClientAssignedUsersResponse {

		[DataMember(IsRequired = true)]
		public ClientUserData[] Users {
			get;
			set;
		}
	}

	#endregion

	#region Contracts.ClientContract.LoadClientAssignedRoles

	[DataContract]
	public class LoadClientAssignedRolesRequest {
		/// <summary>
		/// Both members are optional, so a request may carry either id; an omitted one arrives as
		/// 0.
		/// </summary>
		[DataMember(IsRequired = false)]
		public Int32 ClientId {
			get;
			set;
		}

		[DataMember(IsRequired = false)]
		public Int32 UserId {
			get;
			set;
		}
	}
	#endregion
}
