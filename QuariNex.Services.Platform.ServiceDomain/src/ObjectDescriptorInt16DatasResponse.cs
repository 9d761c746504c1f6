/*
 * Wraps a list of 16-bit keyed descriptors under the singular name ObjectData; the array is null
 * when absent.
 */
namespace QuariNex.Services.Platform.ServiceDomain
{
  [global::System.Runtime.Serialization.DataContractAttribute()]
  public class ObjectDescriptorInt16DatasResponse
  {
    
    [global::System.Runtime.Serialization.DataMemberAttribute(IsRequired=false)]
    public ObjectDescriptorInt16Data[] ObjectData
    {
      get;
      set;
    }
  }
}
