/*
 * Carries binary content with an id, version info and modification flags, and also exposes the two
 * info members through the core IBlobData interface. The explicit interface properties read and
 * write the same backing properties as the public ones, so both views share one state.
 */
namespace QuariNex.Services.Platform.ServiceDomain
{
  [global::System.Runtime.Serialization.DataContractAttribute()]
  public class BlobData : global::QuariNex.Platform.Core.IBlobData
  {
    
    [global::System.Runtime.Serialization.DataMemberAttribute(IsRequired=false)]
    public int ID
    {
      get;
      set;
    }
    
    [global::System.Runtime.Serialization.DataMemberAttribute(IsRequired=false)]
    public byte[] Data
    {
      get;
      set;
    }
    
    [global::System.Runtime.Serialization.DataMemberAttribute(IsRequired=false)]
    public VersionInfoData VersionInfoData
    {
      get;
      set;
    }
    
    [global::System.Runtime.Serialization.DataMemberAttribute(IsRequired=false)]
    public ModificationInfoData ModificationInfoData
    {
      get;
      set;
    }
    
    QuariNex.Platform.Core.IVersionInfoData QuariNex.Platform.Core.IBlobData.VersionInfoData
    {
      get
      {
        return this.VersionInfoData;
      }
      set
      {
        // Only a VersionInfoData instance is kept; any other IVersionInfoData implementation
        // becomes null through the as-conversion.
        this.VersionInfoData = value as global::QuariNex.Services.Platform.ServiceDomain.VersionInfoData;
      }
    }
    QuariNex.Platform.Core.IModificationInfoData QuariNex.Platform.Core.IBlobData.ModificationInfoData
    {
      get
      {
        return this.ModificationInfoData;
      }
      set
      {
        // Same rule as the setter above: a value that is not a ModificationInfoData is stored as
        // null.
        this.ModificationInfoData = value as global::QuariNex.Services.Platform.ServiceDomain.ModificationInfoData;
      }
    }
  }
}
