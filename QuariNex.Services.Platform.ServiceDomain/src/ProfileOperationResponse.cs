/*
 * Returns a batch of profile operation records alongside a required integer Result; the array
 * itself is optional and null when absent.
 */
namespace QuariNex.Services.Platform.ServiceDomain
{
  [global::System.Runtime.Serialization.DataContractAttribute()]
  public class ProfileOperationResponse
  {
    
    [global::System.Runtime.Serialization.DataMemberAttribute(IsRequired=false)]
    public ProfileOperationData[] Data
    {
      get;
      set;
    }
    
    [global::System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
    public int Result
    {
      get;
      set;
    }
  }
}
