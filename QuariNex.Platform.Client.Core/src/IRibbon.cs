/*
 * Ribbon surface: minimized, enabled and theme state, plus a selected tab that can be set as an
 * object or by key, with a change event.
 */
using System.Windows;
using System;

namespace QuariNex.Platform.Client.Core
{
  public interface IRibbon
  {

    bool IsMouseOver { get; }

    bool IsMinimized { get; set; }

    bool IsEnabled { get; set; }

    void SetTheme();

    event EventHandler OnSelectedTabChanged;

    IRibbonTab SelectedTab { get; set; }

    FrameworkElement ApplicationMenuRightPane { get; }

    void SetSelectedTab(string ribbonTabKey);
  }
}
