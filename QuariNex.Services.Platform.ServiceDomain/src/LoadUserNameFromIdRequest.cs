/*
 * Looks up a user name by numeric id, which incoming data must include.
 */
namespace QuariNex.Services.Platform.ServiceDomain
{
  [global::System.Runtime.Serialization.DataContractAttribute()]
  public class LoadUserNameFromIdRequest
  {
    
    [global::System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
    public int UserId
    {
      get;
      set;
    }
  }
}
