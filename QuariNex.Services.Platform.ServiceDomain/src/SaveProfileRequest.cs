/*
 * Carries profile entries to create or update and entries to delete in two separate optional
 * arrays, either of which may be null.
 */
namespace QuariNex.Services.Platform.ServiceDomain
{
  [global::System.Runtime.Serialization.DataContractAttribute()]
  public class SaveProfileRequest
  {
    
    [global::System.Runtime.Serialization.DataMemberAttribute(IsRequired=false)]
    public ProfileData[] CreateUpdateProfiles
    {
      get;
      set;
    }
    
    [global::System.Runtime.Serialization.DataMemberAttribute(IsRequired=false)]
    public ProfileData[] DeleteProfiles
    {
      get;
      set;
    }
  }
}
