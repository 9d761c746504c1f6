/*
 * Query shape for loading profile entries, narrowed by configuration, user, group, application,
 * machine and name. All members are optional, so absent ids arrive as zero and absent strings as
 * null.
 */
namespace QuariNex.Services.Platform.ServiceDomain
{
  [global::System.Runtime.Serialization.DataContractAttribute()]
  public class LoadProfileRequest
  {
    
    [global::System.Runtime.Serialization.DataMemberAttribute(IsRequired=false)]
    public int ConfigurationId
    {
      get;
      set;
    }
    
    [global::System.Runtime.Serialization.DataMemberAttribute(IsRequired=false)]
    public int UserId
    {
      get;
      set;
    }
    
    [global::System.Runtime.Serialization.DataMemberAttribute(IsRequired=false)]
    public string Application
    {
      get;
      set;
    }
    
    [global::System.Runtime.Serialization.DataMemberAttribute(IsRequired=false)]
    public string Machine
    {
      get;
      set;
    }
    
    [global::System.Runtime.Serialization.DataMemberAttribute(IsRequired=false)]
    public string NameFilter
    {
      get;
      set;
    }
    
    /// <summary>
    /// Paired with NameFilter and false when omitted, so a sender that wants the other matching
    /// mode must set it explicitly.
    /// </summary>
    [global::System.Runtime.Serialization.DataMemberAttribute(IsRequired=false)]
    public bool NameFilterWithLike
    {
      get;
      set;
    }
    
    [global::System.Runtime.Serialization.DataMemberAttribute(IsRequired=false)]
    public int GroupId
    {
      get;
      set;
    }
  }
}
