/*
 * Request wrapping a single 32-bit integer; a value that is left out deserializes as zero.
 */
namespace QuariNex.Services.Platform.ServiceDomain
{
  [global::System.Runtime.Serialization.DataContractAttribute()]
  public class DefaultInt32Request
  {
    
    [global::System.Runtime.Serialization.DataMemberAttribute(IsRequired=false)]
    public int Value
    {
      get;
      set;
    }
  }
}
