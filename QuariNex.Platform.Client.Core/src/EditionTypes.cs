namespace QuariNex.Platform.Client.Core
{
  /// <summary>
  /// Specifies types of products that could be produce by using client framework.
  /// </summary>
  public enum EditionTypes
  {
    /// <summary>
    /// Stand for enterprise
    /// </summary>
    Enterprise,
    /// <summary>
    /// Stand for basic
    /// </summary>
    Basic,
    /// <summary>
    /// Stand for client (profiles kept on the client)
    /// </summary>
    Client,
    /// <summary>
    /// Stand for community (no permission checks)
    /// </summary>
    Community,
    // editions a setting is shown in (SettingEditionAttribute)
    Administration,
    Desktop,
    Server,
    Platform,
    OperaionalManagement,
    Online,
    Offline,
    ShowInClient,
    ShowInRoot
  }
}
