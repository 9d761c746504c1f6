/*
 * Names one sequence to rebuild, with optional keys that mirror the SequenceKeys field of
 * GetNextSequenceRequest; SequenceName is required.
 */
namespace QuariNex.Services.Platform.ServiceDomain
{
  [global::System.Runtime.Serialization.DataContractAttribute()]
  public class RebuildSequenceRequest
  {
    
    [global::System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
    public string SequenceName
    {
      get;
      set;
    }
    
    [global::System.Runtime.Serialization.DataMemberAttribute(IsRequired=false)]
    public string SequenceKeys
    {
      get;
      set;
    }
  }
}
