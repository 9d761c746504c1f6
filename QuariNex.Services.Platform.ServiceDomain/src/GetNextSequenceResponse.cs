/*
 * Returns a sequence descriptor; the Sequence element is required when deserializing.
 */
namespace QuariNex.Services.Platform.ServiceDomain
{
  [global::System.Runtime.Serialization.DataContractAttribute()]
  public class GetNextSequenceResponse
  {
    
    [global::System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
    public SequenceDescriptorData Sequence
    {
      get;
      set;
    }
  }
}
