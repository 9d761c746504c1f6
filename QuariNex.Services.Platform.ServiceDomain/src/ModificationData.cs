/*
 * Audit fields that record who inserted and who last updated a record, and when. Every member is
 * nullable and optional, so an absent value stays null rather than becoming zero or
 * DateTime.MinValue.
 */
namespace QuariNex.Services.Platform.ServiceDomain
{
  [global::System.Runtime.Serialization.DataContractAttribute()]
  public class ModificationData
  {
    
    [global::System.Runtime.Serialization.DataMemberAttribute(IsRequired=false)]
    public global::System.Nullable<int> WhoInsert
    {
      get;
      set;
    }
    
    [global::System.Runtime.Serialization.DataMemberAttribute(IsRequired=false)]
    public global::System.Nullable<int> WhoUpdated
    {
      get;
      set;
    }
    
    [global::System.Runtime.Serialization.DataMemberAttribute(IsRequired=false)]
    public global::System.Nullable<global::System.DateTime> InsertedDate
    {
      get;
      set;
    }
    
    [global::System.Runtime.Serialization.DataMemberAttribute(IsRequired=false)]
    public global::System.Nullable<global::System.DateTime> UpdatedDate
    {
      get;
      set;
    }
  }
}
