/*
 * Three required flags that mark an object as new, changed or deleted, exposed to core code
 * through IModificationInfoData; incoming data missing any flag fails to deserialize.
 */
namespace QuariNex.Services.Platform.ServiceDomain
{
  [global::System.Runtime.Serialization.DataContractAttribute()]
  public class ModificationInfoData : global::QuariNex.Platform.Core.IModificationInfoData
  {
    
    [global::System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
    public bool IsDelete
    {
      get;
      set;
    }
    
    [global::System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
    public bool IsNew
    {
      get;
      set;
    }
    
    [global::System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
    public bool IsDirty
    {
      get;
      set;
    }
  }
}
