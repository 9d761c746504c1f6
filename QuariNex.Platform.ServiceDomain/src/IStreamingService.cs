/*
 * WCF contract for streamed transfer: one operation hands a Stream to the caller, the other takes
 * the caller's Stream as its only parameter.
 */
using System.IO;
using System.ServiceModel;

namespace QuariNex.Platform.ServiceDomain
{
    [ServiceContract]
    public interface IStreamingService
    {
        [OperationContract]
        Stream CreateDownloadStream();

        [OperationContract]
        void CreateUploadStream(Stream data);
    }
}
