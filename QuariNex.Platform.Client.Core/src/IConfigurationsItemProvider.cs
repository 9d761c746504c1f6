namespace QuariNex.Platform.Client.Core
{
  /// <summary>
  /// Provides access to the configurations item.
  /// </summary>
  public interface IConfigurationsItemProvider
  {
    IConfigurationsItem ConfigurationsItem { get; }
  }
}
