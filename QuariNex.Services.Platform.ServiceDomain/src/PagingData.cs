/*
 * Paging window for list queries: a first entry, an entry count, and a flag that asks for the
 * total count. All three members are required in incoming data.
 */
namespace QuariNex.Services.Platform.ServiceDomain
{
  [global::System.Runtime.Serialization.DataContractAttribute()]
  public class PagingData
  {
    
    [global::System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
    public int FirstEntry
    {
      get;
      set;
    }
    
    [global::System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
    public int NumEntries
    {
      get;
      set;
    }
    
    [global::System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
    public bool InquireTotalEntries
    {
      get;
      set;
    }
  }
}
