/*
 * Wraps a list of DateTime-keyed descriptors under the singular name ObjectData; the array is null
 * when absent.
 */
namespace QuariNex.Services.Platform.ServiceDomain
{
  [global::System.Runtime.Serialization.DataContractAttribute()]
  public class ObjectDescriptorDateTimeDatasRespoonse
  {
    
    [global::System.Runtime.Serialization.DataMemberAttribute(IsRequired=false)]
    public ObjectDescriptorDateTimeData[] ObjectData
    {
      get;
      set;
    }
  }
}
