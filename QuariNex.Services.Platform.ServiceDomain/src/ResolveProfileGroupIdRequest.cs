/*
 * Asks for a profile group by name; Name is required in incoming data.
 */
namespace QuariNex.Services.Platform.ServiceDomain
{
  [global::System.Runtime.Serialization.DataContractAttribute()]
  public class ResolveProfileGroupIdRequest
  {
    
    [global::System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
    public string Name
    {
      get;
      set;
    }
  }
}
