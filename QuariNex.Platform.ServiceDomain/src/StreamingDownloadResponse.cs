/*
 * Download response that pairs a Stream with a Compression flag; nothing in this code sets or
 * reads either property.
 */
using System.IO;
using System.Runtime.Serialization;
using System.ServiceModel;

namespace QuariNex.Platform.ServiceDomain
{
    [DataContract]
    public class StreamingDownloadResponse
    {
        public Stream Stream { get; set; }

        public bool Compression { get; set; }
    }
}
