/*
 * Wraps a single DateTime-keyed descriptor, which is null when the element is absent.
 */
namespace QuariNex.Services.Platform.ServiceDomain
{
  [global::System.Runtime.Serialization.DataContractAttribute()]
  public class ObjectDescriptorDateTimeDataResponse
  {
    
    [global::System.Runtime.Serialization.DataMemberAttribute(IsRequired=false)]
    public ObjectDescriptorDateTimeData ObjectData
    {
      get;
      set;
    }
  }
}
