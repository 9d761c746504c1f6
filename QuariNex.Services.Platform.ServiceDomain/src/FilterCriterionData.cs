/*
 * One name and value pair of a filter; both strings must be present in incoming data or
 * deserialization fails.
 */
namespace QuariNex.Services.Platform.ServiceDomain
{
  [global::System.Runtime.Serialization.DataContractAttribute()]
  public class FilterCriterionData
  {
    
    [global::System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
    public string Name
    {
      get;
      set;
    }
    
    [global::System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
    public string Value
    {
      get;
      set;
    }
  }
}
