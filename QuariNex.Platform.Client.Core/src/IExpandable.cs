namespace QuariNex.Platform.Client.Core
{
  /// <summary>
  /// Has means of expanding and collapsing
  /// </summary>
  public interface IExpandable
  {
    /// <summary>
    /// Indicates that something is expanded
    /// </summary>
    bool IsExpandActive { get; }

    /// <summary>
    /// Expands all elements
    /// </summary>
    void ExpandAll();

    /// <summary>
    /// Collapses all elements
    /// </summary>
    void CollapseAll();

    /// <summary>
    /// Expands selected element
    /// </summary>
    void ExpandSelected();

    /// <summary>
    /// Collapses selected element
    /// </summary>
    void CollapseSelected();

    /// <summary>
    /// Checks whether it's allowed to expand all
    /// </summary>
    bool CanExpandAll();

    /// <summary>
    /// Checks whether it's allowed to collapse all
    /// </summary>
    bool CanCollapseAll();

    /// <summary>
    /// Checks whether it's allowed to expand selected
    /// </summary>
    bool CanExpandSelected();

    /// <summary>
    /// Checks whether it's allowed to collapse selected
    /// </summary>
    bool CanCollapseSelected();
  }
}
