/*
 * Wraps a list of string-keyed descriptors; the array is optional and null when absent.
 */
namespace QuariNex.Services.Platform.ServiceDomain
{
  [global::System.Runtime.Serialization.DataContractAttribute()]
  public class ObjectStringDescriptorDatasResponse
  {
    
    [global::System.Runtime.Serialization.DataMemberAttribute(IsRequired=false)]
    public ObjectStringDescData[] ObjectDatas
    {
      get;
      set;
    }
  }
}
