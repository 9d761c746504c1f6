/*
 * Builds a ribbon window from module and frame specifications and loads views into it by
 * reflection. InitializeFrameContent parses a frame path, looks up the module and frame
 * specifications, installs a layout container chosen by name, and places each referenced view into
 * a named Border or dock Pane inside that container. Two dictionaries record which view sits in
 * which placeholder and which control belongs to which view name, so loading a view again reuses
 * or moves the existing control. LoadRibbon reads the module's ribbon XML through a lazily built
 * generator, then binds three ribbon toggles two-way to dependency properties that fix, show or
 * hide the dock panes and the status bar. Views that implement IView are initialized with this
 * frame and subscribed to CloseWindow, so OnCloseWindow shuts them all down; theme changes restyle
 * both the ribbon and the dock panes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Data;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using QuariNex.Platform.Client.Core;
using QuariNex.Platform.Core;
using QuariNex.Platform.Client.Common;
using QuariNex.Platform.Client.Controls;
using DevExpress.Xpf.Ribbon;
using System.Windows.Controls;
using AvalonDock;
using QuariNex.Platform.OperationalManagement;
using System.Windows.Threading;
using QuariNex.Controls.Common;
using Microsoft.Windows.Controls.Ribbon;
using QuariNex.Platform.Client.Wpf.Containers;
using DevExpress.Xpf.Bars;
using QuariNex.Platform.Common;
using System.Runtime.InteropServices;
using QuariNex.Platform.Client.Views;
using System.Configuration;
using LocalizationResources = QuariNex.Platform.Localization.Properties.Resources;
using RibbonControl = QuariNex.Platform.Client.Controls.RibbonControl;

namespace QuariNex.Platform.Client.Wpf
{
    /// <summary>
    /// A base frame class for WPF application
    /// </summary>
    public class RibbonFrameBase : DXRibbonWindow, IFrame, IFrameSiteServices
    {
        #region public structure(s)
        public delegate void FrameSiteServicesChangedHandler(object sender, EventArgs e);
        #endregion

        #region events

        /// <summary>
        /// Raised only by OnCloseWindow. LoadView, LoadDockView, RegisterView and
        /// CreateViewFromAssembly each subscribe a handler that calls ShutDown on the IView they
        /// initialized, so raising this event shuts down every such view.
        /// </summary>
        public event RoutedEventHandler CloseWindow;
        /// <summary>
        /// Raised by LoadRibbon right after the ribbon XML is read, with the generator as sender.
        /// It fires only when the module has a non-empty ribbon definition.
        /// </summary>
        public event EventHandler<RibbonAfterLoadEventArgs> OnAfterRibbonLoad;
        #endregion

        #region private member(s)
        /// <summary>
        /// A fresh identifier is created for each window instance and exposed unchanged through ID.
        /// </summary>
        private Guid _windowId = Guid.NewGuid();
        /// <summary>
        /// Stays null until InitializeFrameContent runs, so Mediator and
        /// PublishDomainMediatorMessage depend on that call having happened first.
        /// </summary>
        private IMediator _mediator;
        /// <summary>
        /// Maps each placeholder name to the view name currently shown there. LoadView and
        /// LoadDockView check it to return early when the requested view already fills that
        /// placeholder.
        /// </summary>
        private readonly Dictionary<string, string> _views = new Dictionary<string, string>();
        /// <summary>
        /// Maps each view name to its created control. Entries are added with Dictionary.Add, which
        /// throws on a duplicate name; the reuse branches in LoadView and LoadDockView return
        /// before that Add for names already known. The values also feed the dock-window menu and
        /// the show/hide-all toggle.
        /// </summary>
        private readonly Dictionary<string, FrameworkElement> _viewControls = new Dictionary<string, FrameworkElement>();
        /// <summary>
        /// Captured once in the constructor and only when the running Application implements
        /// IApplication; otherwise it stays null.
        /// </summary>
        private IUpdateModuleItem _updateModuleItem;
        /// <summary>
        /// Tells LoadDockWindowsList whether the dock-window popup has already been built.
        /// RegisterView clears it so the list is rebuilt on the next popup open.
        /// </summary>
        private bool _dockWindowMenuItemsLoaded;

        // loader for ribbon elements
        private RibbonGenerator _ribbonLoader;

        #endregion


        /// <summary>
        /// Create instance of <see cref="RibbonFrameBase"/>.
        /// </summary>
        public RibbonFrameBase() : base()
        {
            // When the current Application does not implement IApplication, the cast yields null
            // and UpdateModuleItem stays null.
            var application = Application.Current as IApplication;
            if (application != null)
                _updateModuleItem = application.UpdateModuleItem;
        }

        /// <summary>
        /// Reads the window's native handle, which exists only after the HwndSource has been
        /// created, so this belongs in a SourceInitialized handler. It adds WindowProc to the
        /// window's message hooks.
        /// </summary>
        public void win_SourceInitialized(object sender, EventArgs e)
        {
            IntPtr windowHandle = (new WindowInteropHelper(this)).Handle;
            HwndSource src = HwndSource.FromHwnd(windowHandle);
            src.AddHook(new HwndSourceHook(WindowProc));
        }

        /// <summary>
        /// Handles only WM_GETMINMAXINFO: WindowHelper writes the min/max sizes into the structure
        /// at lParam, and handled is set so default processing is skipped. Every other message
        /// passes through with handled left false.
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

            // Returns zero for every message; WPF ignores the value for messages left unhandled.
            return (IntPtr)0;
        }


        /// <summary>
        /// The top inset uses the header height when one is set, otherwise the Aero border size.
        /// For example, with AeroBorderSize 8 and a zero header height the result is (8,8,8,8);
        /// with a header height of 30 it is (8,30,8,8).
        /// </summary>
        protected override Thickness GetAeroBorderThickness()
        {
            double headerHeight = 0;

            if (HeaderSize.Height == 0)
            {
                headerHeight = AeroBorderSize;
            }
            else
            {
                headerHeight = HeaderSize.Height;
            }
            return new Thickness(AeroBorderSize, headerHeight, AeroBorderSize, AeroBorderSize);
        }


        protected override void OnInitialized(EventArgs e)
        {
            base.OnInitialized(e);

            // Aero mode is on by default. Each of the two checks below can only turn it off, so
            // either switch set to true disables transparency and neither can turn it back on.
            this.IsAeroMode = true;

            if (Application.Current.Properties.Contains("DisableTransparency"))
            {
                // Boolean.Parse accepts only "True" or "False" (case-insensitive, surrounding
                // whitespace allowed), so any other stored value throws FormatException during
                // initialization.
                Boolean disableAeroMode = Boolean.Parse(Application.Current.Properties["DisableTransparency"].ToString());
                if (disableAeroMode) this.IsAeroMode = false;
            }

            // A missing app setting falls back to "False", so the parse never receives null.
            if (bool.Parse(ConfigurationManager.AppSettings["DisableTransparency"] ?? "False"))
            {
                this.IsAeroMode = false;
            }

            // The subscription is to a static event, which holds a reference to this window;
            // OnClosed removes it, so a closed window is neither kept alive nor restyled.
            ThemeHelper.ThemeChanged += OnThemeChanged;
        }

        protected override void OnClosed(EventArgs e)
        {
            // Undoes the subscription made in OnInitialized before the base close logic runs.
            ThemeHelper.ThemeChanged -= OnThemeChanged;
            base.OnClosed(e);
        }

        /// <summary>
        /// Property-change callback for RibbonManager: it adds the newly assigned BarManager to the
        /// window with AddChild. It acts only when the target is a RibbonFrameBase.
        /// </summary>
        private static void OnRibbonManagerChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {
            var manager = e.NewValue;

            var window = obj as RibbonFrameBase;
            if (window != null)
            {
                window.AddChild(manager);
            }
        }

        /// <summary>
        /// Registered as an attached property but also wrapped by the RibbonManager instance
        /// property below. The change callback is what puts the manager into the window.
        /// </summary>
        public static readonly DependencyProperty RibbonManagerProperty
            = DependencyProperty.RegisterAttached("RibbonManager", typeof(BarManager), typeof(RibbonFrameBase), new FrameworkPropertyMetadata(null, OnRibbonManagerChanged));

        public BarManager RibbonManager
        {
            get { return (BarManager)GetValue(RibbonManagerProperty); }
            set { SetValue(RibbonManagerProperty, value); }
        }

        /// <summary>
        /// AffectsRender makes a new ribbon value trigger a re-render. RibbonLoader and
        /// OnThemeChanged cast the value to the aliased platform RibbonControl, so any value
        /// assigned must be of that type.
        /// </summary>
        public static readonly DependencyProperty RibbonProperty
        = DependencyProperty.RegisterAttached("Ribbon", typeof(IRibbon), typeof(RibbonFrameBase), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.AffectsRender));

        public IRibbon Ribbon
        {
            get { return (IRibbon)GetValue(RibbonProperty); }
            set { SetValue(RibbonProperty, value); }
        }

        public Action<EventArgs> ShowHelpAction
        {
            get;
            set;
        }

        /// <summary>
        /// Reapplies the current theme to the ribbon when one is set, then always restyles the dock
        /// panes to match.
        /// </summary>
        protected void OnThemeChanged(ThemesChangedEventArgs e)
        {
            if (Ribbon != null)
                RibbonControl.SetTheme((RibbonControl)Ribbon);

            SetDockViewTheme();
        }

        /// <summary>
        /// Event call into the overridden method after RibbonLoader has processed the input XML
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected virtual void OnRibbonAfterRibbonLoad(object sender, RibbonAfterLoadEventArgs e)
        {
        }

        #region public properties

        /// <summary>
        /// Gets .NET client environment data
        /// </summary>
        public IClientEnvironment Environment { get; set; }

        /// <summary>
        /// Gets or sets <see cref="IModuleSpecification"/> of the frame's module
        /// </summary>
        public IModuleSpecification ModuleSpecification { get; set; }

        /// <summary>
        /// Gets or sets <see cref="IFrameSpecification"/> of the frame
        /// </summary>
        public IFrameSpecification FrameSpecification { get; set; }

        /// <summary>
        /// Gets or sets <see cref="IFrameContainer"/> of the frame 
        /// </summary>
        public IFrameContainer FrameContainer { get; set; }

        /// <summary>
        /// Gets or sets <see cref="IUndoCommandStack"/> 
        /// </summary>
        public IUndoCommandStack UndoCommandStack { get; set; }

        /// <summary>
        /// Gets or sets <see cref="INavigator"/> associated with the frame
        /// </summary>
        [Obsolete]
        public INavigator NavigatorControl { get; set; }

        /// <summary>
        /// Gets instance of <see cref="IMediator"/> that associates with frame
        /// </summary>
        public IMediator Mediator
        {
            // Null until InitializeFrameContent has run.
            get { return _mediator; }
        }

        /// <summary>
        /// Gets the frame's ID
        /// </summary>
        public Guid ID
        {
            get { return _windowId; }
        }

        /// <summary>
        /// Gets <see cref="RibbonLoader"/> RIBBON component loader for the frame
        /// </summary>
        public RibbonGenerator RibbonLoader
        {
            // The generator is built once, from whatever Ribbon and RibbonManager hold at first
            // access. Later changes to either property do not rebuild it.
            get
            {
                if (_ribbonLoader == null)
                {
                    _ribbonLoader = new RibbonGenerator((RibbonControl)Ribbon, RibbonManager);
                }
                return _ribbonLoader;
            }
        }

        /// <summary>
        /// Get <see cref="IRibbonCommand"/>
        /// </summary>
        /// <param name="ribbonID"></param>
        /// <returns></returns>
        public IRibbonCommand GetRibbonCommand(string ribbonID)
        {
            // Accessing RibbonLoader here creates the generator if it does not exist yet.
            return RibbonLoader.GetRibbonCommand(ribbonID);
        }

        /// <summary>
        /// Gets <see cref="IUpdateModuleItem"/> that is associated with the client module
        /// </summary>
        public IUpdateModuleItem UpdateModuleItem
        {
            get { return _updateModuleItem; }
        }

        /// <summary>
        /// Gets or sets the main frame of the application
        /// </summary>
        public IMainFrame MainFrame { get; set; }



        /// <summary>
        /// Gets a value represents whether the dockable view(s) are shown 
        /// </summary>
        /// 
        public bool AreDockableWindowsShown
        {
            // Defaults to true. A change runs OnAreDockableWindowsShownChanged, and
            // InitializeFrameRibbonComponents binds this property two-way to the ribbon's hide-all
            // toggle.
            get { return (bool)GetValue(AreDockableWindowsShownProperty); }
            set { SetValue(AreDockableWindowsShownProperty, value); }
        }
        public static readonly DependencyProperty AreDockableWindowsShownProperty =
            DependencyProperty.Register("AreDockableWindowsShown", typeof(bool), typeof(RibbonFrameBase),
                new UIPropertyMetadata(true, OnAreDockableWindowsShownChanged));
        /// <summary>
        /// Acts only when the container is a DockContainer. It passes every tracked view control,
        /// in the reverse of the dictionary's enumeration order, together with the new flag, so the
        /// container shows or hides them all at once.
        /// </summary>
        private static void OnAreDockableWindowsShownChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {
            RibbonFrameBase rcf = obj as RibbonFrameBase;
            DockContainer container = rcf.FrameContainer as DockContainer;
            if (container != null)
                container.SetDockableWindowDisplay(rcf.AreDockableWindowsShown, rcf._viewControls.Values.Reverse());
        }

        /// <summary>
        /// Gets a value representing whether dockable view(s) are in fix mode
        /// </summary>
        public bool IsFixed
        {
            // Defaults to true. A change forwards the new value to the DockContainer, and the
            // ribbon's fix-dockbars item is bound two-way to this property.
            get { return (bool)GetValue(IsFixedProperty); }
            set { SetValue(IsFixedProperty, value); }
        }
        public static readonly DependencyProperty IsFixedProperty =
            DependencyProperty.Register("IsFixed", typeof(bool), typeof(RibbonFrameBase),
                new UIPropertyMetadata(true, OnIsFixedChanged));
        /// <summary>
        /// Ignored for layouts other than DockContainer, because the cast then yields null.
        /// </summary>
        private static void OnIsFixedChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {
            RibbonFrameBase rcf = obj as RibbonFrameBase;
            DockContainer container = rcf.FrameContainer as DockContainer;

            if (container != null)
                container.SetDockableWindowFixable(rcf.IsFixed);
        }

        /// <summary>
        /// Gets a value representing whether the status bar is shown 
        /// </summary>
        public bool IsStatusBarShown
        {
            // Defaults to true. A change toggles the named status bar border, and the ribbon's
            // status-bar item is bound two-way to this property.
            get { return (bool)GetValue(IsStatusBarShownProperty); }
            set { SetValue(IsStatusBarShownProperty, value); }
        }
        public static readonly DependencyProperty IsStatusBarShownProperty =
            DependencyProperty.Register("IsStatusBarShown", typeof(bool), typeof(RibbonFrameBase),
                new UIPropertyMetadata(true, OnIsStatusBarShownChanged));
        private static void OnIsStatusBarShownChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {
            RibbonFrameBase rcf = obj as RibbonFrameBase;
            // Looks the border up by name in the window's namescope. If the window defines no
            // "borStatusBar", nothing changes.
            Border cmdbar = rcf.FindName("borStatusBar") as Border;

            if (cmdbar != null)
            {
                // Collapsed is used rather than Hidden, so a hidden status bar gives its layout
                // space back to the window.
                if (rcf.IsStatusBarShown)
                    cmdbar.Visibility = System.Windows.Visibility.Visible;
                else
                    cmdbar.Visibility = System.Windows.Visibility.Collapsed;
            }

        }
        #endregion

        #region public method
        /// <summary>
        /// Initialize frame content
        /// </summary>
        /// <param name="frame"></param>
        public void InitializeFrameContent(string frame)
        {
            // Every failure in the steps below, including an unknown module, frame, container,
            // view or placeholder, is rethrown as a PresentationLayerException whose message is
            // the localized prefix followed by the inner message.
            try
            {
                // A new mediator is created on each call and replaces any earlier one.
                _mediator = new Mediator();

                // parse the startup frame information
                var frameInfo = frame.Split('/');
                // Only a path with exactly three '/'-separated parts is processed, and the first
                // part is ignored. For example, "/Sales/Orders" splits into "", "Sales", "Orders",
                // giving module Sales and frame Orders. Any other part count leaves the frame
                // empty without an error.
                if (frameInfo.Length == 3)
                {
                    var moduleName = frameInfo[1];
                    var frameName = frameInfo[2];

                    // The specifications come from the global ClientEnvironment instance, not from
                    // the Environment property.
                    ModuleSpecification = ClientEnvironment.Instance.ProductSpecification.GetModuleSpecification(moduleName);
                    if (ModuleSpecification == null)
                        throw new Exception(string.Format(LocalizationResources.Client_EXP_ModuleNotFound, moduleName));
                    FrameSpecification = ModuleSpecification.GetFrameSpecification(frameName);
                    if (FrameSpecification == null)
                        throw new Exception(string.Format(LocalizationResources.Client_EXP_ContainerNotFound, frameName));
                    // The container must exist before the loop, because LoadView and LoadDockView
                    // find their placeholders by name inside it.
                    LoadFrameContainer(FrameSpecification.Layout);

                    // iterate through frame controls
                    foreach (IFrameControlReferences frameControlReference in FrameSpecification.FrameControlReferences)
                    {
                        // create a basic view instance if there is no any frame control reference
                        if (string.IsNullOrEmpty(frameControlReference.Placeholder))
                        {
                            // A reference without a placeholder gets a view that is created and
                            // initialized but attached to no element. The returned instance is
                            // discarded, and a missing view specification is skipped silently.
                            var viewSpecification = ModuleSpecification.GetViewSpecification(frameControlReference.ViewName);
                            if (viewSpecification != null)
                                CreateViewFromAssembly(frameControlReference.ViewName, viewSpecification);
                        }
                        else
                        {
                            // Placeholder references that are not marked visible are skipped
                            // entirely, so no control is created for them.
                            if(frameControlReference.Visible == true)
                            {
                                // handle dockable contents
                                if (frameControlReference.Placeholder.StartsWith("dock"))
                                {
                                    // The prefix test is case-sensitive: only placeholder names
                                    // starting with lowercase "dock" are treated as dock Panes,
                                    // and all others are looked up as Borders.
                                    LoadDockView(frameControlReference.ViewName, frameControlReference.Placeholder, frameControlReference.ShowHeader);
                                }
                                else // handle other usual contents
                                {
                                    LoadView(frameControlReference.ViewName, frameControlReference.Placeholder);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // The original exception is kept as the inner exception, so its stack trace is
                // preserved there.
                throw new PresentationLayerException(LocalizationResources.ClientWpf_EXP_ErrorFrameBase + ex.Message, ex);
            }
        }

        /// <summary>
        /// Load RIBBON from associated module
        /// </summary>
        /// <returns>False if there is no Ribbon implemented for the module.</returns>
        public bool LoadRibbon()
        {
            // Returns true only when the module supplies a non-empty ribbon XML definition. The
            // ribbon bindings below are attempted either way.
            bool ribbonLoaded = false;
            // If ribbon is not null, we load it from XML.
            if (ModuleSpecification != null && !String.IsNullOrEmpty(ModuleSpecification.RibbonXmlDefinition))
            {
                RibbonLoader.ReadRibbonFromXML(ModuleSpecification.RibbonXmlDefinition);
                if (OnAfterRibbonLoad != null)
                    OnAfterRibbonLoad(RibbonLoader, new RibbonAfterLoadEventArgs(Ribbon as RibbonControl, RibbonLoader.XMLFile));

                // Each call adds another subscription, so calling LoadRibbon again makes the popup
                // handler run more than once per popup.
                RibbonLoader.OnBeforPopupOpen += RibbonLoader_OnBeforPopupOpen;
                ribbonLoaded = true;
            }

            // Runs even without ribbon XML. Keys that are not found return null and are skipped,
            // so this step cannot fail because of missing ribbon items.
            InitializeFrameRibbonComponents();

            return ribbonLoaded;
            
        }

        public bool IsDockWindowMenuItemsLoaded
        {
            get { return _dockWindowMenuItemsLoaded; }
            set { _dockWindowMenuItemsLoaded = value; }
        }
        private void RibbonLoader_OnBeforPopupOpen(object sender, RibbonBeforePopupOpenEventArgs e)
        {
            // Only the popup whose command ID is "FIX_DOCKWINDOW" is filled, using every view
            // control currently tracked by name.
            if (e.CommandID == "FIX_DOCKWINDOW")
            {
                LoadDockWindowsList(_viewControls.Values, e);
            }
        }


        /// <summary>
        /// Works in two modes. The first time, or after RegisterView clears the flag, it empties
        /// the popup and adds one check item for each DockableContent that is not Hidden. Later
        /// calls only refresh the check marks of the items already present, so views added in
        /// between are not listed until the flag is cleared. Arguments of any other event type are
        /// ignored.
        /// </summary>
        public void LoadDockWindowsList(IEnumerable<FrameworkElement> elements, EventArgs e)
        {
            var branchEvent = e as RibbonBeforePopupOpenEventArgs;
            if (branchEvent != null)
            {
                if (!this.IsDockWindowMenuItemsLoaded)
                {
                    // Both the item links and the check-item collection are cleared so that a
                    // rebuild does not duplicate entries.
                    branchEvent.Popup.ItemLinks.Clear();
                    branchEvent.Popup.CheckItemCollection.Clear();
                    foreach (FrameworkElement elm in elements)
                    {
                        var content = elm as DockableContent;
                        if ((content != null) && (content.State != DockableContentState.Hidden))
                        {
                            RibbonCheckMenuItem mi = new RibbonCheckMenuItem();
                            mi.Name = content.Name;
                            mi.Content = content.Title;
                            // An item is checked when its pane is in any state other than
                            // Document. For example, a pane in Docked state shows checked, and one
                            // shown as a document shows unchecked.
                            mi.IsChecked = (content.State != DockableContentState.Document);
                            // The item carries its content in DataContext, which lets the click
                            // handler and the refresh branch find the pane again.
                            mi.DataContext = content;
                            mi.ItemClick += new ItemClickEventHandler(DockWinMenuItem_Activate);
                            branchEvent.Popup.AddPopupItem(mi);
                        }
                    }
                    this.IsDockWindowMenuItemsLoaded = true;
                }
                else
                {
                    foreach (RibbonCheckMenuItem mi in branchEvent.Popup.CheckItemCollection)
                    {
                        if (mi != null)
                        {
                            var content = mi.DataContext as DockableContent;
                            // Only the check state is refreshed; titles and membership stay as
                            // they were when the list was built.
                            if (content != null) mi.IsChecked = (content.State != DockableContentState.Document);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Toggles a dock pane from its menu item: the check becomes the inverse of the content's
        /// current visibility, and the content is then shown or hidden to match. For example,
        /// visible content sets the item unchecked and calls Hide.
        /// </summary>
        private void DockWinMenuItem_Activate(object sender, ItemClickEventArgs e)
        {
            var mi = sender as RibbonCheckMenuItem;
            if (mi != null)
            {
                var content = mi.DataContext as DockableContent;
                if (content != null)
                {
                    mi.IsChecked = !content.IsVisible;
                    // IsChecked has just been set to a non-null value, so reading .Value here
                    // cannot fail.
                    if (mi.IsChecked.Value)
                        ((ManagedContent)content).Show();
                    else
                        ((ManagedContent)content).Hide();
                }
            }
        }

        /// <summary>
        /// Binds three ribbon items' EditValue two-way to frame properties. Toggling an item in the
        /// ribbon sets the property and runs its change callback, and setting the property in code
        /// updates the ribbon item. Items that are not found are skipped.
        /// </summary>
        private void InitializeFrameRibbonComponents()
        {
            // This binds a frame option to the ribbon element flag so that 
            // the ribbon displays the current setting 
            FrameworkContentElement bbFixDockbars = RibbonHelper.GetRibbonElementByKey(this, "ID_FIX_DOCKBARS");
            if (bbFixDockbars != null)
                BindingHelper.SetBinding(bbFixDockbars, BarEditItem.EditValueProperty, this, "IsFixed", BindingMode.TwoWay);

            // status bar
            FrameworkContentElement bbStatusBar = RibbonHelper.GetRibbonElementByKey(this, "ID_VIEW_STATUS_BAR");
            if (bbStatusBar != null)
                BindingHelper.SetBinding(bbStatusBar, BarEditItem.EditValueProperty, this, "IsStatusBarShown", BindingMode.TwoWay);

            FrameworkContentElement bbHideAllDockables = RibbonHelper.GetRibbonElementByKey(this, "ID_HIDE_ALL_DOCKBARS");
            if (bbHideAllDockables != null)
                BindingHelper.SetBinding(bbHideAllDockables, BarEditItem.EditValueProperty, this, "AreDockableWindowsShown", BindingMode.TwoWay);

        }

        /// <summary>
        /// Load a FrameContainer into the frame
        /// </summary>
        /// <param name="containerName"></param>
        public void LoadFrameContainer(string containerName)
        {
            // The layout name must match one of the seven cases exactly, including letter case;
            // any other name throws with the localized container-not-found message. Each call
            // replaces the current FrameContainer with a new instance.
            switch (containerName)
            {
                case "DesktopDefaultContainer":
                    FrameContainer = new DesktopDefaultContainer(); // desktop default
                    break;

                case "TripleSplitterContainer":
                    FrameContainer = new TripleSplitterContainer();
                    break;

                case "TabContainer":
                    FrameContainer = new TabContainer();
                    break;

                case "DialogContainer":
                    FrameContainer = new DialogContainer();
                    break;

                case "TaskGridDetailContainer":
                    FrameContainer = new TaskGridDetailContainer();
                    break;

                case "BasicContainer":
                    FrameContainer = new BasicContainer();
                    break;

                case "DockContainer":
                    FrameContainer = new DockContainer();
                    break;

                default:
                    throw new Exception(string.Format( LocalizationResources.Client_EXP_ContainerNotFound, containerName));
            }

            // The window must define a Border named "layoutPlaceholder"; its child is replaced by
            // the new container.
            Border layoutControl = FindName("layoutPlaceholder") as Border;
            // Frame is assigned before OnInit, so the container can already reach this window
            // during its own initialization.
            FrameContainer.Frame = this;

            FrameContainer.OnInit();
            var frameContainer = FrameContainer as UserControl;

            // LoadView and LoadDockView later search this hosted control with FindName to find
            // their placeholders.
            layoutControl.Child = frameContainer;
        }

        /// <summary>
        /// Uses reflection to find the static property on RibbonSkinResources whose name equals
        /// key, reads its value as a ResourceKey, and resolves that key against the given theme. To
        /// make FindResource see the theme, it first clears the window's merged dictionaries and
        /// adds the theme, which leaves that theme as the window's only merged dictionary
        /// afterwards.
        /// </summary>
        private Brush GetColorByThemeResourceKey(string key, ResourceDictionary Theme)
        {
            List<PropertyInfo> propertyInfos = new List<PropertyInfo>(typeof(RibbonSkinResources).GetProperties());

            this.Resources.MergedDictionaries.Clear();
            this.Resources.MergedDictionaries.Add(Theme);

            return this.FindResource((propertyInfos.FirstOrDefault(temp => temp.Name == key).GetValue(typeof(RibbonSkinResources), null)) as ResourceKey) as Brush;
        }

        /// <summary>
        /// Takes the theme's ribbon background and group-label font brushes and applies them to the
        /// dock panes. The background color is recovered by parsing the brush's string form, which
        /// works when that string is a color such as a SolidColorBrush's "#AARRGGBB".
        /// </summary>
        private void ChangeAvalonDockTheme(ResourceDictionary theme)
        {
            Brush baseColor = GetColorByThemeResourceKey("RibbonBackgroundBrushKey", theme);
            Brush baseFontGroupColor = GetColorByThemeResourceKey("RibbonGroupLabelFontColorBrushKey", theme);

            ThemeFactory.ChangeColors((Color)ColorConverter.ConvertFromString(baseColor.ToString()));
            ThemeFactory.ChangeBrush(AvalonDockBrushes.DockablePaneTitleForeground, baseFontGroupColor);
        }

        /// <summary>
        /// Maps the current theme to a skin: SteelBlue uses the blue skin, Metallic uses the black
        /// skin, and every other value falls back to silver.
        /// </summary>
        protected void SetDockViewTheme()
        {
            switch (ThemeHelper.CurrentTheme)
            {
                case EnumThemes.SteelBlue:
                    ChangeAvalonDockTheme(PopularApplicationSkins.Office2007Blue);
                    break;
                case EnumThemes.Metallic:
                    ChangeAvalonDockTheme(PopularApplicationSkins.Office2007Black);
                    break;
                default:
                    ChangeAvalonDockTheme(PopularApplicationSkins.Office2007Silver);
                    break;
            }            
        }

        /// <summary>
        /// Has three outcomes. If the placeholder already shows this view, it returns true at once.
        /// If the view control already exists, the control is moved into the named Pane. Otherwise
        /// the control is created from its specification by reflection, added to the pane, and
        /// tracked. A missing view specification or pane throws a localized exception.
        /// </summary>
        public bool LoadDockView(string viewName, string placeholder, bool showHeader = true)
        {
            try
            {
                // The dock theme is reapplied on every load, so dock colors match the current
                // theme even before any theme-change event has fired.
                SetDockViewTheme();

                var currentView = string.Empty;
                // TryGetValue overwrites currentView, so the empty initial value never takes part
                // in the comparison.
                if (_views.TryGetValue(placeholder, out currentView) && currentView == viewName)
                    return true;

                FrameworkElement viewControl;
                // If the view exists but the placeholder is not a Pane, control falls through to
                // the creation path, whose identical pane lookup fails and throws the
                // placeholder-not-found exception.
                if (_viewControls.TryGetValue(viewName, out viewControl))
                {
                    var layout = FrameContainer as UserControl;
                    var pane = layout.FindName(placeholder) as Pane;
                    if (pane != null)
                    {
                        // A WPF element can have only one logical parent, so it is detached from
                        // its old parent before being added to the new pane; adding it while still
                        // attached would throw.
                        if (viewControl.Parent != null)
                        {
                            FrameBase.RemoveChildFromParent(viewControl.Parent as FrameworkElement, viewControl);
                        }

                        pane.Items.Add(viewControl);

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

                var viewSpecification = ModuleSpecification.GetViewSpecification(viewName);
                if (viewSpecification != null)
                {
                    var layout = FrameContainer as UserControl;
                    var pane = layout.FindName(placeholder) as Pane;
                    if (pane != null)
                    {
                        {
                            // Load assembly from currently directory
                            var sAssembly = viewSpecification.Assembly;
                            Assembly objAssembly = null;
                            try
                            {
                                // The assembly path is resolved against the application's base
                                // directory rather than the process's working directory.
                                objAssembly = Assembly.LoadFrom(
                                    Path.Combine(AppDomain.CurrentDomain.BaseDirectory, sAssembly));
                            }
                            catch (Exception ex)
                            {
                                throw ex;
                            }
                            // Create an object of the class
                            var objType = objAssembly.GetType(viewSpecification.ClassName);
                            // The class is instantiated through its public parameterless
                            // constructor, which it must have.
                            var view = Activator.CreateInstance(objType) as FrameworkElement;

                            // The header setting is applied to the pane, not the view, so it
                            // affects every item in that pane.
                            pane.ShowHeader = showHeader;
                            // Dockable content placed in a document pane is made non-closeable.
                            if (view is DockableContent && pane as DocumentPane != null)
                            {
                                ((view as DockableContent) as ManagedContent).IsCloseable = false;
                            }

                            pane.Items.Add(view);

                            // A width of zero keeps the pane's default size; otherwise it becomes
                            // a star width. For example, Width 2 gives "2*" relative to its
                            // sibling panes.
                            if (viewSpecification.Width != 0)
                                ResizingPanel.SetResizeWidth(pane, new GridLength(viewSpecification.Width, GridUnitType.Star));

                            // set title of view
                            var dockableView = view as DockableViewBase;
                            if (dockableView != null)
                                dockableView.Title = viewSpecification.Title;

                            // IView
                            var viewInstance = view as IView;
                            if (viewInstance != null)
                            {
                                // The view is initialized with this frame before it is tracked.
                                // The CloseWindow handler captures the view, so it stays
                                // referenced until the window is released.
                                viewInstance.Initialize(this);
                                CloseWindow += (e, o) =>
                                {
                                    viewInstance.ShutDown();
                                };
                            }

                            // Names reach this Add only when no reusable control was found,
                            // because the reuse branch above returns first for tracked names whose
                            // pane exists.
                            _viewControls.Add(viewName, view);
                        }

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
                        throw new Exception(string.Format(LocalizationResources.ClientWpf_EXP_PlaceholderNotFound, placeholder,
                            FrameSpecification.Name));
                }
                else
                    throw new Exception(string.Format(LocalizationResources.ClientWpf_EXP_ViewNotFound, viewName, FrameSpecification.Name));

                return true;
            }
            catch (Exception ex)
            {
                // Rethrows so callers see the specific localized message; InitializeFrameContent
                // wraps it further.
                throw ex; //We can use PresentationLayerException
            }
        }

        /// <summary>
        /// Load a view into a frame's placeholder
        /// </summary>
        /// <param name="viewName"></param>
        /// <param name="placeholder"></param>
        /// <returns></returns>
        public bool LoadView(string viewName, string placeholder)
        {
            // Mirrors LoadDockView but targets a Border placeholder, whose single Child is
            // replaced. Views whose specification is marked as a widget are neither created nor
            // recorded, yet the method still returns true.
            try
            {
                var currentView = string.Empty;
                if (_views.TryGetValue(placeholder, out currentView) && currentView == viewName)
                    return true;

                FrameworkElement viewControl;
                if (_viewControls.TryGetValue(viewName, out viewControl))
                {
                    var layout = FrameContainer as UserControl;
                    var border = layout.FindName(placeholder) as Border;
                    if (border != null)
                    {
                        if (viewControl.Parent != null)
                        {
                            FrameBase.RemoveChildFromParent(viewControl.Parent as FrameworkElement, viewControl);
                        }

                        // Setting Child removes whatever view the border showed before; that view
                        // stays in _viewControls and can be loaded again later without being
                        // recreated.
                        border.Child = viewControl;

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

                var viewSpecification = ModuleSpecification.GetViewSpecification(viewName);
                if (viewSpecification != null)
                {
                        // Widget specifications skip the whole creation block, so neither
                        // dictionary changes for them.
                        if (!viewSpecification.IsWidget)
                        {
                            var layout = FrameContainer as UserControl;
                            var border = layout.FindName(placeholder) as Border;
                            if (border != null)
                            {
                                // Load assembly from currently directory
                                var sAssembly = viewSpecification.Assembly;
                                Assembly objAssembly = null;
                                try
                                {
                                    objAssembly = Assembly.LoadFrom(
                                        Path.Combine(AppDomain.CurrentDomain.BaseDirectory, sAssembly));
                                }
                                catch (Exception ex)
                                {
                                    throw ex;
                                }
                                // Create an object of the class
                                var objType = objAssembly.GetType(viewSpecification.ClassName);
                                var view = Activator.CreateInstance(objType) as FrameworkElement;

                                border.Child = view;

                                var viewElement = view as UserControl;
                                // Only UserControl views get their view name as Name, and WPF's
                                // Name setter rejects values that are not valid identifiers.
                                if (viewElement != null)
                                    viewElement.Name = viewName;

                                var viewInstance = view as IView;
                                if (viewInstance != null)
                                {
                                    viewInstance.Initialize(this);
                                    CloseWindow += (e, o) =>
                                    {
                                        viewInstance.ShutDown();
                                    };
                                }

                                // Because the reuse branch returned earlier for known names, a
                                // view reaches this Add only on its first load.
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
                                throw new Exception(string.Format(LocalizationResources.ClientWpf_EXP_PlaceholderNotFound, placeholder,
                                    FrameSpecification.Name));
                        }
                }
                else
                    throw new Exception(string.Format(LocalizationResources.ClientWpf_EXP_ViewNotFound, viewName, FrameSpecification.Name));

                return true;
            }
            catch (Exception ex)
            {
                throw ex; //We can use PresentationLayerException
            }
        }

        /// <summary>
        /// Register an existing <see cref="IView"/>
        /// </summary>
        /// <param name="viewName"></param>
        /// <param name="view"></param>
        public bool RegisterView(string viewName, IView view, string placeholder = null)
        {
            // Accepts only views that are DockableContent and returns false otherwise, including
            // for null. The view is initialized, tracked, titled with its name, and placed by
            // placeholder: "bottom", "left", "right" and "fill" go to the DockContainer's matching
            // region, while null or any other value creates a new floating pane. FrameContainer
            // must be a DockContainer, because it is cast directly.
            try
            {
                if ((view != null) && (view is DockableContent))
                {
                    // Initialization and the CloseWindow subscription happen before tracking and
                    // placement.
                    view.Initialize(this);
                    CloseWindow += (e, o) =>
                    {
                        view.ShutDown();
                    };
                    // A name that is already tracked makes this Add throw ArgumentException.
                    _viewControls.Add(viewName, view as FrameworkElement);

                    (view as DockableContent).Title = viewName;
                    (view as DockableContent).Visibility = Visibility.Visible;

                    // add views to respective area

                    var layout = (((DockContainer)FrameContainer).Content as DockingManager);

                    switch (placeholder)
                    {
                        case "bottom":
                            (FrameContainer as DockContainer).dockBottom.Items.Add(view);
                            break;
                        case "left":
                            ((FrameContainer as DockContainer).dockLeft).Items.Add(view);
                            break;
                        case "right":
                            ((FrameContainer as DockContainer).dockRight).Items.Add(view);
                            break;
                        case "fill":
                            ((FrameContainer as DockContainer).dockFill).Items.Add(view);
                            break;
                        default:
                            {
                                // For an unmatched placeholder, a new DockablePane is added to the
                                // docking manager's root ResizingPanel and then shown as a
                                // floating window.
                                var pane = new DockablePane();
                                pane.Items.Add(view);
                                ((layout.Content as ResizingPanel) as Panel).Children.Add(pane);
                                (view as DockableContent).ShowAsFloatingWindow(true);
                            }
                            break;
                    }

                    // Clearing the flag makes the next FIX_DOCKWINDOW popup rebuild its list so
                    // that it includes this view.
                    IsDockWindowMenuItemsLoaded = false;
                    return true;
                }
                return false;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Unregister an existing <see cref="IView"/>
        /// </summary>
        /// <param name="viewName"></param>
        /// <param name="view"></param>
        public bool UnregisterView(string viewName, IView view)
        {
            // Stops tracking the name, then removes the view from its container pane. If the pane
            // has other items, only this view is removed. If it is the last item of a floating
            // pane, the pane is docked and the method runs again on the view's new container. If
            // it is the last item of a docked pane, the pane is cleared and closed. Returns false
            // for null or non-dockable views, and true when the view has no pane.
            try
            {
                if ((view != null) && (view is DockableContent))
                {
                    bool retVal = true;
                    var pane = (view as DockableContent).ContainerPane as DockablePane;

                    // Removing a name that is not present is harmless, so the recursive call below
                    // can repeat this step.
                    _viewControls.Remove(viewName);

                    if (pane != null)
                    {
                        if (pane.Items.Count > 1)
                            pane.Items.Remove(view);
                        else
                        {
                            if (pane is FloatingDockablePane)
                            {
                                pane.Dock();
                                // The recursive call re-reads ContainerPane after docking, and its
                                // result is combined into retVal with &=, so any false result
                                // makes the overall result false.
                                retVal &= UnregisterView(viewName, view);
                            }
                            else
                            {
                                pane.Items.Clear();
                                // The result of closing the emptied pane becomes the return value.
                                retVal &= pane.Close();
                            }
                        }
                    }
                    return retVal;
                }
                else
                    return false;
            }
            catch(Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Create view from assembly 
        /// </summary>
        /// <param name="viewName"></param>
        /// <param name="viewSpecification"></param>
        /// <returns></returns>
        private IView CreateViewFromAssembly(string viewName, IViewSpecification viewSpecification)
        {
            // Load assembly from currently directory
            var sAssembly = viewSpecification.Assembly;
            // Creates a view without placing it anywhere. It loads the assembly from the base
            // directory, instantiates the class, names it when it is a UserControl, and
            // initializes it and subscribes it for shutdown when it is an IView. The result is the
            // IView, or null when the created object does not implement it.
            Assembly objAssembly = null;
            try
            {
                objAssembly = Assembly.LoadFrom(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, sAssembly));
            }
            catch (Exception ex)
            {
                throw ex;
            }

            // Create an object of the class
            var objType = objAssembly.GetType(viewSpecification.ClassName);
            // An unknown class name throws an explicit message. For class "X" it reads "\nError:
            // CreateViewFromAssembly: dynamic class loading failed for class \n'X'".
            if (objType == null)
            {
                var sMessage = string.Format("\nError: {1}: dynamic class loading failed for class \n'{0}'", viewSpecification.ClassName, "CreateViewFromAssembly");
                throw new Exception(sMessage);
            }

            var view = Activator.CreateInstance(objType) as FrameworkElement;

            var viewElement = view as UserControl;
            if (viewElement != null)
                viewElement.Name = viewName;

            var viewInstance = view as IView;
            if (viewInstance != null)
            {
                viewInstance.Initialize(this);
                CloseWindow += (e, o) =>
                {
                    viewInstance.ShutDown();
                };
            }
            return viewInstance;
        }

        public bool AddStatusBarItem(FrameworkElement viewStatusBar)
        {
            // Replaces any previous content of the status bar border. Returns false for a null
            // element or when the window has no "borStatusBar".
            if (viewStatusBar == null) return false;

            Border statusbar = this.FindName("borStatusBar") as Border;
            if (statusbar == null) return false;

            statusbar.Child = viewStatusBar;
            return true;
        }

        public void SetWindowTitle(string title)
        {
            Title = title;
        }

        public bool AddWindowIcon(System.Drawing.Bitmap icon)
        {
            try
            {
                // Converts the GDI+ bitmap into a WPF image by encoding it as PNG into memory. Any
                // failure along the way makes the method return false instead of throwing.
                System.IO.MemoryStream ms = new System.IO.MemoryStream();
                icon.Save(ms, System.Drawing.Imaging.ImageFormat.Png);
                // Save leaves the stream positioned at its end, and the decoder reads from the
                // current position, so the stream is rewound first.
                ms.Seek(0, System.IO.SeekOrigin.Begin);

                BitmapFrame bmpFrame = BitmapFrame.Create(ms);

                Icon = bmpFrame;
                return true;
            }
            catch (Exception)
            { 
                return false;
            }
        }

        /// <summary>
        /// Save MSG
        /// </summary>
        /// <param name="saveMsg"></param>
        /// <param name="msgItemEnum"></param>
        /// <param name="mediatorObject"></param>
        public void PublishDomainMediatorMessage(string saveMsg, Enum msgItemEnum, object mediatorObject)
        {
            // Wraps a single object in a message container under the given enum key and publishes
            // it under the message name. Mediator is null until InitializeFrameContent has run.
            IMessageContainer container = new MessageContainer();
            container[msgItemEnum] = mediatorObject;
            Mediator.Publish(saveMsg, container);
        }

        #endregion
        
        #region events
        public event RoutedPropertyChangedEventHandler<bool> OnNavigatorStarted;
        public void RaiseNavigatorEvent(RoutedPropertyChangedEventArgs<bool> e)
        {
            // Raised with this window as sender. Nothing happens when there are no subscribers.
            if (OnNavigatorStarted != null)
                OnNavigatorStarted(this, e);

        }

        public void OnCloseWindow()
        {
            // Runs every view's ShutDown handler. Handlers are never removed, so a second call
            // shuts the views down again.
            if (CloseWindow != null)
                CloseWindow(this, new RoutedEventArgs());
        }
        #endregion

        
        #region IFrame Members

        /// <summary>
        /// Creates a image from file
        /// </summary>
        /// <param name="image"></param>
        /// <returns></returns>
        public static BitmapImage GetImageForRibbon(string image)
        {
            // Loads an image from a file path or URI. An invalid URI returns null, a missing file
            // returns the embedded default image, and any other exception is swallowed and also
            // yields null.
            try
            {
                var bitmapImage = new BitmapImage();
                bitmapImage.BeginInit();
                bitmapImage.UriSource = new Uri(image, UriKind.RelativeOrAbsolute);
                // OnLoad decodes the whole image during EndInit, so the file is not kept open and
                // load errors surface inside this try block.
                bitmapImage.CacheOption = BitmapCacheOption.OnLoad;
                bitmapImage.EndInit();
                return bitmapImage;
            }
            catch (Exception ex)
            {
                // A malformed path is reported by returning null, not the default image.
                if (ex is UriFormatException)
                    return null;
                if (ex is FileNotFoundException)
                {
                    var defaultImage = new BitmapImage();
                    defaultImage.BeginInit();
                    defaultImage.UriSource =
                        new Uri(
                            "pack://application:,,,/QuariNex.Platform.Client.Wpf;Component/Resources/default_32.png",
                            UriKind.Absolute);
                    defaultImage.CacheOption = BitmapCacheOption.OnLoad;
                    defaultImage.EndInit();
                    return defaultImage;
                }
            }
            // Reached only when an exception other than the two handled types occurred.
            return null;
        }

        /// <summary>
        /// Set window placement status
        /// </summary>
        /// <param name="windowPlacement"></param>
        public void SetWindowPlacement(string windowPlacement)
        {
            // Restores the window's size and position from a serialized WINDOWPLACEMENT string. If
            // deserialization yields null, the window is simply maximized. The window must already
            // have an HwndSource.
            object settingObject = Helper.DeserializeObject(windowPlacement, typeof(WindowHelper.WINDOWPLACEMENT));
            if (settingObject != null)
            {
                var settings = (WindowHelper.WINDOWPLACEMENT)settingObject;
                // Win32 SetWindowPlacement requires length to equal the structure's size, so it is
                // reset here rather than trusted from the stored string.
                settings.length = Marshal.SizeOf(typeof(WindowHelper.WINDOWPLACEMENT));
                settings.flags = 0;
                // A placement saved while the window was minimized is restored as a normal window,
                // so the frame never reopens minimized.
                settings.showCmd = (settings.showCmd == WindowHelper.SW_SHOWMINIMIZED ? WindowHelper.SW_SHOWNORMAL : settings.showCmd);

                // PresentationSource.FromVisual returns null until the window has been shown, so
                // this must run after that point.
                var hwnd = PresentationSource.FromVisual(this) as HwndSource;
                WindowHelper.SetWindowPlacement(hwnd.Handle, ref settings);
            }
            else
            {
                this.WindowState = WindowState.Maximized;
            }
        }

        /// <summary>
        /// Get window placement status
        /// </summary>
        /// <returns></returns>
        public string GetWindowPlacement()
        {
            // Reads the current placement and serializes it into the string format that
            // SetWindowPlacement reads back.
            var wp = new WindowHelper.WINDOWPLACEMENT();
            var hwnd = PresentationSource.FromVisual(this) as HwndSource;
            WindowHelper.GetWindowPlacement(hwnd.Handle, out wp);
            return Helper.SerializeObject(wp);
        }

        /// <summary>
        /// Add a new tab into the first RIBBON group
        /// </summary>
        /// <param name="xml"></param>
        public void AddRibbonTab(string xml)
        {
            // Goes through RibbonLoader, so the generator is created here if no ribbon has been
            // loaded yet.
            RibbonLoader.ReadRibbonTabFromXML(xml);
        }
        #endregion
    }
}
