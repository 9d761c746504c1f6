/*
 * Hosts a frame's content and saves or sets its layout as a string.
 */
namespace QuariNex.Platform.Client.Core
{
  public interface IFrameContainer
  {
    IFrame Frame { get; set; }    

    bool OnInit();

    #region Save Load Layout

    string SaveLayout();
    
    void SetLayout(string layout);

    #endregion

  }
}
