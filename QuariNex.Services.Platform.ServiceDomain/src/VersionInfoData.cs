/*
 * Version and audit stamp: when and by whom a record was inserted, optionally when and by whom it
 * was last updated, and a version number. All five members are required, so UpdatedAt and
 * UpdatedBy must be present in incoming data even when they are nil.
 */
namespace QuariNex.Services.Platform.ServiceDomain
{
  [global::System.Runtime.Serialization.DataContractAttribute()]
  public class VersionInfoData : global::QuariNex.Platform.Core.IVersionInfoData
  {
    [global::System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
    public global::System.DateTime InsertedAt
    {
      get;
      set;
    }
    
    [global::System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
    public int InsertedBy
    {
      get;
      set;
    }
    
    /// <summary>
    /// Nullable, unlike InsertedAt, so a record can carry no update yet.
    /// </summary>
    [global::System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
    public global::System.Nullable<global::System.DateTime> UpdatedAt
    {
      get;
      set;
    }
    
    [global::System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
    public global::System.Nullable<int> UpdatedBy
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
  }
}
