/*
 * Returns report connection records; the array is optional and null when missing.
 */
namespace QuariNex.Services.Platform.ServiceDomain
{
  [global::System.Runtime.Serialization.DataContractAttribute()]
  public class LoadReportConnectionsResponse
  {
    
    [global::System.Runtime.Serialization.DataMemberAttribute(IsRequired=false)]
    public ReportConnectionData[] Values
    {
      get;
      set;
    }
  }
}
