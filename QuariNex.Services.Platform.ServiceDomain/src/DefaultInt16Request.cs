/*
 * Request wrapping a single 16-bit value, which becomes zero when the caller leaves it out.
 */
namespace QuariNex.Services.Platform.ServiceDomain
{
  [global::System.Runtime.Serialization.DataContractAttribute()]
  public class DefaultInt16Request
  {
    
    [global::System.Runtime.Serialization.DataMemberAttribute(IsRequired=false)]
    public short Value
    {
      get;
      set;
    }
  }
}
