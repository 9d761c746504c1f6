/*
 * Defines a client frame that holds its module and frame specifications, a frame container, an
 * undo stack, a mediator and a ribbon. Named views are loaded into placeholders or registered at
 * them. Because it extends IFrameSiteServices, domain code can also set the title and icon and add
 * status bar items. Window placement is passed in and out as a string through SetWindowPlacement
 * and GetWindowPlacement.
 */
using System;
using System.Windows;
using QuariNex.Platform.Core;
using System.Collections.Generic;

namespace QuariNex.Platform.Client.Core
{
  public interface IFrame : IFrameSiteServices
  {
    IClientEnvironment Environment { get; }
    IModuleSpecification ModuleSpecification { get; set; }
    IFrameSpecification FrameSpecification { get; set; }
    IFrameContainer FrameContainer { get; set; }
    IUndoCommandStack UndoCommandStack { get; set; }
    Guid ID { get; }

    IMediator Mediator { get; }

    IRibbon Ribbon { get; set; }
    IRibbonCommand GetRibbonCommand(string commandID);

    void PublishDomainMediatorMessage(string saveMsg, System.Enum msgItemEnum, object mediatorObject);

    void InitializeFrameContent(string frame);

    void LoadFrameContainer(string containerName);
    
    /// <summary>
    /// Returns a bool reporting whether the named view was loaded into the placeholder.
    /// </summary>
    bool LoadView(string viewName, string placeholder);

    /// <summary>
    /// Works like LoadView but loads a dock view; showHeader sets whether its header is shown.
    /// </summary>
    bool LoadDockView(string viewName, string placeholder, bool showHeader);

    void SetWindowPlacement(string windowPlacement);
    void LoadDockWindowsList(IEnumerable<FrameworkElement> elements, EventArgs e);

    string GetWindowPlacement();
    
    bool AreDockableWindowsShown { get; set; }

    bool IsFixed { get; set; }
    
    bool IsStatusBarShown { get; set; }

    bool IsDockWindowMenuItemsLoaded { get; set; }

    IMainFrame MainFrame { get; set; }

    IUpdateModuleItem UpdateModuleItem { get; }

    bool RegisterView(string viewName, IView view, string placeholder);

    bool UnregisterView(string viewName, IView view);

    void AddRibbonTab(string xml);

    /// <summary>
    /// Addresed when navigator is started
    /// </summary>
    event RoutedPropertyChangedEventHandler<bool> OnNavigatorStarted;

    /// <summary>
    /// Gets or sets a reference to a navigator control.
    /// </summary>
    INavigator NavigatorControl { get; set; }

    Action<EventArgs> ShowHelpAction { get; set; }
  }
}
