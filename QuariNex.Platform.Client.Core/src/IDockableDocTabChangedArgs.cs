namespace QuariNex.Platform.Client.Core
{
  /// <summary>
  /// Arguments for a change of the active dockable document tab.
  /// </summary>
  public interface IDockableDocTabChangedArgs
  {
    string LastActiveView { get; set; }
    string CurrentActiveView { get; set; }
  }
}
