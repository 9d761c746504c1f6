/*
 * Request with one required flag choosing whether hidden clients are included.
 */
namespace QuariNex.Services.Platform.ServiceDomain
{
  [global::System.Runtime.Serialization.DataContractAttribute()]
  public class LoadClientsRequest
  {
    
    [global::System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
    public bool IncludeHidden
    {
      get;
      set;
    }
  }
}
