using System.Windows.Media;
using System;

namespace QuariNex.Platform.Client.Core
{
  public interface IModuleFrame
  {
    event EventHandler<EventArgs> OnRibbonLoaded;
    SolidColorBrush RibbonAppButtonColor { get; set; }
    IRibbonCommand GetRibbonCommand(string commandID);
    bool IsRibbonLoaded { get; }
    /// <summary>
    /// Задает видимость вкладки под заголовком
    /// </summary>
    /// <param name="ribbonTabKey">Ключ вкладки ленты</param>
    /// <param name="value">видимость:True оставить видимым</param>
    void SetRibbonTabVisibility(string ribbonTabKey, bool value);
    
    void SetSelectedRibbonTab(string ribbonTabKey);
    IRibbonTab GetRibbonTabByKey(string key);
    object BarManager { get; }
    IRibbon Ribbon{get;}
  }
}
