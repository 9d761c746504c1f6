using System.Collections.Generic;

namespace QuariNex.Platform.Client.Core
{
  public interface IFrameSpecification
  {
    string Name { get; set; }
    string Title { get; set; }
    string Layout { get; set; }

    /// <summary>
    /// List of Views available in the controlcontainer
    /// </summary>
    List<IFrameControlReferences> FrameControlReferences { get; set; }
  }
}
