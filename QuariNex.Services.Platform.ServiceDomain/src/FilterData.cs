/*
 * Holds a list of filter criteria; the array is optional and arrives as null when absent.
 */
namespace QuariNex.Services.Platform.ServiceDomain
{
  [global::System.Runtime.Serialization.DataContractAttribute()]
  public class FilterData
  {
    
    [global::System.Runtime.Serialization.DataMemberAttribute(IsRequired=false)]
    public FilterCriterionData[] FilterCriteria
    {
      get;
      set;
    }
  }
}
