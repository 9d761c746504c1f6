/*
 * Download request data contract; it declares no members, so it carries no data.
 */
using System.Runtime.Serialization;
using System.ServiceModel;

namespace QuariNex.Platform.ServiceDomain
{
    [DataContract]
    public class StreamingDownloadRequest
    {
    }
}
