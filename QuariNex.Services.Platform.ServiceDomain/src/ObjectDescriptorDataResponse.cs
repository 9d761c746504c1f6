/*
 * Wraps a single ObjectDescriptorData, which is null when the element is absent.
 */
namespace QuariNex.Services.Platform.ServiceDomain
{
  [global::System.Runtime.Serialization.DataContractAttribute()]
  public class ObjectDescriptorDataResponse
  {
    
    [global::System.Runtime.Serialization.DataMemberAttribute(IsRequired=false)]
    public ObjectDescriptorData ObjectData
    {
      get;
      set;
    }
  }
}
