/*
 * Bundles the access object to create with an optional creator hint; either may be missing and
 * then arrives as null.
 */
namespace QuariNex.Services.Platform.ServiceDomain
{
  [global::System.Runtime.Serialization.DataContractAttribute()]
  public class CreateAccessObjectData
  {
    
    [global::System.Runtime.Serialization.DataMemberAttribute(IsRequired=false)]
    public AccessObjectData AccObjDC
    {
      get;
      set;
    }
    
    [global::System.Runtime.Serialization.DataMemberAttribute(IsRequired=false)]
    public AccessObjectCreatorData CreatorHintDC
    {
      get;
      set;
    }
  }
}
