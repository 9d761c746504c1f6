/*
 * Declares the WCF service contract for sequences: rebuilding one sequence, getting the next
 * sequence, and rebuilding all of them from a DefaultRequest. Each operation reports errors as a
 * typed ServiceLayerException fault.
 */
using System.ServiceModel;
using QuariNex.Platform.OperationalManagement;

namespace QuariNex.Services.Platform.ServiceDomain {
	/// <summary>
	/// Service-Contracts für Sequences.
	/// </summary>
	[ServiceContract(Namespace = "http://www.vendor.example/Services/Services.Platform")]

	public interface ISequenceContract {

		[OperationContract, FaultContract(typeof(ServiceLayerException))]

		RebuildSequenceResponse RebuildSequence(RebuildSequenceRequest request);

		[OperationContract, FaultContract(typeof(ServiceLayerException))]

		GetNextSequenceResponse GetNextSequence(GetNextSequenceRequest request);

		[OperationContract, FaultContract(typeof(ServiceLayerException))]

		RebuildAllResponse RebuildAll(DefaultRequest request);
	}
}
