/*
 * Wire shape of an access object: its identity and version, an optional parent, the owner it is
 * attached to, and its list of rights. Deserialization fails on incoming data that lacks Id,
 * Version or OwnerItemType, while the other members fall back to zero or null.
 */
namespace QuariNex.Services.Platform.ServiceDomain
{
  [global::System.Runtime.Serialization.DataContractAttribute()]
  public class AccessObjectData
  {
    
    [global::System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
    public int Id
    {
      get;
      set;
    }
    
    [global::System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
    public int Version
    {
      get;
      set;
    }
    
    [global::System.Runtime.Serialization.DataMemberAttribute(IsRequired=false)]
    public int AccessObjectParentId
    {
      get;
      set;
    }
    
    [global::System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
    public string OwnerItemType
    {
      get;
      set;
    }
    
    /// <summary>
    /// The owner id can travel as this nullable number or as the string below, and the contract
    /// does not require either one; null means no numeric id was sent.
    /// </summary>
    [global::System.Runtime.Serialization.DataMemberAttribute(IsRequired=false)]
    public global::System.Nullable<int> OwnerObjectId
    {
      get;
      set;
    }
    
    [global::System.Runtime.Serialization.DataMemberAttribute(IsRequired=false)]
    public string OwnerObjectIdStr
    {
      get;
      set;
    }
    
    [global::System.Runtime.Serialization.DataMemberAttribute(IsRequired=false)]
    public AccessObjectRightData[] Rights
    {
      get;
      set;
    }
  }
}
