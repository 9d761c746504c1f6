/*
 * Data contract deriving from the platform upload response, adding no members.
 */
namespace QuariNex.Services.Platform.ServiceDomain
{
  [global::System.Runtime.Serialization.DataContractAttribute()]
  public class StreamingUploadResponse : global::QuariNex.Platform.ServiceDomain.StreamingUploadResponse
  {
  }
}
