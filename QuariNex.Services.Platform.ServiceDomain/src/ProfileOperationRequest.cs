/*
 * Batch of profile operations; the array is optional and arrives as null when absent.
 */
namespace QuariNex.Services.Platform.ServiceDomain
{
  [global::System.Runtime.Serialization.DataContractAttribute()]
  public class ProfileOperationRequest
  {
    
    [global::System.Runtime.Serialization.DataMemberAttribute(IsRequired=false)]
    public ProfileOperationData[] Data
    {
      get;
      set;
    }
  }
}
