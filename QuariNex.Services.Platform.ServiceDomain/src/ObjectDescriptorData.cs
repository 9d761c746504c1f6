/*
 * Id, display value and version triple keyed by an int; all three members are required when
 * deserializing. The Int16 and DateTime variants repeat this shape with other key types but make
 * every member optional.
 */
namespace QuariNex.Services.Platform.ServiceDomain
{
  [global::System.Runtime.Serialization.DataContractAttribute()]
  public class ObjectDescriptorData
  {
    
    [global::System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
    public int Id
    {
      get;
      set;
    }
    
    [global::System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
    public string Value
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
