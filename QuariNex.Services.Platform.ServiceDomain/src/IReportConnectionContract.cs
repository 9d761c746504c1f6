/*
 * Declares a WCF service contract with one operation that returns the report connections; it takes
 * only the generic DefaultRequest and reports errors as a ServiceLayerException fault.
 */
using System.ServiceModel;
using QuariNex.Platform.OperationalManagement;

namespace QuariNex.Services.Platform.ServiceDomain {
	[ServiceContract(Namespace = "http://www.vendor.example/Services/Services.Platform")]

	public interface IReportConnectionContract {

		[OperationContract, FaultContract(typeof(ServiceLayerException))]

		LoadReportConnectionsResponse LoadReportConnections(DefaultRequest request);
	}
}
