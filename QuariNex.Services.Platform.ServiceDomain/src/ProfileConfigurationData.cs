/*
 * Id and name of a profile configuration; both must be present in incoming data or deserialization
 * fails.
 */
namespace QuariNex.Services.Platform.ServiceDomain
{
  [global::System.Runtime.Serialization.DataContractAttribute()]
  public class ProfileConfigurationData
  {
    
    [global::System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
    public int Id
    {
      get;
      set;
    }
    
    [global::System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
    public string Name
    {
      get;
      set;
    }
  }
}
