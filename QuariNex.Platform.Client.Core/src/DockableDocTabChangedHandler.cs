namespace QuariNex.Platform.Client.Core
{
  /// <summary>
  /// Handles a change of the active dockable document tab.
  /// </summary>
  public delegate void DockableDocTabChangedHandler(object sender, IDockableDocTabChangedArgs e);
}
