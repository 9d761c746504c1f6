/*
 * One operation on a profile entry: an integer Operation code plus the entry's scope and value.
 * Configuration, group and user are full ObjectDescriptorData objects rather than plain ids, while
 * application and machine are strings. Only Operation is required; the rest are optional, so a
 * missing descriptor arrives as null.
 */
namespace QuariNex.Services.Platform.ServiceDomain
{
  [global::System.Runtime.Serialization.DataContractAttribute()]
  public class ProfileOperationData
  {
    
    /// <summary>
    /// The code is a bare int, and its allowed values are not defined in this type.
    /// </summary>
    [global::System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
    public int Operation
    {
      get;
      set;
    }
    
    [global::System.Runtime.Serialization.DataMemberAttribute(IsRequired=false)]
    public ObjectDescriptorData Configuration
    {
      get;
      set;
    }
    
    [global::System.Runtime.Serialization.DataMemberAttribute(IsRequired=false)]
    public ObjectDescriptorData Group
    {
      get;
      set;
    }
    
    [global::System.Runtime.Serialization.DataMemberAttribute(IsRequired=false)]
    public ObjectDescriptorData User
    {
      get;
      set;
    }
    
    [global::System.Runtime.Serialization.DataMemberAttribute(IsRequired=false)]
    public string Application
    {
      get;
      set;
    }
    
    [global::System.Runtime.Serialization.DataMemberAttribute(IsRequired=false)]
    public string Machine
    {
      get;
      set;
    }
    
    [global::System.Runtime.Serialization.DataMemberAttribute(IsRequired=false)]
    public string Name
    {
      get;
      set;
    }
    
    /// <summary>
    /// Index and ValueType mirror the 16-bit fields of ProfileData.
    /// </summary>
    [global::System.Runtime.Serialization.DataMemberAttribute(IsRequired=false)]
    public short Index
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
    public short ValueType
    {
      get;
      set;
    }
  }
}
