namespace QuariNex.Platform.Client.Core
{
  /// <summary>
  /// Widget specification retrieved from term.xml
  /// </summary>
  public interface IWidgetSpecification
  {
    string Assembly { get; set; }
    string Type { get; set; }
  }
}
