/*
 * Describes an access right by string id and display name, together with an integer ActiveRights;
 * every member is optional, so missing strings arrive as null and the integer as zero.
 */
namespace QuariNex.Services.Platform.ServiceDomain
{
  [global::System.Runtime.Serialization.DataContractAttribute()]
  public class AccessRightDescriptorData
  {
    
    [global::System.Runtime.Serialization.DataMemberAttribute(IsRequired=false)]
    public string AccessRightDescriptorId
    {
      get;
      set;
    }
    
    [global::System.Runtime.Serialization.DataMemberAttribute(IsRequired=false)]
    public string Name
    {
      get;
      set;
    }
    
    [global::System.Runtime.Serialization.DataMemberAttribute(IsRequired=false)]
    public int ActiveRights
    {
      get;
      set;
    }
  }
}
