/*
 * Data contract pairing a creator id with its parent creator id; both are optional on the wire and
 * arrive as zero when absent.
 */
namespace QuariNex.Services.Platform.ServiceDomain
{
  [global::System.Runtime.Serialization.DataContractAttribute()]
  public class AccessObjectCreatorData
  {
    
    [global::System.Runtime.Serialization.DataMemberAttribute(IsRequired=false)]
    public int AccObjCreatorId
    {
      get;
      set;
    }
    
    [global::System.Runtime.Serialization.DataMemberAttribute(IsRequired=false)]
    public int ParentAccObjCreatorId
    {
      get;
      set;
    }
  }
}
