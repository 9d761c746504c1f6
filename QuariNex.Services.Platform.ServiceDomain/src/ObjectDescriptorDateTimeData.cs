/*
 * Descriptor keyed by a DateTime instead of an int; every member is optional, so a missing Id
 * deserializes as DateTime.MinValue and a missing Version as zero.
 */
namespace QuariNex.Services.Platform.ServiceDomain
{
  [global::System.Runtime.Serialization.DataContractAttribute()]
  public class ObjectDescriptorDateTimeData
  {
    
    [global::System.Runtime.Serialization.DataMemberAttribute(IsRequired=false)]
    public global::System.DateTime Id
    {
      get;
      set;
    }
    
    [global::System.Runtime.Serialization.DataMemberAttribute(IsRequired=false)]
    public string Value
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
  }
}
