namespace QuariNex.Platform.Client.Core
{
  /// <summary>
  /// Uses as TailWindow view
  /// </summary>
  public interface IOpenElementsView
  {
    /// <summary>
    /// Refreshes items list via ItemsSource clearing and repopulate
    /// </summary>
    void Refresh();

    /// <summary>
    /// Gets or sets the window handle.
    /// </summary>
    System.IntPtr Handle { get; set; }

    /// <summary>
    /// Moves the next item foreward forward.
    /// </summary>
    void SelectNext();

    /// <summary>
    /// Moves the selection to the previous item.
    /// </summary>
    void SelectPrevious();

    /// <summary>
    /// Opens the selected item and close's the tailwindow
    /// </summary>
    void OpenSelected();

    /// <summary>
    /// Gets or sets a value indicating whether is close button shown.
    /// </summary>
    /// <value><c>true</c> if is close button shown; otherwise, <c>false</c>.</value>
    bool IsCloseButtonShown { get; set; }

    /// <summary>
    /// Gets or sets the width of the control.
    /// </summary>
    double ControlWidth { get; set; }
  }
}
