namespace QuariNex.Platform.Client.Core
{
  /// <summary>
  /// View specifications retrieved by parsing term.xml or created from widgets specification
  /// </summary>
  public interface IViewSpecification
  {
    string Name { get; set; }
    string Title { get; set; }
    string Assembly { get; set; }
    string ClassName { get; set; }
    bool IsWidget { get; set; }
    bool IsTaskControl { get; set; }
    double Width { get; set; }
  }
}
