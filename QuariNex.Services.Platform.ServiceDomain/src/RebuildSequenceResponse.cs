/*
 * Returns one required flag telling whether the rebuild succeeded.
 */
namespace QuariNex.Services.Platform.ServiceDomain
{
  [global::System.Runtime.Serialization.DataContractAttribute()]
  public class RebuildSequenceResponse
  {
    
    [global::System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
    public bool RebuildSuccessful
    {
      get;
      set;
    }
  }
}
