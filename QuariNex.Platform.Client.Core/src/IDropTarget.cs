using System.Windows;

namespace QuariNex.Platform.Client.Core
{
  /// <summary>
  /// Defines the target of a drag and drop operation.
  /// </summary>
  public interface IDropTarget
  {
    UIElement TargetUI { get; set; }

    bool IsValidDataObject(IDataObject obj);
    void OnDropCompleted(IDataObject obj, Point dropPoint);
    UIElement GetVisualFeedback(IDataObject obj);
    Point GetOffsetPoint(IDataObject obj);
  }
}
