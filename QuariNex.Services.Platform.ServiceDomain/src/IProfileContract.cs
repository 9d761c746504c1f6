/*
 * Declares the WCF service contract for profiles: loading and saving a profile, resolving group
 * and configuration ids, running a profile operation, and mapping between user names and user ids.
 * Every operation takes a single request object and returns a single response object. Each
 * declares a ServiceLayerException fault, so errors reach clients as typed SOAP faults rather than
 * generic ones.
 */
using System.ServiceModel;
using QuariNex.Platform.OperationalManagement;

namespace QuariNex.Services.Platform.ServiceDomain {
	/// <summary>
	/// Service-Contracts für die <b>Profiles</b>.
	/// </summary>
	[ServiceContract(Namespace = "http://www.vendor.example/Services/Services.Platform")]

	public interface IProfileContract {

		[OperationContract, FaultContract(typeof(ServiceLayerException))]

		LoadProfileResponse LoadProfile(LoadProfileRequest request);

		[OperationContract, FaultContract(typeof(ServiceLayerException))]

		DefaultResponse SaveProfile(SaveProfileRequest request);

		[OperationContract, FaultContract(typeof(ServiceLayerException))]

		ResolveProfileGroupIdResponse ResolveProfileGroupId(ResolveProfileGroupIdRequest request);

		[OperationContract, FaultContract(typeof(ServiceLayerException))]

		ResolveProfileConfigurationIdResponse ResolveProfileConfigurationId(ResolveProfileConfigurationIdRequest request);

		[OperationContract, FaultContract(typeof(ServiceLayerException))]

		ProfileOperationResponse ExecuteProfileOperation(ProfileOperationRequest request);

		[OperationContract, FaultContract(typeof(ServiceLayerException))]
        LoadAllUserNamesResponse LoadAllUserNames(DefaultRequest request);

        /// <summary>
        /// LoadUserNameFromId and LoadUserIdFromName cover the two directions of the same id and
        /// name mapping.
        /// </summary>
        [OperationContract, FaultContract(typeof(ServiceLayerException))]
        LoadUserNameFromIdResponse LoadUserNameFromId(LoadUserNameFromIdRequest request);

        [OperationContract, FaultContract(typeof(ServiceLayerException))]
        LoadUserIdFromNameResponse LoadUserIdFromName(LoadUserIdFromNameRequest request);
	}
}
