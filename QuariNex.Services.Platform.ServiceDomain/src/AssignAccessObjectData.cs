/*
 * Request shape for attaching an access object to a set of owner items of one type, given as
 * numeric ids, string ids or both.
 */
namespace QuariNex.Services.Platform.ServiceDomain
{
  [global::System.Runtime.Serialization.DataContractAttribute()]
  public class AssignAccessObjectData
  {
    
    /// <summary>
    /// Required yet nullable: the element must be present in incoming data, but it may be sent as
    /// nil.
    /// </summary>
    [global::System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
    public global::System.Nullable<int> AccessObjectId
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
    
    [global::System.Runtime.Serialization.DataMemberAttribute(IsRequired=false)]
    public int[] ItemObjectIdList
    {
      get;
      set;
    }
    
    [global::System.Runtime.Serialization.DataMemberAttribute(IsRequired=false)]
    public string[] ItemObjectIdStrList
    {
      get;
      set;
    }
  }
}
