/*
 * Looks up a user id by name; the UserName element is required.
 */
namespace QuariNex.Services.Platform.ServiceDomain
{
  [global::System.Runtime.Serialization.DataContractAttribute()]
  public class LoadUserIdFromNameRequest
  {
    
    [global::System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
    public string UserName
    {
      get;
      set;
    }
  }
}
