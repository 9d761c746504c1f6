/*
 * Carries one right entry of an access object: the link id, a version, the parent access object
 * id, a target given as a user or an access group, and grant and deny flags for reading and
 * writing. The four flags and ExternalCreated must be present in incoming data or deserialization
 * fails; the ids and StateHint default to zero or null.
 */
namespace QuariNex.Services.Platform.ServiceDomain
{
  [global::System.Runtime.Serialization.DataContractAttribute()]
  public class AccessObjectRightData
  {
    
    [global::System.Runtime.Serialization.DataMemberAttribute(IsRequired=false)]
    public int AccessObject2RoleId
    {
      get;
      set;
    }
    
    [global::System.Runtime.Serialization.DataMemberAttribute(IsRequired=false)]
    public int Version
    {
      get;
      set;
    }
    
    [global::System.Runtime.Serialization.DataMemberAttribute(IsRequired=false)]
    public int AccessObjectId
    {
      get;
      set;
    }
    
    /// <summary>
    /// UserId and AccessGroupId are both nullable, and nothing in the contract stops both, one or
    /// neither from being set.
    /// </summary>
    [global::System.Runtime.Serialization.DataMemberAttribute(IsRequired=false)]
    public global::System.Nullable<int> UserId
    {
      get;
      set;
    }
    
    [global::System.Runtime.Serialization.DataMemberAttribute(IsRequired=false)]
    public global::System.Nullable<int> AccessGroupId
    {
      get;
      set;
    }
    
    [global::System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
    public bool ExternalCreated
    {
      get;
      set;
    }
    
    [global::System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
    public bool Read
    {
      get;
      set;
    }
    
    [global::System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
    public bool Write
    {
      get;
      set;
    }
    
    [global::System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
    public bool ReadDeny
    {
      get;
      set;
    }
    
    [global::System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
    public bool WriteDeny
    {
      get;
      set;
    }

    /// <summary>
    /// A bare byte with no meaning fixed in this type; it is optional and arrives as zero when
    /// missing.
    /// </summary>
    [global::System.Runtime.Serialization.DataMemberAttribute(IsRequired=false)]
    public byte StateHint
    {
      get;
      set;
    }
  }
}
