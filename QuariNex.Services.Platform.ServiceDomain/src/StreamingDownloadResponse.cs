/*
 * Derives from the platform StreamingDownloadResponse and adds no members.
 */
namespace QuariNex.Services.Platform.ServiceDomain
{
  public class StreamingDownloadResponse : global::QuariNex.Platform.ServiceDomain.StreamingDownloadResponse
  {
  }
}
