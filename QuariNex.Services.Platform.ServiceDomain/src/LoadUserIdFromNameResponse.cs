/*
 * Returns a nullable user id, so a response can carry no id as null.
 */
namespace QuariNex.Services.Platform.ServiceDomain
{
  [global::System.Runtime.Serialization.DataContractAttribute()]
  public class LoadUserIdFromNameResponse
  {
    
    [global::System.Runtime.Serialization.DataMemberAttribute(IsRequired=false)]
    public global::System.Nullable<int> UserId
    {
      get;
      set;
    }
  }
}
