namespace QuariNex.Platform.Client.Core
{
  /// <summary>
  /// Helper class for quick addressing message commands and create correct strings for message names to subscribe
  /// </summary>
  public static class MessageCommands
  {
    /// <summary>
    /// Returns correct prefix for module id generating
    /// </summary>
    public static string ModulePrefix { get { return "/Platform/"; } }

    /// <summary>
    /// Обмен сообщениями после загрузки журнала
    /// </summary>
    public static string DomainLoaded { get { return ModulePrefix + "DomainLoaded"; } }

    /// <summary>
    /// Обмен сообщениями после загрузки контейнера
    /// </summary>
    public static string ContainerLoaded { get { return ModulePrefix + "ContainerLoaded"; } }

    /// <summary>
    /// Обмен сообщениями после загрузки основного фрейма
    /// </summary>
    public static string MainFrameLoaded { get { return ModulePrefix + "MainFrameLoaded"; } }

    public static string MainFrameClosing { get { return ModulePrefix + "MainFrameClosing"; } }

    public static string ViewWidgetsProfile { get { return ModulePrefix + "ViewWidgetsProfile"; } }
  }
}
