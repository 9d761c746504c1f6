using System.Windows;

namespace QuariNex.Platform.Client.Core
{
  /// <summary>
  /// Defines the source of a drag and drop operation.
  /// </summary>
  public interface IDragSource
  {
    UIElement SourceUI { get; set; }
    DragDropEffects SupportedEffects { get; }

    DataObject GetDataObject(UIElement draggedElt, Point offsetPoint);
    void FinishDrag(UIElement draggedElt, DragDropEffects finalEffects);
    bool IsDraggable(UIElement dragElt);
  }
}
