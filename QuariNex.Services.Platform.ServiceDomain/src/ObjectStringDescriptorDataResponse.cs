/*
 * Wraps a single string-keyed descriptor, which is null when the element is absent.
 */
namespace QuariNex.Services.Platform.ServiceDomain
{
  [global::System.Runtime.Serialization.DataContractAttribute()]
  public class ObjectStringDescriptorDataResponse
  {
    
    [global::System.Runtime.Serialization.DataMemberAttribute(IsRequired=false)]
    public ObjectStringDescData ObjectData
    {
      get;
      set;
    }
  }
}
