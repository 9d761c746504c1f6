/*
 * Declares the WCF service contract for reading clients and their role and user assignments, each
 * operation taking one request object and returning one response object. The contract namespace
 * fixes the XML namespace of the messages, so changing it breaks existing clients.
 */
using System.ServiceModel;
using QuariNex.Platform.OperationalManagement;

namespace QuariNex.Services.Platform.ServiceDomain {
	[ServiceContract(Namespace = "http://www.vendor.example/Services/Services.Platform")]

	public interface IClientContract {

		#region Client

		[OperationContract, FaultContract(typeof(ServiceLayerException))]

		LoadClientsResponse LoadClients(LoadClientsRequest request);

		#endregion

		#region ClientRoleAssignment

		[OperationContract, FaultContract(typeof(ServiceLayerException))]

		LoadClientAssignedRolesResponse LoadClientAssignedRoles(LoadClientAssignedRolesRequest request);

		#endregion
		#region ClientUserAssignment

		[OperationContract, FaultContract(typeof(ServiceLayerException))]

		LoadClientAssignedUsersResponse LoadClientAssignedUsers(LoadClientAssignedUsersRequest request);

		#endregion
	}
}
