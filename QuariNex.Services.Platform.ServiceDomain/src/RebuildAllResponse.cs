/*
 * Lists ids reported as errors; the array element must be present in incoming data.
 */
namespace QuariNex.Services.Platform.ServiceDomain
{
  [global::System.Runtime.Serialization.DataContractAttribute()]
  public class RebuildAllResponse
  {
    
    [global::System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
    public int[] ErrorIds
    {
      get;
      set;
    }
  }
}
