/*
 * Declares the WCF service contract for screen settings: reading the process steps of one module,
 * saving a list of process steps, and reading or saving process step layouts. Each operation takes
 * one request object and returns one response object. Each also declares a ServiceLayerException
 * fault, so errors reach clients as typed SOAP faults.
 */
namespace QuariNex.Services.Platform.ServiceDomain
{
    using System;

    using System.ServiceModel;

    using QuariNex.Platform.OperationalManagement;

	[ServiceContract(Namespace="http://www.vendor.example/Services/Services.Platform")]

	public interface ScreenSettingsContract
	{
      

        #region GetProcessStepsStructure
	
		[OperationContract, FaultContract(typeof(ServiceLayerException))]
		/// <summary>Service-Action für die Operation <b>GetProcessSteps</b>.
		/// </summary>
		GetProcessStepsResponse GetProcessStepsByModuleId (GetProcessStepsRequest request);

	#endregion

		#region UpdateProcessSteps
		[OperationContract, FaultContract(typeof(ServiceLayerException))]
		/// <summary>Service-Action für die Operation <b>UpdateProcessSteps</b>.
		/// </summary>
		UpdateProcessStepsResponse UpdateProcessSteps (UpdateProcessStepsRequest request);

		#endregion

		#region Responsive Screen Panel

		/// <summary>
		/// Selects layouts by process step id and user id, and the request requires both.
		/// </summary>
		[OperationContract, FaultContract(typeof(ServiceLayerException))]
		/// <summary>Service-Action für die Operation <b>GetProcessStepLayout</b>.
		/// </summary>
		GetProcessStepLayoutsResponse GetProcessStepLayout(GetProcessStepLayoutsRequest request);

		[OperationContract, FaultContract(typeof(ServiceLayerException))]
		/// <summary>Service-Action für die Operation <b>UpdateProcessStepLayouts</b>.
		/// </summary>
		UpdateProcessStepLayoutsResponse UpdateProcessStepLayouts(UpdateProcessStepLayoutRequest request);

		#endregion

	}
}
