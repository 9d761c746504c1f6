/*
 * Hosts a module's screen, built from five control-template parts: a ribbon read from an XML file,
 * an optional docking area of layout panels, a process bar, a bar manager and a plain content
 * presenter. When a messenger is assigned, the frame registers handlers for close, dialog, docking
 * and panel create/remove messages. Ribbon command events go back out through the same messenger
 * as CanExecute, Execute and BeforePopupOpen messages with upper-cased command IDs. Docking events
 * are passed down a fixed chain: a LayoutPanel's DataContext is a DockPanelViewModel, whose
 * Content is a ContainerViewBase, whose DataContext is a ContainerViewModelBase. One
 * ViewInitializedMessage goes out at the first moment the frame has both loaded and received a
 * messenger. Dispose unregisters the messages and disposes the created containers and the data
 * context.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using DevExpress.Xpf.Bars;
using DevExpress.Xpf.Docking;
using DevExpress.Xpf.Docking.Base;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Ribbon;
using QuariNex.Controls;
using QuariNex.Platform.Client.ViewModels;
using QuariNex.Platform.Client.Controls;
using QuariNex.Platform.Localization.Properties;
using QuariNex.Platform.Client.Core;
using QuariNex.Platform.Client.Common;
using DockLayoutManager = QuariNex.Platform.Client.Controls.DockLayoutManager;
using RibbonControl = QuariNex.Platform.Client.Controls.RibbonControl;
using BarCheckItem = QuariNex.Controls.BarCheckItem;
using ProcessBar = QuariNex.Platform.Client.Controls.ProcessBar;
using BarManager = QuariNex.Controls.BarManager;

namespace QuariNex.Platform.Client.Views
{
    /// <summary>
    /// Stellt die verschiedenen Elemente der Menüstruktur eines Moduls dar.
    /// Stellt die Ansichtsfrens für den Datapanel und die verschiedenen Anzeigeelmente beriet.
    /// Gestaltet die Sicht der Arbeitsflächen.
    /// </summary>
    [TemplatePart(Name = "PART_Ribbon", Type = typeof(RibbonControl))]
    [TemplatePart(Name = "PART_DockContainer", Type = typeof(DockLayoutManager))]
    [TemplatePart(Name = "PART_ProcessBar", Type = typeof(ProcessBar))]
    [TemplatePart(Name = "PART_Content", Type = typeof(ContentPresenter))]
    [TemplatePart(Name = "PART_BarManager", Type = typeof(BarManager))]
    public class ModuleFrameBase : ContentControl, IDisposable, IModuleFrame
    {

        /// <summary>
        /// Set once ViewInitializedMessage has been sent. Both OnInitialized and
        /// OnMessengerInstanceChanged check and set it, so whichever of the two runs second sends
        /// the message and the other does not.
        /// </summary>
        private Boolean _InitializedMessageIsSend = false;
        /// <summary>
        /// Set on the first Loaded event and exposed through IsInitialized.
        /// OnMessengerInstanceChanged reads it to decide whether it can send the initialized
        /// message itself.
        /// </summary>
        private Boolean _IsOnInitialized = false;
        /// <summary>
        /// False from the start of LoadRibbon until the generator raises OnAfterRibbonLoad.
        /// </summary>
        private Boolean _IsRibbonLoaded = false;

        /// <summary>
        /// Template parts are looked up with "as" in OnApplyTemplate, so each one stays null if the
        /// template lacks it or it has another type; every user checks for null.
        /// </summary>
        private ContentPresenter _contentPart = null;
        private BarManager _barManagerPart = null;
        private RibbonControl _ribbonPart = null;
        private ProcessBar _processBarPart = null;
        private DockLayoutManager _dockContainerPart = null;
        /// <summary>
        /// Created on first access to RibbonLoader with whatever ribbon and bar manager parts exist
        /// at that moment, so that first access must come after OnApplyTemplate.
        /// </summary>
        private RibbonGenerator _ribbonLoader = null;

        /// <summary>
        /// Static and shared by all frames: a dialog handler writes it just before showing a
        /// dialog, and OnDialogOpened reads it when that dialog loads.
        /// </summary>
        private static Point DialogStartPoint;

        /// <summary>
        /// Identifiziert die MessengerInstanceProperty Dependency-Eigenschaft.
        /// </summary>
        public static readonly DependencyProperty MessengerInstanceProperty = 
            DependencyProperty.Register("MessengerInstance", typeof(IMessenger), typeof(ModuleFrameBase), 
            new PropertyMetadata(null, OnMessengerInstanceChanged)
            );

        /// <summary>
        /// Identifiziert die RibbonFileProperty Dependency-Eigenschaft.
        /// </summary>
        public static readonly DependencyProperty RibbonFileProperty =
            DependencyProperty.Register("RibbonFile", typeof(string), typeof(ModuleFrameBase), new PropertyMetadata(string.Empty));

        /// <summary>
        /// Identifiziert die RibbonAppButtonColor Dependency-Eigenschaft.
        /// </summary>
        public static readonly DependencyProperty RibbonAppButtonColorProperty =
            DependencyProperty.Register("RibbonAppButtonColor", typeof(SolidColorBrush), typeof(ModuleFrameBase), new PropertyMetadata(null));

        /// <summary>
        /// Identifiziert die QuickAccesToolbarShowMode Dependency-Eigenschaft.
        /// </summary>
        public static readonly DependencyProperty QuickAccesToolbarShowModeProperty =
            DependencyProperty.Register("QuickAccesToolbarShowMode", typeof(RibbonQuickAccessToolbarShowMode), typeof(ModuleFrameBase),
            new PropertyMetadata(RibbonQuickAccessToolbarShowMode.ShowBelow, OnQuickAccesToolbarLocationChanged));

        /// <summary>
        /// Identifiziert die UseDockContainer Dependency-Eigenschaft.
        /// </summary>
        public static readonly DependencyProperty UseDockContainerProperty =
            DependencyProperty.Register("UseDockContainer", typeof(bool), typeof(ModuleFrameBase), new PropertyMetadata(false));



        /// <summary>
        /// Raised from RibbonLoader_OnAfterRibbonLoad, with this frame as sender and the
        /// generator's RibbonAfterLoadEventArgs.
        /// </summary>
        public event EventHandler<EventArgs> OnRibbonLoaded;

        /// <summary>
        /// Standardinitialisierung.
        /// </summary>
        public ModuleFrameBase()
        {
            // DispatcherHelper is initialised before any handler that may later use it to marshal
            // onto the UI thread.
            DispatcherHelper.Initialize();
            this.DefaultStyleKey = typeof(ModuleFrameBase);
            // A static setting on the library's BarManager, so it applies to every bar manager in
            // the process, not only this frame's.
            DevExpress.Xpf.Bars.BarManager.CheckBarItemNames = false; // Verhindert das doppelte setzen von Namen von BarItems  in verschiedenen Namescopes
            ThemeHelper.SetDefaultTheme();
            // The Loaded handler drives OnInitialized; ReleaseManagedResources removes it again.
            this.Loaded += OnLoaded;
        }

        /// <summary>
        /// Standarddestruktor.
        /// </summary>
        ~ModuleFrameBase()
        {
            // Finalizer calls Dispose(false)
            Dispose(false);
        }

        /// <summary>
        /// Ctor wird im Designmode und in der normalenmode des programmes aufgerufen.
        /// </summary>
        static ModuleFrameBase()
        {
            // sag dem Programm das der Standarstyle aus dem Type geholt werden soll. Siehe XAML Style.
            Type thisType = typeof(ModuleFrameBase);
            // Works with the DefaultStyleKey set in the instance constructor so WPF looks up the
            // implicit style keyed by this type; that style supplies the PART_ elements read in
            // OnApplyTemplate.
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(ModuleFrameBase), new FrameworkPropertyMetadata(typeof(ModuleFrameBase)));
        }

        /// <summary>
        /// Holt die Template-Teile und initialisiert den DockContainer und das Ribbon.
        /// </summary>
        public override void OnApplyTemplate()
        {
            // The parts are fetched again on every template application, which replaces any
            // references from an earlier template.
            base.OnApplyTemplate();

            _barManagerPart = GetTemplateChild("PART_BarManager") as BarManager;
            _processBarPart = GetTemplateChild("PART_ProcessBar") as ProcessBar;
            _ribbonPart = GetTemplateChild("PART_Ribbon") as RibbonControl;
            _contentPart = GetTemplateChild("PART_Content") as ContentPresenter;
            _dockContainerPart = GetTemplateChild("PART_DockContainer") as DockLayoutManager;

            // Docking is set up only if both the dock part and a messenger exist at template time.
            // Without a messenger the dock container keeps its template visibility and none of the
            // three dock events are subscribed.
            if (_dockContainerPart != null && MessengerInstance != null)
            {
                if (UseDockContainer)
                {
                    _dockContainerPart.Visibility = Visibility.Visible;
                    // The dock container takes the concrete Messenger type; the "as" cast gives it
                    // null if MessengerInstance is another IMessenger implementation.
                    _dockContainerPart.MessengerInstance = MessengerInstance as Messenger;
                    _dockContainerPart.Items = new SerializableItemCollection();
                    // These three handlers pass closing, activation and the activation veto on to
                    // the container view models behind the panels.
                    _dockContainerPart.DockItemClosed += part_dockContainer_DockItemClosed;
                    _dockContainerPart.DockItemActivated += part_dockContainer_DockItemActivated;
                    _dockContainerPart.DockItemActivating += part_dockContainer_DockItemActivating;

                    if (_contentPart != null)
                    {
                        _contentPart.Visibility = Visibility.Collapsed; // beim Dockmode soll der ContentPart immer auf collapsed sein.
                    }
                }
                else
                {
                    // With UseDockContainer false the dock part is hidden and the content
                    // presenter keeps its template visibility.
                    _dockContainerPart.Visibility = Visibility.Collapsed;
                }
            }
            
            if (_ribbonPart != null)
            {
                // Copies the current mode once the ribbon exists; later changes arrive through
                // OnQuickAccesToolbarLocationChanged.
                _ribbonPart.ToolbarShowMode = this.QuickAccesToolbarShowMode;

                // Sets AppButtonColor:
                if (RibbonAppButtonColor != null)
                {
                    _ribbonPart.ApplicationButtonColor = this.RibbonAppButtonColor;
                    // The hover brush is the same colour at half opacity; an opaque blue button
                    // colour gives a blue hover brush with Opacity 0.5.
                    _ribbonPart.ApplicationButtonHoverColor = new SolidColorBrush(RibbonAppButtonColor.Color) { Opacity = 0.5 };
                }

                // In the designer the ribbon is neither loaded nor collapsed, so it shows as the
                // template defines it.
                if (!DesignerProperties.GetIsInDesignMode(this))
                {
                    if (!string.IsNullOrEmpty(this.RibbonFile))
                    {
                        LoadRibbon(this.RibbonFile);
                    }
                    else
                    {
                        // With no RibbonFile set the ribbon part is collapsed rather than left
                        // empty.
                        _ribbonPart.Visibility = Visibility.Collapsed;
                    }

                }
            }


        }

        /// <summary>
        /// Walks the panel chain down to the ContainerViewModelBase and sets e.Cancel to
        /// OnActivating's result, so a true return blocks the activation. If any link in the chain
        /// is missing or of another type, e.Cancel is left unchanged.
        /// </summary>
        private void part_dockContainer_DockItemActivating(object sender, ItemCancelEventArgs e)
        {
            if (e.Item != null)
            {
                LayoutPanel dPanel = e.Item as LayoutPanel;
                if (dPanel != null )
                {
                    DockPanelViewModel vm = dPanel.DataContext as DockPanelViewModel;
                    if (vm != null && vm.Content != null)
                    {
                        ContainerViewBase cv = vm.Content as ContainerViewBase;
                        if (cv != null && cv.DataContext != null)
                        {
                            ContainerViewModelBase cvm = cv.DataContext as ContainerViewModelBase;
                            if (cvm != null)
                            {
                                // rufe vom derzeitigen ContainerViewModel abschließende Methoden auf und prüfe den Rückgabewert, ob der Container aktiviert werden kann.
                                e.Cancel = cvm.OnActivating();
                            }
                        }
                    }
                }

            }
        }

        /// <summary>
        /// Follows the same panel chain as the activating handler and calls OnActivated on the
        /// container view model after the dock item has become active.
        /// </summary>
        private void part_dockContainer_DockItemActivated(object sender, DockItemActivatedEventArgs ea)
        {
            if (ea.Item != null)
            {
                LayoutPanel dPanel = ea.Item as LayoutPanel;
                if (dPanel != null)
                {
                    DockPanelViewModel vm = dPanel.DataContext as DockPanelViewModel;
                    if (vm != null && vm.Content != null)
                    {
                        ContainerViewBase cv = vm.Content as ContainerViewBase;
                        if (cv != null && cv.DataContext != null)
                        {
                            ContainerViewModelBase cvm = cv.DataContext as ContainerViewModelBase;
                            if (cvm != null)
                            {
                                // rufe vom derzeitigen ContainerViewModel die Methode OnActivated auf.
                                cvm.OnActivated();
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Only when the whole chain resolves does it mark the DockPanelViewModel invisible and
        /// call OnClosed. IsContainerVisible reads that IsVisible flag, so the dock window menu
        /// shows the panel unchecked afterwards.
        /// </summary>
        private void part_dockContainer_DockItemClosed(object sender, DockItemClosedEventArgs e)
        {
            LayoutPanel dPanel = e.Item as LayoutPanel;
            if (dPanel != null)
            {
                DockPanelViewModel vm = dPanel.DataContext as DockPanelViewModel;
                if (vm != null && vm.Content != null)
                {
                    ContainerViewBase cv = vm.Content as ContainerViewBase;
                    if (cv != null && cv.DataContext != null)
                    {
                        ContainerViewModelBase cvm = cv.DataContext as ContainerViewModelBase;
                        if (cvm != null)
                        {
                            vm.IsVisible = false;
                            // rufe vom derzeitigen ContainerViewModel abschließende Methoden auf.
                            cvm.OnClosed();
                        }
                    }
                }
            }
        }


        /// <summary>
        /// Loaded can fire again when the frame re-enters the visual tree; the flags in
        /// OnInitialized keep the initialized message from being sent twice.
        /// </summary>
        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            OnInitialized();
        }

        /// <summary>
        /// Schickt die Message ViewInitializedMessage.
        /// kann überscrieben werden.
        /// </summary>
        protected virtual void OnInitialized()
        {
            // The flag is set before the messenger check, so a messenger assigned later still lets
            // OnMessengerInstanceChanged send the message.
            _IsOnInitialized = true;
            if (!_InitializedMessageIsSend && MessengerInstance != null)
            {
                MessengerInstance.Send<ViewInitializedMessage>(new ViewInitializedMessage());
                _InitializedMessageIsSend = true;
            }
        }

        /// <summary>
        /// Hier unten registrieren Sie die Messages der ViewModels.
        /// </summary>
        protected virtual void RegisterMessages()
        {
            // Called from the MessengerInstance change callback, where the property already
            // returns the new messenger, so the handlers go to the new instance.
            if (MessengerInstance != null)
            {
                MessengerInstance.Register<ModuleCloseMessage>(this, OnModuleCloseMessage);
                MessengerInstance.Register<MessageDialogMessage>(this, OnMessageDialogMessage);
                MessengerInstance.Register<ExceptionDialogMessage>(this, OnExceptionDialogMessage);
                MessengerInstance.Register<ShowProcessStepDialogMessage>(this, OnShowProcessStepConfig);
                MessengerInstance.Register<ShowScreenSettingsSaveDialogMessage>(this, OnShowScreenSettingsSaveDialog);
                MessengerInstance.Register<DockContainerMessage>(this, OnDockContainer);
                MessengerInstance.Register<CreateLayoutPanelMessages>(this, OnCreateLayoutPanel);
                MessengerInstance.Register<RemoveLayoutPanelMessages>(this, OnRemoveLayoutPanel);
            }
        }

        /// <summary>
        /// Hier unten Registrierung der Messages wiederrufen.
        /// </summary>
        protected virtual void UnRegisterMessages()
        {
            // When called from OnMessengerInstanceChanged, MessengerInstance already holds the new
            // value; the old messenger has been cleared just before by Unregister(view).
            if (MessengerInstance != null)
            {
                MessengerInstance.Unregister<ModuleCloseMessage>(this, OnModuleCloseMessage);
                MessengerInstance.Unregister<MessageDialogMessage>(this, OnMessageDialogMessage);
                MessengerInstance.Unregister<ExceptionDialogMessage>(this, OnExceptionDialogMessage);
                MessengerInstance.Unregister<ShowProcessStepDialogMessage>(this, OnShowProcessStepConfig);
                MessengerInstance.Unregister<ShowScreenSettingsSaveDialogMessage>(this, OnShowScreenSettingsSaveDialog);
                MessengerInstance.Unregister<DockContainerMessage>(this, OnDockContainer);
                MessengerInstance.Unregister<CreateLayoutPanelMessages>(this, OnCreateLayoutPanel);
                MessengerInstance.Unregister<RemoveLayoutPanelMessages>(this, OnRemoveLayoutPanel);
            }
        }

        /// <summary>
        /// Entfernt dem ContainerViewModel der dazugehört vom ItemSource (DockContainerViewModel.
        /// </summary>
        /// <param name="msg"></param>
        protected virtual void OnRemoveLayoutPanel(RemoveLayoutPanelMessages msg )
        {
            // Takes the panel's DockPanelViewModel out of the module's dock container ItemsSource,
            // then disposes it and clears the panel's DataContext. This keeps the panel from
            // staying bound to a disposed object.
            if (msg.ViewContent is LayoutPanel && (msg.ViewContent as LayoutPanel).DataContext != null)
            {
                ModuleViewModelBase mv = this.DataContext as ModuleViewModelBase;
                ((IList)mv.DockContainerVM.ItemsSource).Remove((msg.ViewContent as LayoutPanel).DataContext as DockPanelViewModel);
                // Removal from the list happens before Dispose, so the ItemsSource never holds a
                // disposed view model.
                if ((msg.ViewContent as LayoutPanel).DataContext != null && (msg.ViewContent as LayoutPanel).DataContext is DockPanelViewModel)
                {
                    ((msg.ViewContent as LayoutPanel).DataContext as DockPanelViewModel).Dispose();
                    (msg.ViewContent as LayoutPanel).DataContext = null;
                }
            }
        }

        /// <summary>
        /// What is, when no view is exist?
        /// </summary>
        /// <param name="msg"></param>
        protected virtual void OnCreateLayoutPanel(CreateLayoutPanelMessages msg)
        {
            // msg.Content carries a container id as text; AllowContextMenu is turned off before
            // that id is checked. There are three outcomes: an existing DockPanelViewModel is
            // reused as DataContext, a known container config creates a new one, and an unknown id
            // removes the panel and warns the user.
            if (this.DataContext != null && this.DataContext is ModuleViewModelBase)
            {
                (msg.ViewContent as LayoutPanel).AllowContextMenu = false;

                ModuleViewModelBase mvm = this.DataContext as ModuleViewModelBase;
                Guid g;
                // For a Content that is not a GUID, for example a plain word, TryParse fails and
                // the method returns with only the context menu disabled.
                if (Guid.TryParse(msg.Content, out g))
                {
                    // A view model already registered for this id is reused instead of building a
                    // second container for the same panel.
                    DockPanelViewModel vm = mvm.DockContainerVM.GetDockContainerByID(new Guid(msg.Content));
                    if (vm == null)
                    {
                        ContainerConfigViewModelItem cvm = mvm.DockContainerVM.GetContainerConfigById(g);
                        if (cvm != null)
                        {
                            // CreateContainer gets a callback that receives the created view. The
                            // callback wraps it in a new DockPanelViewModel, binds it to the panel
                            // and adds it to ItemsSource.
                            mvm.DockContainerVM.CreateContainer(cvm, (view) =>
                             {
                                 // The id comes from the config, so later GetDockContainerByID
                                 // lookups with this GUID find the new view model; the config
                                 // title becomes both Caption and TabCaption.
                                 DockPanelViewModel dvm = new DockPanelViewModel() { DisplayName = cvm.Title, Content = view, Id = cvm.ID };
                                 (msg.ViewContent as LayoutPanel).DataContext = dvm;
                                 (msg.ViewContent as LayoutPanel).Caption = dvm.DisplayName;
                                 (msg.ViewContent as LayoutPanel).TabCaption = dvm.DisplayName;
                                 ((IList)mvm.DockContainerVM.ItemsSource).Add(dvm);
                             });
                            return;
                        }

                        // die Ansicht existiert nicht mehr: Panel entfernen und den Benutzer informieren.
                        string caption = (msg.ViewContent as LayoutPanel).Caption.ToString();
                        // The caption is read before the panel is removed, because the warning
                        // text is formatted from it afterwards.
                        this.DockContainer.DockController.RemovePanel(msg.ViewContent as LayoutPanel);
                        // The warning is shown from a task, so this message handler returns
                        // without waiting for the dialog.
                        Task.Factory.StartNew(() =>
                        {
                            DialogHelper.ShowMessageDialog(new MessageDialogMessage() { DialogType = DialogTypes.Warning, Content = string.Format(QuariNex.Platform.Localization.Properties.Resources.DockManager_ViewNotExists, caption) });
                        });
                        return;
                    }
                    else
                    {
                        (msg.ViewContent as FrameworkElement).DataContext = vm;
                        return;
                    }
                }
            }
        }


        /// <summary>
        /// Event handler for module close message.
        /// </summary>
        /// <param name="msg"></param>
        protected virtual void OnModuleCloseMessage(ModuleCloseMessage msg)
        {
            // Sends a new ModuleCloseMessage on the global default messenger rather than the
            // module's own, passing the close request out of the module.
            if (Messenger.Default != null)
            {
                Messenger.Default.Send<ModuleCloseMessage>(new ModuleCloseMessage());
            }
        }

        /// <summary>
        /// Event handler for message dialog message.
        /// </summary>
        /// <param name="msg"></param>
        protected virtual void OnMessageDialogMessage(MessageDialogMessage msg)
        {
            // Shows the received message unchanged through DialogHelper.
            DialogHelper.ShowMessageDialog(msg);
        }

        /// <summary>
        /// Event handler for exception dialog message.
        /// </summary>
        /// <param name="msg"></param>
        protected virtual void OnExceptionDialogMessage(ExceptionDialogMessage msg)
        {
            // Shows the received exception message unchanged through DialogHelper.
            DialogHelper.ShowExceptionDialog(msg);
        }

        /// <summary>
        /// Event handler for process bar.
        /// </summary>
        /// <param name="msg"></param>
        protected virtual void OnShowProcessStepConfig(ShowProcessStepDialogMessage msg)
        {
            // The callback gets a ManualResetEvent and sets it when the dialog closes, or when
            // setup throws, so that whatever waits on it is released in both cases.
            DispatcherHelper.InvokeWaitEvent((ManualResetEvent waitHandle) =>
            {
                try
                {
                    ProcessBarConfigDialog dlg = new ProcessBarConfigDialog(msg.Content);

                    // calc dialog position:
                    Size dimension = new Size(this.DockContainer.ActualWidth, this.DockContainer.ActualHeight);
                    // The dialog takes half the dock container's size; a 1200×800 container gives
                    // a 600×400 dialog.
                    dlg.Width = dimension.Width / 2;
                    dlg.Height = dimension.Height / 2;

                    // save start position:
                    DialogStartPoint = new Point(dimension.Width / 4, this.ActualHeight / 4);
                    // Left and Top are applied on Loaded from the static DialogStartPoint. With
                    // the 1200×800 example X is 300, and Y is a quarter of the frame's own height,
                    // so 225 for a 900-high frame.
                    dlg.Loaded += OnDialogOpened;

                    dlg.Closed += (sender, args) =>
                    {
                        // A null DialogResult, as when the window is closed without a choice,
                        // leaves msg.DialogResult as it was.
                        if (dlg.DialogResult != null)
                        {
                            msg.DialogResult = dlg.DialogResult.Value;
                        }

                        // The result is written before the handle is set, so a waiter released by
                        // the handle already sees it.
                        waitHandle.Set();
                    };

                    // ShowDialog blocks until the window closes, and the Closed handler has set
                    // the handle by then.
                    dlg.ShowDialog();
                }
                catch
                {
                    // Setting the handle before rethrowing releases the waiter even when creating
                    // or showing the dialog fails.
                    waitHandle.Set();
                    throw;
                }
            });
        }


        /// <summary>
        /// The sender is cast directly to Dialog, so this handler must only be attached to Dialog
        /// instances.
        /// </summary>
        private static void OnDialogOpened(object sender, EventArgs e)
        {
            Dialog dlg = (Dialog)sender;
            dlg.Left = DialogStartPoint.X;
            dlg.Top = DialogStartPoint.Y;
        }




        /// <summary>
        /// Uses the same size, position and wait-handle sequence as OnShowProcessStepConfig, for a
        /// SaveLayoutDialog built from msg.Content.
        /// </summary>
        protected virtual void OnShowScreenSettingsSaveDialog(ShowScreenSettingsSaveDialogMessage msg)
        {
            DispatcherHelper.InvokeWaitEvent((ManualResetEvent waitHandle) =>
            {
                try
                {
                    SaveLayoutDialog dlg = new SaveLayoutDialog(msg.Content);

                    // calc dialog position:
                    Size dimension = new Size(this.DockContainer.ActualWidth, this.DockContainer.ActualHeight);
                    dlg.Width = dimension.Width / 2;
                    dlg.Height = dimension.Height / 2;

                    // save start position:
                    DialogStartPoint = new Point(dimension.Width / 4, this.ActualHeight / 4);
                    dlg.Loaded += OnDialogOpened;

                    dlg.Closed += (sender, args) =>
                    {
                        if (dlg.DialogResult != null)
                        {
                            msg.DialogResult = dlg.DialogResult.Value;
                        }

                        waitHandle.Set();
                    };

                    dlg.ShowDialog();
                }
                catch
                {
                    waitHandle.Set();
                    throw;
                }
            });
        }
        /// <summary>
        /// The order matters: Unregister(view) first drops all of this frame's registrations on the
        /// old messenger, then the handlers are registered on the new one. If the frame has already
        /// loaded and not yet announced itself, ViewInitializedMessage is sent here. Example: a
        /// messenger bound after Loaded is announced here, while one set before Loaded is announced
        /// by OnInitialized.
        /// </summary>
        protected static void OnMessengerInstanceChanged(DependencyObject dObject, DependencyPropertyChangedEventArgs e)
        {
            ModuleFrameBase view = (ModuleFrameBase)dObject;

            if (e.OldValue != null)
            {
                ((IMessenger)e.OldValue).Unregister(view);
                view.UnRegisterMessages();
            }
            if (e.NewValue != null)
            {
                view.RegisterMessages();

                if (!view._InitializedMessageIsSend && view.IsInitialized)
                {
                    view.MessengerInstance.Send<ViewInitializedMessage>(new ViewInitializedMessage());
                    view._InitializedMessageIsSend = true;
                }
            }
        }

        /// <summary>
        /// Before OnApplyTemplate the ribbon part is null and nothing happens; OnApplyTemplate then
        /// copies the current value itself.
        /// </summary>
        protected static void OnQuickAccesToolbarLocationChanged(DependencyObject dObject, DependencyPropertyChangedEventArgs e)
        {
            ModuleFrameBase view = (ModuleFrameBase)dObject;
            if (view != null && view._ribbonPart != null && e.NewValue != null)
            {
                view._ribbonPart.ToolbarShowMode = (RibbonQuickAccessToolbarShowMode)e.NewValue;
            }
        }

        #region my region

        /// <summary>
        /// Builds the generator once and returns the same instance afterwards, so handlers
        /// subscribed in LoadRibbon stay attached to it.
        /// </summary>
        protected RibbonGenerator RibbonLoader
        {
            get
            {
                if (_ribbonLoader == null)
                {
                    _ribbonLoader = new RibbonGenerator(_ribbonPart, _barManagerPart);
                }
                return _ribbonLoader;
            }
        }

        /// <summary>
        /// Listeners answer synchronously during Send by setting msg.CanExecute, and that value is
        /// copied onto the original event. Without a messenger the event's CanExecute is left
        /// untouched. Command ids are upper-cased, so "id_save" is sent as "ID_SAVE".
        /// </summary>
        private void RibbonLoader_OnCanExecute(object sender, RibbonCommandCanExecuteArgs e)
        {
            if (MessengerInstance != null)
            {
                CanExecuteMessage msg = new CanExecuteMessage() { CommandId = e.CommandId.ToUpper() };
                MessengerInstance.Send<CanExecuteMessage>(msg);
                e.OriginalEvent.CanExecute = msg.CanExecute;
            }

        }

        /// <summary>
        /// Forwards the click as an ExecuteMessage with the upper-cased id; nothing is sent without
        /// a messenger.
        /// </summary>
        private void RibbonLoader_OnExecute(object sender, RibbonCommandExecuteArgs e)
        {
            if (MessengerInstance != null)
            {

                ExecuteMessage msg = new ExecuteMessage() { CommandId = e.CommandId.ToUpper() };

                MessengerInstance.Send<ExecuteMessage>(msg);
            }
        }



        /// <summary>
        /// Runs the virtual hook first. For the ID_DOCKWINDOW popup it then rebuilds the menu with
        /// one check item per configured dock container. It sends the BeforePopupOpenMessage last.
        /// </summary>
        private void RibbonLoader_OnBeforPopupOpen(object sender, RibbonBeforePopupOpenEventArgs e)
        {
            if (MessengerInstance != null)
            {
                OnBeforRibbonPopupOpen(sender, e);

                BeforePopupOpenMessage msg = new BeforePopupOpenMessage() { CommandId = e.CommandID.ToUpper() };
                // This comparison uses the id as received and is case-sensitive, unlike the
                // upper-cased id placed in the message.
                if (e.CommandID == "ID_DOCKWINDOW" && e.Popup != null)
                {
                    (e.Popup as PopupMenu).ItemLinks.Clear();
                    //Erzeuge für jedes DocContainerPanel eine BarCheckItem und füge hinzu in die e.Collectio
                    if ( DataContext != null && DataContext is ModuleViewModelBase )
                    {
                        // One BarCheckItem per entry in DockContainerConfigList: checked when that
                        // container's view model is visible, bound to AddOrRemoveCommand, with the
                        // config item as parameter.
                        foreach (KeyValuePair<Guid,ContainerConfigViewModelItem> cvmi in (DataContext as ModuleViewModelBase).DockContainerVM.DockContainerConfigList)
                        {
                            BarItemLinkCollection blk = (e.Popup as PopupMenu).ItemLinks;
                            BarCheckItem bci = new BarCheckItem();
                            bci.Content = cvmi.Value.Title;
                            bci.DataContext = cvmi.Value;
                            // The checked state is read at each popup opening, so the menu
                            // reflects panels closed since it last opened.
                            bci.IsChecked = this.IsContainerVisible(cvmi.Key);
                            bci.Command = (DataContext as ModuleViewModelBase).DockContainerVM.AddOrRemoveCommand;
                            bci.CommandParameter = cvmi.Value;
                            blk.Add(bci);
                        }
                    }
                }
                // Sent for every command id, including ID_DOCKWINDOW, after the popup items have
                // been rebuilt.
                MessengerInstance.Send<BeforePopupOpenMessage>(msg);
            }
        }

        /// <summary>
        /// fired virtuell
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected virtual void OnBeforRibbonPopupOpen(object sender, RibbonBeforePopupOpenEventArgs e)
        {

        }
        /// <summary>
        /// Der OnDockContainer sucht den DockPanel zur ID der Message im DockContainer.
        /// Ist die Ansicht geschlossen, wird Restore aufgerufen.
        /// Bei offenen Container ruft den Close aud. 
        /// </summary>
        /// <param name="msg"></param>
        protected virtual void OnDockContainer(DockContainerMessage msg)
        {
            if (msg != null && msg.Content != null)
            {
                // Looks the panel up by the message's container id through GetPanelByID; the
                // result is null if there is no dock container or no matching item.
                BaseLayoutItem lPanel = this.GetPanelByID(msg.Content.Id) as BaseLayoutItem;

                if (lPanel != null)
                {
                    if (lPanel.Closed)
                    {
                        // A closed panel is restored first. It is activated only if it then has a
                        // parent that is not an AutoHideGroup.
                        this.DockContainer.DockController.Restore(lPanel);

                        if (lPanel.Parent != null && !(lPanel.Parent is AutoHideGroup))
                        {
                            this.DockContainer.DockController.Activate(lPanel);
                        }
                    }
                    else
                    {
                        // An open panel is closed instead, so the same message toggles the panel
                        // between open and closed.
                        this.DockContainer.DockController.Close(lPanel);
                    }
                }
            }
        }

        #endregion


        #region IModulFrame

        /// <summary>
        /// Returns false when there is no dock container or no DockPanelViewModel with this id;
        /// otherwise it returns that view model's IsVisible flag.
        /// </summary>
        private bool IsContainerVisible(Guid containerId)
        {
            bool visible = false;
            if (this.DockContainer != null)
            {
                DockPanelViewModel dpvm = (this.DataContext as ModuleViewModelBase).DockContainerVM.GetDockContainerByID(containerId);
                if (dpvm != null)
                {
                    visible = dpvm.IsVisible;
                }
            }
            return visible;
        }

        /// <summary>
        /// Dock items are found by the GUID's default string form, the lower-case hyphenated
        /// 36-character text, so item names must be in that form.
        /// </summary>
        private object GetPanelByID(Guid containerId)
        {
            if (this.DockContainer != null)
            {
                return this.DockContainer.GetItem(containerId.ToString());
            }
            return null;
        }

        public IMessenger MessengerInstance
        {
            get { return (IMessenger)GetValue(MessengerInstanceProperty); }
            set { SetValue(MessengerInstanceProperty, value); }
        }

        public SolidColorBrush RibbonAppButtonColor
        {
            get { return (SolidColorBrush)GetValue(RibbonAppButtonColorProperty); }
            set { SetValue(RibbonAppButtonColorProperty, value); }
        }

        public bool UseDockContainer
        {
            get { return (bool)GetValue(UseDockContainerProperty); }
            set { SetValue(UseDockContainerProperty, value); }
        }

        /// <summary>
        /// Hides FrameworkElement.IsInitialized: it reports whether Loaded has run, not WPF's own
        /// initialisation state.
        /// </summary>
        public bool IsInitialized
        {
            get { return _IsOnInitialized; }
        }

        public bool IsRibbonLoaded
        {
            get { return this._IsRibbonLoaded; }
        }

        public string RibbonFile
        {
            get { return (string)GetValue(RibbonFileProperty); }
            set { SetValue(RibbonFileProperty, value); }
        }

        /// <summary>
        /// Returns the bar manager part typed as object; it is null before OnApplyTemplate.
        /// </summary>
        public object BarManager
        {
            get { return _barManagerPart; }
        }

        public IRibbon Ribbon
        {
            get { return _ribbonPart; }
        }

        public DockLayoutManager DockContainer
        {
            get { return _dockContainerPart; }
        }

        public RibbonQuickAccessToolbarShowMode QuickAccesToolbarShowMode
        {
            get { return (RibbonQuickAccessToolbarShowMode)GetValue(QuickAccesToolbarShowModeProperty); }
            set { SetValue(QuickAccesToolbarShowModeProperty, value); }
        }

        /// <summary>
        /// Clears IsRibbonLoaded and adds the four handlers to the shared generator; each call adds
        /// them again on that same instance.
        /// </summary>
        public virtual void LoadRibbon(string xmlFile)
        {
            _IsRibbonLoaded = false;
            RibbonLoader.OnExecute += RibbonLoader_OnExecute;
            RibbonLoader.OnCanExecute += RibbonLoader_OnCanExecute;
            RibbonLoader.OnBeforPopupOpen += RibbonLoader_OnBeforPopupOpen;
            RibbonLoader.OnAfterRibbonLoad += RibbonLoader_OnAfterRibbonLoad;
            // The handlers are attached before reading so that events raised while the XML is read
            // reach them.
            RibbonLoader.ReadRibbonFromXML(xmlFile);
        }

        /// <summary>
        /// Sets the flag before raising OnRibbonLoaded, so subscribers already see IsRibbonLoaded
        /// as true.
        /// </summary>
        void RibbonLoader_OnAfterRibbonLoad(object sender, RibbonAfterLoadEventArgs e)
        {
            _IsRibbonLoaded = true;

            if (OnRibbonLoaded != null)
            {
                OnRibbonLoaded(this, e);
            }
        }

        /// <summary>
        /// Delegates to the generator, creating it on first use.
        /// </summary>
        public IRibbonCommand GetRibbonCommand(string cmd)
        {
            return RibbonLoader.GetRibbonCommand(cmd);
        }

        #endregion


        #region dispose

        /// <summary>
        /// Dispose ist einfach und ebinfach zu verstehen. Dispose gibt es dafür, dass man seinen Code etwas deterministischer (-> was passiert wann) gestalten kann 
        /// (auch wenn man offiziel nicht garantieren kann wann jetzt genau die Finalizer aufgerufen werden). 
        /// </summary>
        public void Dispose()
        {
            // Runs the managed cleanup, and GC.SuppressFinalize then stops the finalizer from
            // running Dispose(false) afterwards.
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Dispose(bool disposing) executes in two distinct scenarios. 
        /// If disposing equals true, the method has been called directly or indirectly by a user's code. 
        /// Managed and unmanaged resources can be disposed. If disposing equals false, 
        /// the method has been called by the runtime from inside the finalizer and you should not 
        /// reference other objects. Only unmanaged resources can be disposed.
        /// </summary>
        /// <param name="disposing"></param>
        protected virtual void Dispose(Boolean disposing)
        {
            // Managed objects are touched only on the Dispose() path; the finalizer path reaches
            // only ReleaseUnmanagedResources, which is empty here.
            if (disposing)
            {
                ReleaseManagedResources();
            }
            ReleaseUnmanagedResources();
        }

        /// <summary>
        /// Dispose aller vorhandenen Datacontexte.
        /// </summary>
        protected virtual void ReleaseManagedResources()
        {
            // remove event handlers
            this.Loaded -= OnLoaded;
            // uregister messages

            UnRegisterMessages();

            // unregister DockContainerMessages im dockContainer
            if (_dockContainerPart != null)
            {
                // Exceptions from the dock container's unregistration are written through
                // Debug.Message and swallowed, so disposal of the data context still runs.
                try
                {
                    _dockContainerPart.UnRegisterMessages();
                }
                catch (Exception ex)
                {
                    Debug.Message(ex.Message);
                }

            }

            // ReleaseManagedResources
            if (this.DataContext != null && this.DataContext is IDisposable)
            {
                #region ModuleViewModelBase
                // Before the module view model is disposed, each container it created is disposed
                // and the dictionary emptied.
                if (this.DataContext is ModuleViewModelBase)
                {
                    ModuleViewModelBase mvm = this.DataContext as ModuleViewModelBase;
                    if (mvm.DockContainerVM != null)
                    {
                        foreach (KeyValuePair<Guid,IContainerView> itm in mvm.DockContainerVM.CreatedContainer)
                        {
                            (itm.Value as IDisposable).Dispose();
                        }
                        // Cleared after the loop, because changing a dictionary while enumerating
                        // it with foreach throws.
                        mvm.DockContainerVM.CreatedContainer.Clear();
                    }
                }
                #endregion
                (this.DataContext as IDisposable).Dispose();
            }
        }

        /// <summary>
        /// ReleaseUnmanagedResources
        /// Will nix machen... :-p 
        /// </summary>
        protected virtual void ReleaseUnmanagedResources()
        {
        }
        #endregion


        /// <summary>
        /// Sets the visibility of a ribbon-tab.
        /// </summary>
        /// <param name="ribbonTabKey">The key of the ribbonTab</param>
        /// <param name="value">if the ribbonTab is visible true</param>
        public void SetRibbonTabVisibility(string ribbonTabKey, bool value)
        {
            // Shows or hides one tab and keeps its category in step. Showing a tab also shows the
            // category. Hiding it keeps the category visible only while another page in it is
            // still visible.
            var ribbonTab = GetRibbonTabByKey(ribbonTabKey) as RibbonTab;
            if (ribbonTab != null)
            {
                var ec = ribbonTab.PageCategory as RibbonEditingContext;
                ribbonTab.IsVisible = value;
                if (ec != null)
                {
                    if (value)
                    {
                        ec.IsVisible = true;
                    }
                    else
                    {
                        // Example: a category holds tabs A and B. Hiding A leaves B visible, so
                        // the category stays. Hiding B as well leaves no visible page, so the
                        // category is hidden.
                        RibbonPage selectedTab = ec.Pages.FirstOrDefault(aTab => aTab.IsVisible);
                        if (selectedTab != null)
                        {
                            ec.IsVisible = true;
                        }
                        else
                        {
                            ec.IsVisible = false;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Sets the current selected ribbon tab.
        /// </summary>
        /// <param name="ribbonTabKey">The key of the tab.</param>
        public void SetSelectedRibbonTab(string ribbonTabKey)
        {
            // Does nothing when no tab has the key.
            var ribbonTab = GetRibbonTabByKey(ribbonTabKey) as RibbonTab;
            if (ribbonTab != null)
            {
                ribbonTab.IsSelected = true;
            }
        }

        /// <summary>
        /// Gets the ribbon tab with the given key.
        /// </summary>
        /// <param name="key">The key.</param>
        /// <returns>The ribbon tab with the given key.</returns>
        public IRibbonTab GetRibbonTabByKey(string key)
        {
            // Returns the first tab whose Key equals the argument under ordinal, case-sensitive
            // string comparison, searching categories in ActualCategories order. It returns null
            // if the ribbon part is missing or nothing matches. Every page must be a RibbonTab,
            // because Cast throws on any other page type.
            if (_ribbonPart != null)
            {
                foreach (RibbonPageCategoryBase aContext in _ribbonPart.ActualCategories)
                {
                    RibbonTab retVal = aContext.Pages.Cast<RibbonTab>().FirstOrDefault(aTab => aTab.Key == key);
                    if (retVal != null)
                    {
                        return retVal;
                    }
                }
            }
            return null;
        }
    }
}
