/*
 * Builds a WPF window's content from the product specification. InitializeFrameContent takes a
 * "/module/frame" path and looks up the module and frame specifications. It then calls
 * LoadFrameContainer, which creates the layout container and puts it into a Border named
 * "layoutPlaceholder" that must already be registered in the window's name scope, as DialogFrame
 * does. Next it loads each referenced view by reflection into a placeholder Border or DockablePane
 * inside that container. Two dictionaries are shared between LoadView and LoadDockView: _views
 * (placeholder to view name) and _viewControls (view name to control), so a view built once is
 * moved rather than rebuilt. Views implementing IView are shut down when OnCloseWindow raises
 * CloseWindow.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using AvalonDock;
using Microsoft.Windows.Controls.Ribbon;
using QuariNex.Platform.Client.Common;
using QuariNex.Platform.Client.Core;
using QuariNex.Platform.Client.Wpf.Containers;
using QuariNex.Platform.Common;
using QuariNex.Platform.Core;
using QuariNex.Platform.Localization.Properties;
using QuariNex.Platform.OperationalManagement;

namespace QuariNex.Platform.Client.Wpf
{
    public class FrameBase : Window, IFrame, IFrameSiteServices, IWindow
    {
        /// <summary>
        /// Generated once per window instance and exposed unchanged through ID.
        /// </summary>
        private readonly Guid _windowId = Guid.NewGuid();

        /// <summary>
        /// Dictionary mit den platzierten Views Pro Platzhalter
        /// </summary>
        private readonly Dictionary<string, string> _views = new Dictionary<string, string>();

        /// <summary>
        /// Dictionary mit den Viewcontrols und Views, da die NAvigatorItems kein Placeholder haben
        /// </summary>
        private readonly Dictionary<string, FrameworkElement> _viewControls = new Dictionary<string, FrameworkElement>();

        /// <summary>
        /// Stays null until InitializeFrameContent runs, so Mediator and
        /// PublishDomainMediatorMessage need that call first; each later InitializeFrameContent
        /// call replaces it with a fresh Mediator.
        /// </summary>
        private IMediator _mediator;

        /// <summary>
        /// Taken from the application once in the constructor; remains null when there is no
        /// current application or it does not implement IApplication.
        /// </summary>
        private IUpdateModuleItem _updateModuleItem;

        public delegate void FrameSiteServicesChangedHandler(object sender, EventArgs e);

        /// <summary>
        /// Raised only through RaiseNavigatorEvent.
        /// </summary>
        public event RoutedPropertyChangedEventHandler<bool> OnNavigatorStarted;

        /// <summary>
        /// Every IView created by LoadView, LoadDockView or CreateViewFromAssembly subscribes its
        /// ShutDown here; the handlers are never removed.
        /// </summary>
        public event RoutedEventHandler CloseWindow;

        public FrameBase()
        {
            // The "as" cast yields null when Application.Current is null or is not an
            // IApplication, which leaves UpdateModuleItem null.
            var frameSiteServices = Application.Current as IApplication;

            if (frameSiteServices != null)
            {
                _updateModuleItem = frameSiteServices.UpdateModuleItem;
            }
        }

        /// <summary>
        /// Forwards the given arguments with this window as sender; does nothing when no handler is
        /// attached.
        /// </summary>
        public void RaiseNavigatorEvent(RoutedPropertyChangedEventArgs<bool> e)
        {
            if (OnNavigatorStarted != null)
            {
                OnNavigatorStarted.Invoke(this, e);
            }
        }

        /// <summary>
        /// Runs ShutDown on each view subscribed to CloseWindow, in subscription order; DialogFrame
        /// calls this from its Closed event.
        /// </summary>
        public void OnCloseWindow()
        {
            if (CloseWindow != null)
            {
                CloseWindow.Invoke(this, new RoutedEventArgs());
            }
        }

        #region Public properties

        public IClientEnvironment Environment { get; set; }

        public IModuleSpecification ModuleSpecification { get; set; }

        public IFrameSpecification FrameSpecification { get; set; }

        public IFrameContainer FrameContainer { get; set; }

        public IUndoCommandStack UndoCommandStack { get; set; }

        public IMediator Mediator
        {
            get { return _mediator; }
        }

        public IRibbon Ribbon { get; set; }

        public IMainFrame MainFrame { get; set; }

        public Guid ID
        {
            get { return _windowId; }
        }

        public INavigator NavigatorControl { get; set; }

        public IUpdateModuleItem UpdateModuleItem
        {
            get { return _updateModuleItem; }
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Only stored here; this class never invokes it.
        /// </summary>
        public Action<EventArgs> ShowHelpAction { get; set; }

        /// <summary>
        /// Expects "/module/frame". Any failure, including unknown module, frame, container,
        /// placeholder or view, is rethrown as PresentationLayerException with the original
        /// exception as inner exception.
        /// </summary>
        public void InitializeFrameContent(string frame)
        {
            try
            {
                // Created before the path is parsed, so a mediator exists even when the path is
                // malformed or a lookup fails.
                _mediator = new Mediator();

                // "/2Basic/Profile" splits into "", "2Basic" and "Profile" (length 3);
                // "2Basic/Profile" gives only two parts, so nothing besides the mediator is set up
                // and no error is raised.
                var names = frame.Split(new[] { '/' });
                if (names.Length == 3)
                {
                    var moduleName = names[1];
                    var frameName = names[2];

                    // Frame laden
                    ModuleSpecification = ClientEnvironment.Instance.ProductSpecification.GetModuleSpecification(moduleName);
                    if (ModuleSpecification == null)
                    {
                        throw new Exception(string.Format(QuariNex.Platform.Localization.Properties.Resources.Client_EXP_ModuleNotFound, moduleName));
                    }

                    FrameSpecification = ModuleSpecification.GetFrameSpecification(frameName);
                    if (FrameSpecification == null)
                    {
                        throw new Exception(string.Format(QuariNex.Platform.Localization.Properties.Resources.Client_EXP_ContainerNotFound, frameName));
                    }

                    // The container has to exist before any view is loaded, because LoadView and
                    // LoadDockView find their placeholders by name inside it.
                    LoadFrameContainer(FrameSpecification.Layout);

                    // Views laden
                    foreach (var current in FrameSpecification.FrameControlReferences)
                    {
                        // A reference without a placeholder is still instantiated and initialized,
                        // but it is not put into the visual tree and is not recorded in _views or
                        // _viewControls. An unknown view name is skipped here, whereas LoadView
                        // throws for it.
                        if (string.IsNullOrEmpty(current.Placeholder))
                        {
                            var viewSpecification = ModuleSpecification.GetViewSpecification(current.ViewName);
                            if (viewSpecification != null)
                            {
                                CreateViewFromAssembly(current.ViewName, viewSpecification);
                            }
                        }
                        else
                        {
                            // References with a placeholder but Visible false are skipped entirely
                            // and can be loaded later through LoadView or LoadDockView.
                            if (current.Visible)
                            {
                                // Placeholder names beginning with "dock" are expected to name a
                                // DockablePane; every other name is expected to name a Border.
                                if (current.Placeholder.StartsWith("dock"))
                                {
                                    LoadDockView(current.ViewName, current.Placeholder, current.ShowHeader);
                                }
                                else
                                {
                                    LoadView(current.ViewName, current.Placeholder);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // The message is the localized prefix followed directly by the inner exception's
                // message, with no separator added.
                throw new PresentationLayerException(QuariNex.Platform.Localization.Properties.Resources.ClientWpf_EXP_ErrorFrameBase + e.Message, e);
            }
        }

        public bool AreDockableWindowsShown { get; set; }

        public bool IsFixed
        {
            get;
            set;
        }

        public bool IsStatusBarShown
        {
            get;
            set;
        }

        public bool IsDockWindowMenuItemsLoaded { get; set; }

        /// <summary>
        /// The name must match one of the case labels exactly; any other name throws. The container
        /// gets its Frame before OnInit, so it can reach this window during initialization, and it
        /// is shown only after OnInit returns.
        /// </summary>
        public void LoadFrameContainer(string containerName)
        {
            switch (containerName)
            {
                case "DesktopDefaultContainer":
                    {
                        FrameContainer = new DesktopDefaultContainer();
                    }
                    break;
                case "TripleSplitterContainer":
                    {
                        FrameContainer = new TripleSplitterContainer();
                    }
                    break;
                case "TabContainer":
                    {
                        FrameContainer = new TabContainer();
                    }
                    break;
                case "DialogContainer":
                    {
                        FrameContainer = new DialogContainer();
                    }
                    break;
                case "TaskGridDetailContainer":
                    {
                        FrameContainer = new TaskGridDetailContainer();
                    }
                    break;
                case "BasicContainer":
                    {
                        FrameContainer = new BasicContainer();
                    }
                    break;
                case "DockContainer":
                    {
                        FrameContainer = new DockContainer();
                    }
                    break;
                default:
                    {
                        throw new Exception(string.Format(QuariNex.Platform.Localization.Properties.Resources.Client_EXP_ContainerNotFound, containerName));
                    }
            }

            // Looked up in the window's own name scope; if nothing named "layoutPlaceholder" is
            // registered, border is null and assigning its Child throws NullReferenceException.
            var border = FindName("layoutPlaceholder") as Border;

            FrameContainer.Frame = this;
            FrameContainer.OnInit();

            // A container that is not a UserControl gives null here, leaving the border empty.
            var control = FrameContainer as UserControl;
            border.Child = control;
        }

        /// <summary>
        /// First checks whether this placeholder already shows this view, then tries to reuse an
        /// already created control, and only otherwise builds a new instance. Returns true on every
        /// path that does not throw.
        /// </summary>
        public bool LoadDockView(string viewName, string placeholder, bool showHeader = true)
        {
            string oldViewName;
            if (_views.TryGetValue(placeholder, out oldViewName))
            {
                if (oldViewName == viewName) // Case: same view already added to placeholder
                {
                    return true;
                }
            }

            FrameworkElement viewControl;

            // Reuse path: a view created earlier for another placeholder is moved into this pane
            // instead of being instantiated again.
            if (_viewControls.TryGetValue(viewName, out viewControl))
            {
                var userControlContainer = FrameContainer as UserControl;
                var placeholderPane = userControlContainer.FindName(placeholder) as DockablePane;
                if (placeholderPane != null)
                {
                    // A WPF element can have only one logical parent, so the control must be
                    // detached before another pane accepts it.
                    if (viewControl.Parent != null)
                    {
                        RemoveChildFromParent(viewControl.Parent as FrameworkElement, viewControl);
                    }

                    placeholderPane.Items.Add(viewControl);

                    if (_views.ContainsKey(placeholder))
                    {
                        _views[placeholder] = viewName;
                    }
                    else
                    {
                        _views.Add(placeholder, viewName);
                    }

                    return true;
                }
            }

            // Create view
            var viewSpecification = ModuleSpecification.GetViewSpecification(viewName);
            if (viewSpecification != null)
            {
                var placeholderPane = (FrameContainer as UserControl).FindName(placeholder) as DockablePane;
                if (placeholderPane != null)
                {
                    var assemblyName = viewSpecification.Assembly;
                    // The assembly file is resolved relative to the application base directory,
                    // not the current working directory.
                    var assembly = Assembly.LoadFrom(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, assemblyName));
                    // GetType returns null for an unknown class name, and CreateInstance then
                    // throws ArgumentNullException instead of producing a descriptive message.
                    var classRef = assembly.GetType(viewSpecification.ClassName);
                    var view = Activator.CreateInstance(classRef) as FrameworkElement;

                    // ShowHeader is applied to the pane only when a new view is created in it, not
                    // when a cached view is moved there.
                    placeholderPane.ShowHeader = showHeader;
                    placeholderPane.Items.Add(view);

                    // Only views deriving from DockableViewBase receive the title from the view
                    // specification.
                    var dockableView = view as DockableViewBase;
                    if (dockableView != null)
                    {
                        dockableView.Title = viewSpecification.Title;
                    }

                    var iview = view as IView;
                    if (iview != null)
                    {
                        // The view receives this frame as its site first; its ShutDown is then
                        // tied to CloseWindow so it runs when the window closes.
                        iview.Initialize(this);

                        RoutedEventHandler closeWindowHandler = (sender, e) => iview.ShutDown();

                        this.CloseWindow += closeWindowHandler;
                    }

                    // Keyed by view name, so a later load of the same view into another
                    // placeholder takes the reuse path above.
                    _viewControls.Add(viewName, view);

                    if (_views.ContainsKey(placeholder))
                    {
                        _views[placeholder] = viewName;
                    }
                    else
                    {
                        _views.Add(placeholder, viewName);
                    }
                }
                else
                {
                    throw new Exception(string.Format(QuariNex.Platform.Localization.Properties.Resources.ClientWpf_EXP_PlaceholderNotFound, placeholder,
                        FrameSpecification.Name));
                }
            }
            else
            {
                throw new Exception(string.Format(QuariNex.Platform.Localization.Properties.Resources.ClientWpf_EXP_ViewNotFound, viewName, FrameSpecification.Name));
            }
            return true;
        }

        /// <summary>
        /// Registers nothing and always reports false.
        /// </summary>
        public bool RegisterView(string viewName, IView view, string placeholder = null)
        {
            return false;
        }

        /// <summary>
        /// Unregisters nothing and always reports false.
        /// </summary>
        public bool UnregisterView(string viewName, IView view)
        {
            return false;
        }

        /// <summary>
        /// Same three-step logic as LoadDockView, but the placeholder is a Border holding a single
        /// child. A widget specification creates nothing and still returns true.
        /// </summary>
        public bool LoadView(string viewName, string placeholder)
        {
            string oldViewName;
            if (_views.TryGetValue(placeholder, out oldViewName))
            {
                if (oldViewName == viewName) // Case: same view already added to placeholder
                {
                    return true;
                }
            }

            FrameworkElement viewControl;

            if (_viewControls.TryGetValue(viewName, out viewControl))
            {
                //  Placeholder are always on a user control
                var userControlContainer = FrameContainer as UserControl;
                var placeholderBorder = userControlContainer.FindName(placeholder) as Border;
                if (placeholderBorder != null)
                {
                    if (viewControl.Parent != null)
                    {
                        RemoveChildFromParent(viewControl.Parent as FrameworkElement, viewControl);
                    }

                    // Setting Child replaces any view already shown in this Border; the replaced
                    // control stays in _viewControls and can be reused by a later call.
                    placeholderBorder.Child = viewControl;

                    if (_views.ContainsKey(placeholder))
                    {
                        _views[placeholder] = viewName;
                    }
                    else
                    {
                        _views.Add(placeholder, viewName);
                    }

                    return true;
                }
            }

            // Create view
            var viewSpecification = ModuleSpecification.GetViewSpecification(viewName);
            if (viewSpecification != null)
            {
                if (!viewSpecification.IsWidget)
                {
                    //  Placeholder are always on a user control
                    var userControlContainer = FrameContainer as UserControl;
                    var placeholderBorder = userControlContainer.FindName(placeholder) as Border;
                    if (placeholderBorder != null)
                    {
                        var assemblyName = viewSpecification.Assembly;
                        var assembly = Assembly.LoadFrom(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, assemblyName));
                        var classRef = assembly.GetType(viewSpecification.ClassName);
                        var view = Activator.CreateInstance(classRef) as FrameworkElement;
                        placeholderBorder.Child = view;

                        var viewAsUserControl = view as UserControl;
                        if (viewAsUserControl != null)
                        {
                            // FrameworkElement.Name only accepts valid identifiers, so a view name
                            // such as "my view" makes this setter throw.
                            viewAsUserControl.Name = viewName;
                        }

                        var iview = view as IView;
                        if (iview != null)
                        {
                            iview.Initialize(this);

                            RoutedEventHandler closeWindowHandler = (sender, e) => iview.ShutDown();

                            this.CloseWindow += closeWindowHandler;
                        }

                        _viewControls.Add(viewName, view);

                        if (_views.ContainsKey(placeholder))
                        {
                            _views[placeholder] = viewName;
                        }
                        else
                        {
                            _views.Add(placeholder, viewName);
                        }
                    }
                    else
                    {
                        throw new Exception(string.Format(QuariNex.Platform.Localization.Properties.Resources.ClientWpf_EXP_PlaceholderNotFound, placeholder, FrameSpecification.Name));
                    }
                }
            }
            else
            {
                throw new Exception(string.Format(QuariNex.Platform.Localization.Properties.Resources.ClientWpf_EXP_ViewNotFound, viewName, FrameSpecification.Name));
            }
            return true;
        }

        /// <summary>
        /// Used by InitializeFrameContent for references without a placeholder. Unlike the load
        /// methods, it checks for a missing class first; for class "A.B" the message reads
        /// "\nError: CreateViewFromAssembly: dynamic class loading failed for class \n'A.B'".
        /// Returns null when the created element is not an IView.
        /// </summary>
        private IView CreateViewFromAssembly(string viewName, IViewSpecification viewSpecification)
        {
            var assemblyName = viewSpecification.Assembly;
            var assembly = Assembly.LoadFrom(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, assemblyName));
            var classRef = assembly.GetType(viewSpecification.ClassName);
            if (classRef == null)
            {
                var msg = string.Format("\nError: {1}: dynamic class loading failed for class \n'{0}'", viewSpecification.ClassName, "CreateViewFromAssembly");
                throw new Exception(msg);
            }
            var view = Activator.CreateInstance(classRef) as FrameworkElement;

            var viewAsUserControl = view as UserControl;
            if (viewAsUserControl != null)
            {
                viewAsUserControl.Name = viewName;
            }

            var iview = view as IView;
            if (iview != null)
            {
                iview.Initialize(this);

                RoutedEventHandler closeWindowHandler = (sender, e) => iview.ShutDown();

                this.CloseWindow += closeWindowHandler;
            }

            return iview;
        }

        /// <summary>
        /// Always throws NotSupportedException; AddToolBar below behaves the same way.
        /// </summary>
        public bool AddApplicationMenuItem(string name, FrameworkElement _menuItem)
        {
            throw new NotSupportedException("This method is not implemented in MainFrame. Please set ShowRibbon=True in the config file in order to utilize this method");
        }

        public bool AddToolBar(FrameworkElement _viewToolBar)
        {
            throw new NotSupportedException("This method is not implemented in MainFrame. Please set ShowRibbon=True in the config file in order to utilize this method"); ;
        }

        /// <summary>
        /// Needs a Border named "borStatusBar" in the window's name scope. Returns false for a null
        /// item or a missing border, and otherwise replaces any item shown there before.
        /// </summary>
        public bool AddStatusBarItem(FrameworkElement viewStatusBar)
        {
            if (viewStatusBar == null)
            {
                return false;
            }

            var borStatusBar = FindName("borStatusBar") as Border;

            if (borStatusBar == null)
            {
                return false;
            }

            borStatusBar.Child = viewStatusBar;

            return true;
        }

        /// <summary>
        /// Accepts the ribbon without adding it; AddRibbonTab, SetApplicationMenuButtons,
        /// AddQuickAccessToolBar and AddApplicationMenu below likewise return true and do nothing.
        /// </summary>
        public bool AddRibbon(FrameworkElement ribbon)
        {
            return true;
        }

        /// <summary>
        /// Converts the GDI+ bitmap to PNG in memory and decodes it as the window icon; any
        /// exception during encoding or decoding gives false.
        /// </summary>
        public bool AddWindowIcon(System.Drawing.Bitmap icon)
        {
            try
            {
                MemoryStream memoryStream = new MemoryStream();
                icon.Save(memoryStream, System.Drawing.Imaging.ImageFormat.Png);
                // After Save the stream position is at its end, so it is rewound for the decoder
                // to read the image from the start.
                memoryStream.Seek(0, SeekOrigin.Begin);
                this.Icon = BitmapFrame.Create(memoryStream);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Always throws NotImplementedException, as AddQuickAccessToolBarButton below does.
        /// </summary>
        public bool AddRibbonGroup(string tabName, FrameworkElement _ribbonGroup)
        {
            throw new NotImplementedException("This method is not implemented in MainFrame. Please set ShowRibbon=True in the config file in order to utilize this method");
        }

        public bool AddRibbonTab(FrameworkElement _ribbonTab)
        {
            return true;
        }

        public bool SetApplicationMenuButtons(FrameworkElement menuExitButton, FrameworkElement menuOptionButton)
        {
            return true;
        }

        public bool AddQuickAccessToolBar(FrameworkElement _ribbonQuickAccessToolBar)
        {
            return true;
        }

        public bool AddApplicationMenu(FrameworkElement _viewMenu)
        {
            return true;
        }

        public bool AddQuickAccessToolBarButton(FrameworkElement _ribbonQuickAccessButton)
        {
            throw new NotImplementedException("This method is not implemented in MainFrame. Please set ShowRibbon=True in the config file in order to utilize this method");
        }

        public void SetWindowTitle(string title)
        {
            Title = title;
        }

        /// <summary>
        /// ContentControl and Decorator parents have their single slot cleared whatever it holds;
        /// Panel and ItemsControl parents have only the given child removed. A null parent or any
        /// other parent type is left unchanged, and the checks run in this order.
        /// </summary>
        internal static void RemoveChildFromParent(FrameworkElement parent, FrameworkElement child)
        {
            if (parent is ContentControl)
            {
                (parent as ContentControl).Content = null;
            }
            else if (parent is Panel)
            {
                (parent as Panel).Children.Remove(child);
            }
            else if (parent is Decorator)
            {
                (parent as Decorator).Child = null;
            }
            else if (parent is ItemsControl)
            {
                (parent as ItemsControl).Items.Remove(child);
            }
        }

        /// <summary>
        /// Stores a single object under the given enum key and publishes it under the message name;
        /// needs InitializeFrameContent to have created the mediator.
        /// </summary>
        public void PublishDomainMediatorMessage(string saveMsg, Enum msgItemEnum, object mediatorObject)
        {
            IMessageContainer msgContainer = new MessageContainer();
            msgContainer[msgItemEnum] = mediatorObject;
            Mediator.Publish(saveMsg, msgContainer);
        }

        /// <summary>
        /// The footer is detached from its current parent before the ribbon parts are looked up, so
        /// it stays detached even when this returns false.
        /// </summary>
        public bool AddApplicationMenuFooter(string name, FrameworkElement menuFooter)
        {
            if (menuFooter == null)
            {
                return false;
            }

            if (menuFooter.Parent != null)
            {
                RemoveChildFromParent(menuFooter.Parent as FrameworkElement, menuFooter);
            }

            var appPopup = FindName("applicationPopup") as RibbonApplicationMenu;
            var ribbon = FindName("RibbonControl") as Microsoft.Windows.Controls.Ribbon.Ribbon;

            if (appPopup == null || ribbon == null)
            {
                return false;
            }

            ribbon.Visibility = Visibility.Visible; // Needed for binding

            appPopup.Footer = menuFooter;
            return true;
        }

    #region Window place
        /// <summary>
        /// Restores a serialized Win32 WINDOWPLACEMENT. length must hold the structure size for
        /// SetWindowPlacement, flags are cleared, and a minimized state is turned into normal so
        /// the window does not reopen minimized. Nothing changes while the window has no HwndSource
        /// yet; when deserialization gives null the window is maximized instead.
        /// </summary>
        public void SetWindowPlacement(string windowPlacement)
        {
            object deserializedObject = Helper.DeserializeObject(windowPlacement, typeof(WindowHelper.WINDOWPLACEMENT));
            if (deserializedObject != null)
            {
                var placement = (WindowHelper.WINDOWPLACEMENT) deserializedObject;
                placement.length = Marshal.SizeOf(typeof(WindowHelper.WINDOWPLACEMENT));
                placement.flags = 0;
                placement.showCmd = (placement.showCmd == WindowHelper.SW_SHOWMINIMIZED) ? WindowHelper.SW_SHOWNORMAL : placement.showCmd;
                HwndSource hwndSource = PresentationSource.FromVisual(this) as HwndSource;
                if (hwndSource != null)
                {
                    WindowHelper.SetWindowPlacement(hwndSource.Handle, ref placement);
                }
            }
            else
            {
                WindowState = WindowState.Maximized;
            }
        }

        /// <summary>
        /// Returns null while the window has no HwndSource, for example before it has been shown;
        /// otherwise returns the serialized placement that SetWindowPlacement accepts.
        /// </summary>
        public string GetWindowPlacement()
        {
            WindowHelper.WINDOWPLACEMENT wINDOWPLACEMENT = new WindowHelper.WINDOWPLACEMENT();
            HwndSource hwndSource = PresentationSource.FromVisual(this) as HwndSource;
            if (hwndSource != null)
            {
                WindowHelper.GetWindowPlacement(hwndSource.Handle, out wINDOWPLACEMENT);
                return Helper.SerializeObject(wINDOWPLACEMENT);
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Needs the native handle, which exists once SourceInitialized has fired; it hooks
        /// WindowProc into that window's message loop.
        /// </summary>
        public void win_SourceInitialized(object sender, EventArgs e)
        {
            IntPtr handle = new WindowInteropHelper(this).Handle;
            HwndSource.FromHwnd(handle).AddHook(new HwndSourceHook(WindowProc));
        }

        /// <summary>
        /// Handles only WM_GETMINMAXINFO by delegating to WindowHelper.WmGetMinMaxInfo and marking
        /// it handled so default processing is skipped; other messages pass through. Zero is
        /// returned in every case.
        /// </summary>
        private static IntPtr WindowProc(
                          IntPtr hwnd,
                          int msg,
                          IntPtr wParam,
                          IntPtr lParam,
                          ref bool handled)
        {
            switch (msg)
            {
                case WindowHelper.WM_GETMINMAXINFO:
                    WindowHelper.WmGetMinMaxInfo(hwnd, lParam);
                    handled = true;
                    break;
            }
            return IntPtr.Zero;
        }

        #endregion

        /// <summary>
        /// No ribbon commands exist in this frame, so the result is always null.
        /// </summary>
        public IRibbonCommand GetRibbonCommand(string ribbonID)
        {
            return null;
        }

        /// <summary>
        /// Ignores the XML and adds nothing.
        /// </summary>
        public void AddRibbonTab(string xml)
        {            
        }

        /// <summary>
        /// Always throws NotImplementedException.
        /// </summary>
        public void LoadDockWindowsList(IEnumerable<FrameworkElement> elements, EventArgs e)
        {
            throw new NotImplementedException();
        }

        #endregion
    }
}
