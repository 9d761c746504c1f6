/*
 * Declares the WCF service contract for permissions: loading rights for a set of descriptors on
 * one access object, and loading or saving object permission trees keyed by object id. Each
 * operation may fail with a typed fault carrying a ServiceLayerException, which a WCF client
 * receives as a FaultException of that type.
 */
using System.ServiceModel;

namespace QuariNex.Services.Platform.ServiceDomain {
	using QuariNex.Platform.OperationalManagement;

	[ServiceContract(Namespace = "http://www.vendor.example/Services/Services.Platform")]

	public interface IPermissionContract {

        #region Contracts.PermissionsContract.LoadPermissions
		[FaultContract(typeof(ServiceLayerException))]
		[OperationContract]

		LoadPermissionsResponse LoadPermissions(LoadPermissionsRequest request);

		#endregion

		#region Contracts.PermissionsContract.SaveObjectPermissions

		[FaultContract(typeof(ServiceLayerException))]
		[OperationContract]

		SaveObjectPermissionsResponse SaveObjectPermissions(SaveObjectPermissionsRequest request);

		#endregion

		#region Contracts.PermissionsContract.LoadObjectPermissions

		[OperationContract, FaultContract(typeof(ServiceLayerException))]

		LoadObjectPermissionsResponse LoadObjectPermissions(LoadObjectPermissionsRequest request);

		#endregion
	}
}
