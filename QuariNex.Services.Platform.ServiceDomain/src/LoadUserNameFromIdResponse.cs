/*
 * Returns a user name string; it is optional and null when the element is absent.
 */
namespace QuariNex.Services.Platform.ServiceDomain
{
  [global::System.Runtime.Serialization.DataContractAttribute()]
  public class LoadUserNameFromIdResponse
  {
    
    [global::System.Runtime.Serialization.DataMemberAttribute(IsRequired=false)]
    public string Name
    {
      get;
      set;
    }
  }
}
