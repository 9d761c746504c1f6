/*
 * Key and value strings exposed to core code through IStringKeyValuePairData; both are optional,
 * so either may arrive as null.
 */
namespace QuariNex.Services.Platform.ServiceDomain
{
  [global::System.Runtime.Serialization.DataContractAttribute()]
  public class StringKeyValuePairData : global::QuariNex.Platform.Core.IStringKeyValuePairData
  {
    
    [global::System.Runtime.Serialization.DataMemberAttribute(IsRequired=false)]
    public string Key
    {
      get;
      set;
    }
    
    [global::System.Runtime.Serialization.DataMemberAttribute(IsRequired=false)]
    public string Value
    {
      get;
      set;
    }
  }
}
