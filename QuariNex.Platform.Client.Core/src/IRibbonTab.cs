/*
 * A ribbon tab identified by the key passed to SetSelectedTab and SetRibbonTabVisibility.
 */
namespace QuariNex.Platform.Client.Core
{
  public interface IRibbonTab
  {
    string Key { get; set; }
  }
}
