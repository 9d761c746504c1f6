/*
 * Data contract deriving from the platform upload request, adding no members.
 */
namespace QuariNex.Services.Platform.ServiceDomain
{
  [global::System.Runtime.Serialization.DataContractAttribute()]
  public class StreamingUploadRequest : global::QuariNex.Platform.ServiceDomain.StreamingUploadRequest
  {
  }
}
