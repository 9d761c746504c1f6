/*
 * Wraps a list of ObjectDescriptorData; the array is optional and null when absent.
 */
namespace QuariNex.Services.Platform.ServiceDomain
{
  [global::System.Runtime.Serialization.DataContractAttribute()]
  public class ObjectDescriptorDatasResponse
  {
    
    [global::System.Runtime.Serialization.DataMemberAttribute(IsRequired=false)]
    public ObjectDescriptorData[] ObjectDatas
    {
      get;
      set;
    }
  }
}
