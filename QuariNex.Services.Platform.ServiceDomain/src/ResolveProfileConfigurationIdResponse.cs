/*
 * Returns the resolved configuration id and name; the Data element is required.
 */
namespace QuariNex.Services.Platform.ServiceDomain
{
  [global::System.Runtime.Serialization.DataContractAttribute()]
  public class ResolveProfileConfigurationIdResponse
  {
    
    [global::System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
    public ProfileConfigurationData Data
    {
      get;
      set;
    }
  }
}
