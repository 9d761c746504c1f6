using System.Drawing;
using System.Windows;

namespace QuariNex.Platform.Client.Core
{
  /// <summary>
  /// Definition of frame methods that available to domain
  /// </summary>
  public interface IFrameSiteServices
  {
    /// <summary>
    /// Add an Icon to the frame
    /// </summary>
    /// <param name="icon"></param>
    bool AddWindowIcon(Bitmap icon);

    /// <summary>
    /// Sets the Title on the current frame
    /// </summary>
    /// <param name="title"></param>
    void SetWindowTitle(string title);

    /// <summary>
    /// Extends the current frame's StatusBar
    /// </summary>
    /// <param name="viewStatusBar"></param>
    bool AddStatusBarItem(FrameworkElement viewStatusBar);
  }
}
