/*
 * Derives from the platform StreamingDownloadRequest and adds no members.
 */
namespace QuariNex.Services.Platform.ServiceDomain
{
  public class StreamingDownloadRequest : global::QuariNex.Platform.ServiceDomain.StreamingDownloadRequest
  {
  }
}
