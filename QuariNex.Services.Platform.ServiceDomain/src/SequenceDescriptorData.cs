/*
 * Reduced sequence view returned by GetNextSequenceResponse, keeping the name, context, next value
 * and step but not the id, table or version of SequenceData. SequenceName and NextVal are
 * required; Context and Step are optional.
 */
namespace QuariNex.Services.Platform.ServiceDomain
{
  [global::System.Runtime.Serialization.DataContractAttribute()]
  public class SequenceDescriptorData
  {
    
    [global::System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
    public string SequenceName
    {
      get;
      set;
    }
    
    [global::System.Runtime.Serialization.DataMemberAttribute(IsRequired=false)]
    public string Context
    {
      get;
      set;
    }
    
    [global::System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
    public long NextVal
    {
      get;
      set;
    }
    
    [global::System.Runtime.Serialization.DataMemberAttribute(IsRequired=false)]
    public short Step
    {
      get;
      set;
    }
  }
}
