namespace QuariNex.Platform.Client.Core
{
  public interface IWidgetFrame
  {
    /// <summary>
    /// Embedded property to check whether widget can be dragged
    /// </summary>
    bool CanBeDragged { get; set; }

    /// <summary>
    /// Title of the Widget
    /// </summary>
    string Title { get; set; }

    string WidgetName { get; set; }

    /// <summary>
    /// Whether the Widget is Visible
    /// </summary>
    bool Visible { get; set; }
    
    IViewSpecification ViewSpecification{ get; set;}
    IFrame Frame { get; set;}
    double Left { get; set; }
    double Top { get; set; }
    double WidgetWidth { get; set; }
    double WidgetHeight { get; set; }
  }
}
