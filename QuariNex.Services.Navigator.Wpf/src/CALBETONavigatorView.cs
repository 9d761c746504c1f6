/*
 * Hosts the navigator as a templated control. Once the template is applied, it takes the
 * breadcrumb and taskbar parts and adopts the breadcrumb's view model as NavModel. It gives that
 * model's column repository the ServiceId and the frame window handle, and builds an admin dialog
 * on the same repository. Context changes push the new context into the breadcrumb and call
 * RegisterWindow on the repository's gateway, first for the old context and then for the new one.
 * Breadcrumb toggles resize the control, show or hide the taskbar and are forwarded to
 * OnNavigatorClickChanged. Unloading releases repository events and the window registration. Most
 * members depend on OnApplyTemplate having set NavModel.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Threading;

using QuariNex.Services.Navigator.ServiceDomain;
using QuariNex.Services.Navigator.Wpf.Common;
using QuariNex.Services.Navigator.Wpf.Commands;
using QuariNex.Services.Navigator.Wpf.Model;
using QuariNex.Services.Navigator.Wpf.Properties;
using QuariNex.Services.Navigator.Wpf.View;
using QuariNex.Services.Navigator.Wpf.ViewModel;
using System.Threading;
using System.Globalization;


namespace QuariNex.Services.Navigator.Wpf
{
    /// <summary>
    /// Represents an interface used to set or refresh data in the Navigator control.
    /// </summary>
    public class CALBETONavigatorView : Control
    {
        #region Dependency properties

        public static readonly DependencyProperty ServiceIdProperty;
        public static readonly DependencyProperty ContextProperty;
        public static readonly DependencyProperty HideDocumentProperty;
        public static readonly DependencyProperty ShowTaskbarProperty;

        #endregion

        #region Events

        /// <summary>
        /// Backing delegates for the two custom events. They are invoked directly by the forwarding
        /// handlers below rather than raised as routed events.
        /// </summary>
        private RoutedPropertyChangedEventHandler<bool> onNavigatorClickChangedHandler;
        private RoutedEventHandler onAdminDialogCloseHandler;

        public event RoutedPropertyChangedEventHandler<bool> OnNavigatorClickChanged
        {
            add { onNavigatorClickChangedHandler += value; }
            remove { onNavigatorClickChangedHandler -= value; }
        }

        public event RoutedEventHandler OnAdminDialogClosed
        {
            add { onAdminDialogCloseHandler += value; }
            remove { onAdminDialogCloseHandler -= value; }
        }

        #endregion

        #region Private Variables
        /// <summary>
        /// The frame window handle found in OnApplyTemplate. It stays IntPtr.Zero if no HwndSource
        /// existed at that point, and it is passed unchanged to every RegisterWindow call.
        /// </summary>
        private IntPtr _handle = IntPtr.Zero;
        private ObservableCollection<ElementViewModel> _openedElements = new ObservableCollection<ElementViewModel>();
        private double _height = Constants.DEFAULT_NAVIGATOR_HEIGHT;
        /// <summary>
        /// A no-op delegate that is run synchronously at Render priority. This makes the dispatcher
        /// process pending layout and render work first, so height and visibility changes appear
        /// before the code continues.
        /// </summary>
        private static Action EmptyDelegate = delegate () { };

        #endregion

        public CALBETONavigatorView() {
            
            Loaded += new RoutedEventHandler(CALBETONavigatorView_Loaded);
            Unloaded += new RoutedEventHandler(CALBETONavigatorView_Unloaded);
            // When this environment variable is set, its value becomes the UI culture of the
            // constructing thread. That affects resource lookup for anything later created on the
            // thread, and an unknown culture name makes the CultureInfo constructor throw.
            string env = Environment.GetEnvironmentVariable(Constants.CALBETO_VISUAL_ENV_LANG);
            Utils.SetProductRegistryVersion();
            // Sets the starting height; the NavigatorHeight getter recomputes it on each read.
            _height = Commands.Commands.GetNavigatorHeight();
            if (!String.IsNullOrEmpty(env))
            {
                Thread.CurrentThread.CurrentUICulture = new CultureInfo(env);
            }
        }

        void CALBETONavigatorView_Unloaded(object sender, RoutedEventArgs e) {
            // Undoes the repository subscriptions and the window registration made while the
            // control was live.
            this.ColumnRepository.DeregisterEvents();
            DeregisterWindow();
        }

        void CALBETONavigatorView_Loaded(object sender, RoutedEventArgs e) {
            this.Focus();
        }

        static CALBETONavigatorView() {
            // The readonly property fields are assigned here, in the static constructor. ServiceId
            // and Context default to String.Empty, so their change callbacks only fire once a
            // different value is set. ShowTaskbar defaults to true.
            ServiceIdProperty = DependencyProperty.Register("ServiceId", typeof(string), typeof(CALBETONavigatorView),
                new UIPropertyMetadata(String.Empty, onServiceIdChanged));
            ContextProperty = DependencyProperty.Register("Context", typeof(string), typeof(CALBETONavigatorView),
                new UIPropertyMetadata(String.Empty, OnContextChanged));
            HideDocumentProperty = DependencyProperty.Register("HideDocument", typeof(bool), typeof(CALBETONavigatorView),
                new UIPropertyMetadata(false));

            ShowTaskbarProperty = DependencyProperty.Register("ShowTaskbar", typeof(bool), typeof(CALBETONavigatorView),
                new UIPropertyMetadata(true, OnTaskbarChanged));
            DefaultStyleKeyProperty.OverrideMetadata(typeof(CALBETONavigatorView), new FrameworkPropertyMetadata(typeof(CALBETONavigatorView)));
        }

        public override void OnApplyTemplate() {
            base.OnApplyTemplate();

            // The template parts are found by name, and "as" yields null when a part is missing or
            // has another type. The later uses of breadCrumb and taskBar below check for that
            // null.
            this.breadCrumb = this.GetTemplateChild("breadCrumb") as CALBETONavigatorBreadCrumb;
            taskBar = this.GetTemplateChild("taskBar") as CALBETONavigatorTaskBar;

            if (this.breadCrumb != null) {
                // Only a non-blank Context is copied. A whitespace-only Context leaves the
                // breadcrumb's own context in place.
                if (!this.Context.Trim().Equals(string.Empty))
                {
                    this.breadCrumb.Context = this.Context;
                }
                this.breadCrumb.internalNavigatorClickChanged += new RoutedPropertyChangedEventHandler<bool>(breadCrumb_internalNavigatorClickChanged);
                // Both toggles feed the same handler. Either one therefore hides or restores the
                // taskbar and is forwarded to OnNavigatorClickChanged.
                this.breadCrumb.internalOpenElementsClickChanged += new RoutedPropertyChangedEventHandler<bool>(breadCrumb_internalNavigatorClickChanged);
                // The view model belongs to the breadcrumb, and this control only keeps a
                // reference to it. onServiceIdChanged skips the repository while NavModel is null,
                // so a ServiceId set earlier is applied here.
                this.NavModel = this.breadCrumb.NavModel;
                this.NavModel.ColumnRepository.ServiceId = this.ServiceId;
                this.NavModel.ColumnRepository.SetNavigatorVisibilityRaised += ColumnRepository_SetNavigatorVisibilityRaised;
                // An HwndSource exists only once the control is connected to a window. If the
                // template is applied before that, the handle stays zero and no admin dialog is
                // created.
                HwndSource source = PresentationSource.FromVisual(this) as HwndSource;
                if (source != null)
                {
                    this.NavModel.ColumnRepository.Handle = this._handle = Utils.GetFrameWindow(source.Handle);

                    AdminDialog = new CALBETOAdminDialog();

                    this.AdminDialog.Repository = this.NavModel.ColumnRepository;
                    this.AdminDialog.Handle = this.NavModel.ColumnRepository.Handle;
                    this.AdminDialog.OnAdminDialogClose += AdminDialog_OnAdminDialogClose;
                    this.AdminDialog.Height = 537;
                    this.AdminDialog.Width = 700;
                    // The ParentWindow setter only forwards to a dialog that already exists. A
                    // window assigned before the dialog was built is therefore copied here.
                    if (this._parentWindow != null)
                        this.AdminDialog.ParentWindow = this._parentWindow;
                }
            }

            if (this.taskBar != null) {
                // Binds the taskbar to the element model of the same view model that the
                // breadcrumb uses.
                this.taskBar.DataContext = this.NavModel.ElementsModel;
            }
        }

        void AdminDialog_OnAdminDialogClose(object sender, RoutedEventArgs e) {
            // Forwards the dialog's close notification with the dialog's own sender and arguments.
            if (this.onAdminDialogCloseHandler != null)
                this.onAdminDialogCloseHandler(sender,e);
        }

        void ColumnRepository_SetNavigatorVisibilityRaised(object sender, RoutedPropertyChangedEventArgs<bool> e) {
            // Queues the change on the dispatcher that owns the button, whatever thread raised the
            // event. BeginInvoke returns without waiting for it to run.
            if (this.breadCrumb != null)
                this.breadCrumb.btnNavigator.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new Action(() => { this.breadCrumb.btnNavigator.IsChecked = e.NewValue; }));
        }

        #region Events

        private void breadCrumb_internalNavigatorClickChanged(object sender, RoutedPropertyChangedEventArgs<bool> e)
        {
            // The wait cursor is cleared in finally, so it is restored even when the body or a
            // subscriber throws. Such exceptions are caught and go no further.
            Mouse.OverrideCursor = Cursors.Wait;
            try
            {
                // Both branches require ShowTaskbar and a taskbar part. Checked (NewValue true)
                // collapses the taskbar and sets Height to 25, while unchecked shows it and sets
                // 50. When ShowTaskbar is false, only the event is forwarded.
                if (e.NewValue && ShowTaskbar && taskBar != null)
                {
                    taskBar.Visibility = Visibility.Collapsed;
                    this.Height = 25;
                }
                else if (!e.NewValue && ShowTaskbar && taskBar != null)
                {
                    taskBar.Visibility = Visibility.Visible;
                    this.Height = 50;
                }
                // Flushes layout and rendering before subscribers run, so they observe the new
                // size.
                this.Dispatcher.Invoke(DispatcherPriority.Render, EmptyDelegate);
                if (onNavigatorClickChangedHandler != null)
                    onNavigatorClickChangedHandler(this, e);
            }
            catch
            {
            }
            finally
            {
                Mouse.OverrideCursor = null;
            }
        }

        #endregion

        #region Properties

        public bool ShowTaskbar
        {
            get { return (bool)GetValue(ShowTaskbarProperty); }
            set { SetValue(ShowTaskbarProperty, value); }
        }

        public bool HideDocument
        {
            get { return (bool)GetValue(HideDocumentProperty); }
            set { SetValue(HideDocumentProperty, value); }
        }

        public string ServiceId {
            get { return (string)GetValue(ServiceIdProperty); }
            set { SetValue(ServiceIdProperty, value); }
        }

        /// <summary>
        /// Recomputed and stored in _height on each read. It returns 200 while the breadcrumb
        /// reports its taskbar button clicked, and otherwise whatever Commands.GetNavigatorHeight
        /// returns.
        /// </summary>
        public double NavigatorHeight
        {
            get {
              if (this.breadCrumb != null && this.breadCrumb.IsTaskBarButtonClicked)
              {
                _height = 200;
              }
              else
              {
                  _height = Commands.Commands.GetNavigatorHeight();
              }
              return _height;
            }
        }

        public System.Windows.Window ParentWindow {
            get {
                return this._parentWindow;
            }
            set {
                // Stored so that OnApplyTemplate can pass it to a dialog created later. When the
                // dialog already exists, it is updated immediately.
                this._parentWindow = value;
                if (AdminDialog != null)
                    AdminDialog.ParentWindow = value;
            }
        }

        public CALBETOAdminDialog AdminDialog { get; private set; }

        /// <summary>
        /// Reads and writes the breadcrumb's opened-elements toggle, so it needs the template to
        /// have been applied.
        /// </summary>
        public bool IsOpenedElementsShown
        {
            get { return this.breadCrumb.btnOpenedElements.IsChecked.Value; }
            set { this.breadCrumb.btnOpenedElements.IsChecked = value; }
        }

        private static void onServiceIdChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {
            // A null value is ignored, but String.Empty still passes through. The language refresh
            // runs after the repository has received the new id.
            if (e.NewValue != null) {
                CALBETONavigatorView nav = obj as CALBETONavigatorView;
                if (nav.NavModel != null)
                {
                    nav.NavModel.ColumnRepository.ServiceId = e.NewValue.ToString();
                }

                if (nav.NavModel != null) {
                    nav.NavModel.RefreshLanguage();
                }
            }
        }

        public string Context
        {
            get { return (string)GetValue(ContextProperty); }
            set
            {
                // Skips SetValue when the value is equal. A binding writes through SetValue
                // directly and does not pass through this check.
                if (this.Context != value)
                {
                    SetValue(ContextProperty, value);
                }
            }
        }

        public string IconType { get; set; }

        private NavigatorViewModel NavModel { get; set; }

        public bool ViewIsDesktopView { get; set; }

        /// <summary>
        /// Example: changing Context from "a" to "b", with NavModel set and ViewIsDesktopView
        /// false, makes two RegisterWindow calls. The first passes "a" with the true flags that
        /// release a context, and the second passes "b" with false. Both use the same _handle.
        /// </summary>
        private static void OnContextChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {
            if (e.NewValue != null) {
                var newContext = e.NewValue.ToString();

                var oldContext = string.Empty;
                if(e.OldValue != null) {
                    oldContext = e.OldValue.ToString();
                }
                var nav = obj as CALBETONavigatorView;
                if (nav.breadCrumb != null)
                {
                        nav.breadCrumb.Context = newContext;
                }
                // No release call is made for the first context, because the old value is empty.
                // Nothing is registered at all until the template has supplied NavModel.
                if (oldContext != string.Empty && nav.NavModel != null)
                    Commands.Commands.RegisterWindow(nav.NavModel.ColumnRepository.ServiceGateway, oldContext,nav._handle, true, nav.HideDocument, nav.IconType, true);

                var list = NavigatorViewModel.GetPathFromUrl(nav.Context).Split(new char[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
                // Desktop views skip the new registration, although the old context is still
                // released above.
                if (nav.NavModel != null && !nav.ViewIsDesktopView)
                    Commands.Commands.RegisterWindow(nav.NavModel.ColumnRepository.ServiceGateway, nav.Context,nav._handle, false, nav.HideDocument, nav.IconType, false);
            }
        }

        private static void OnTaskbarChanged(object obj, DependencyPropertyChangedEventArgs e)
        {
            CALBETONavigatorView nav = obj as CALBETONavigatorView;
            // This does nothing before the template has supplied a taskbar. Otherwise it applies
            // the same 50/25 height pair as the breadcrumb handler, depending on visibility.
            if (nav.taskBar != null) {
                if ((bool)e.NewValue) {
                    nav.taskBar.Visibility = Visibility.Visible;
                    nav.Height = 50;
                }
                else {
                    nav.taskBar.Visibility = Visibility.Collapsed;
                    nav.Height = 25;
                }
                
                // Forces the new height and visibility to render before the callback returns.
                nav.Dispatcher.Invoke(DispatcherPriority.Render, EmptyDelegate);
            }
        }

        #endregion

        #region Methods
        public void ShowDesktop()
        {
            // Does nothing until the template has supplied NavModel.
            if (this.NavModel != null)
            {
                this.NavModel.ShowDesktop();
            }
        }

        public bool TestConnection()
        {
            // Asks the repository's service gateway whether the data provider at the default URL
            // responds.
            return Commands.Commands.CheckDataProvider(this.NavModel.ColumnRepository.ServiceGateway, Common.Constants.DEFAULT_URL);
        }

        public  void DeregisterWindow()
        {
            // Uses the same true flag as the release call in OnContextChanged, but passes an empty
            // icon type and false as the last argument. Nothing is sent while Context is empty.
            if (Context != String.Empty)
                Commands.Commands.RegisterWindow(this.NavModel.ColumnRepository.ServiceGateway, Context, _handle, true, this.HideDocument, string.Empty, false);
        }

        #endregion

        #region Public Variables
        
        /// <summary>
        /// Represents the main navigator control.
        /// </summary>
        public CALBETONavigatorBreadCrumb breadCrumb;
        private CALBETONavigatorTaskBar taskBar;

        /// <summary>
        /// Represents the window navigator is linked with
        /// </summary>
        private System.Windows.Window _parentWindow;

        /// <summary>
        /// Returns null until OnApplyTemplate has taken NavModel from the breadcrumb.
        /// </summary>
        public ColumnRepository ColumnRepository
        {
            get { return (NavModel != null) ? NavModel.ColumnRepository : null; }
        }

        #endregion

    }
}
