/*
 * Carries a ribbon command's display data: its id, long and short labels, tooltip texts, images, a
 * resource id, a checkable flag and keyboard gestures.
 */
using System.Windows.Input;
using System.Windows.Media;

namespace QuariNex.Platform.Client.Core
{
  /// <summary>
  /// Represents a Ribbon command
  /// </summary>
  public interface IRibbonCmdCommand
  {
    string CommandId { get; set; }
    string LabelTitle { get; set; }
    string ShortLabelTitle { get; set; }
    string ToolTipTitle { get; set; }
    string ToolTipDescription { get; set; }
    /// <summary>
    /// The large, small and alternative images each appear twice, once as a string and once as an
    /// ImageSource.
    /// </summary>
    string LargeImage { get; set; }
    ImageSource LargeImageSource { get; set; }
    string SmallImage { get; set; }
    string AlternativeImage { get; set; }
    ImageSource SmallImageSource { get; set; }
    ImageSource AlternativeImageSource { get; set; }
    string MfcResID { get; set; }
    bool IsCheckCmd { get; set; }
    InputGestureCollection InputGestures { get; set; }
  }
}
