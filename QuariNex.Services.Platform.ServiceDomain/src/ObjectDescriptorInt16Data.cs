/*
 * Descriptor keyed by a 16-bit id, limited to -32768 through 32767; every member is optional, and
 * a missing Id or Version arrives as zero.
 */
namespace QuariNex.Services.Platform.ServiceDomain
{
  [global::System.Runtime.Serialization.DataContractAttribute()]
  public class ObjectDescriptorInt16Data
  {
    
    [global::System.Runtime.Serialization.DataMemberAttribute(IsRequired=false)]
    public short Id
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
