/*
 * Returns profile entries; the array element is required in incoming data.
 */
namespace QuariNex.Services.Platform.ServiceDomain
{
  [global::System.Runtime.Serialization.DataContractAttribute()]
  public class LoadProfileResponse
  {
    
    [global::System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
    public ProfileData[] ProfileDatas
    {
      get;
      set;
    }
  }
}
