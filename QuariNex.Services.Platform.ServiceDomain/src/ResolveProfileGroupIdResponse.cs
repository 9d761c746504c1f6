/*
 * Returns the resolved group id and name; the Data element is required.
 */
namespace QuariNex.Services.Platform.ServiceDomain
{
  [global::System.Runtime.Serialization.DataContractAttribute()]
  public class ResolveProfileGroupIdResponse
  {
    
    [global::System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
    public ProfileGroupData Data
    {
      get;
      set;
    }
  }
}
