/*
 * Links a numeric access right id to a descriptor through the string AccessRightDescriptorId, the
 * same key type AccessRightDescriptorData uses, and gives its level as an integer; all members are
 * optional.
 */
namespace QuariNex.Services.Platform.ServiceDomain
{
  [global::System.Runtime.Serialization.DataContractAttribute()]
  public class AccessRightLevelData
  {
    
    [global::System.Runtime.Serialization.DataMemberAttribute(IsRequired=false)]
    public int AccessRightId
    {
      get;
      set;
    }
    
    [global::System.Runtime.Serialization.DataMemberAttribute(IsRequired=false)]
    public string AccessRightDescriptorId
    {
      get;
      set;
    }
    
    [global::System.Runtime.Serialization.DataMemberAttribute(IsRequired=false)]
    public int AccessRightLevel
    {
      get;
      set;
    }
  }
}
