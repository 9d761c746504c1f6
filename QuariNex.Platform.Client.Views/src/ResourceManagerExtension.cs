/*
 * Lets XAML pull localized text and images from resource managers, and provides the framed base
 * control for screens. The markup extension caches one resource manager per module name, loading
 * that module's localization assembly by a fixed naming pattern the first time, and converts GDI
 * bitmaps to WPF images. The base control styles its template border, binds its active, visible
 * and closed state two-way to a ViewModelBase data context, and registers on a message bus
 * whenever one is assigned. It announces initialization on that bus once both loading and bus
 * assignment have happened, and on disposal it unregisters and disposes a disposable view model.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Resources;
using System.Windows;
using System.Windows.Data;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Markup;

using System.Windows.Resources;
using System.Windows.Controls;
using System.Windows.Media.Effects;

using QuariNex.Platform.Client.Common;
using QuariNex.Platform.Client.Core;
using QuariNex.Platform.Client.ViewModels;

namespace QuariNex.Platform.Client.Views
{
    public abstract class ResourceExtensionBase : MarkupExtension
    {
        /// <summary>
        /// Process-wide cache keyed by module name and shared by every extension instance, so each
        /// localization assembly is loaded and wrapped only once. Entries are never removed.
        /// </summary>
        static readonly Dictionary<string, ResourceManager> _resourceManagers = new Dictionary<string, ResourceManager>();

        protected ResourceExtensionBase() { }

        public string ModuleName { get; set; }
        public string Id { get; set; }

        /// <summary>
        /// Fallback used when ModuleName is null. Derived classes set it in their constructor, as
        /// ResourceExtension does with the platform's own resources.
        /// </summary>
        protected ResourceManager ResourceManager { get; set; }

        /// <summary>
        /// Returns the cached manager for ModuleName or builds one. With ModuleName "AddOn", the
        /// assembly "QuariNex.AddOn.Localization" is loaded and the base name
        /// "QuariNex.AddOn.Localization.Properties.Resources" is used. If Assembly.Load
        /// throws, nothing is cached, so the next lookup tries the load again.
        /// </summary>
        private ResourceManager GetResourceManager()
        {
            if (ModuleName == null)
            {
                throw new ArgumentNullException("Property ModuleName must not be null or empty");
            }

            ResourceManager resourceManager = null;

            if (!_resourceManagers.TryGetValue(ModuleName, out resourceManager))
            {
                string localizationAssemblyName = String.Format("QuariNex.{0}.Localization", ModuleName);
                string resourceName = String.Format("{0}.Properties.Resources", localizationAssemblyName);

                resourceManager = new ResourceManager(resourceName, Assembly.Load(localizationAssemblyName));

                if (resourceManager != null)
                {
                    _resourceManagers[ModuleName] = resourceManager;
                }
            }
            return resourceManager;
        }

        #region IMarkupExtension - Implementation

        /// <summary>
        /// The XAML loader calls this once for each use of the extension. The manager comes from
        /// ModuleName when it is set, otherwise from the ResourceManager property, and GetObject
        /// looks Id up for the current UI culture, giving null when no resource has that name.
        /// </summary>
        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            object obj = null;
            
            // Every failure is swallowed, such as a missing localization assembly, a null Id or a
            // failed image conversion. The method then returns whatever obj held at that point:
            // null, or the raw resource if only the conversion failed.
            try
            {
                ResourceManager resourceManager = (ModuleName == null)
                    ? this.ResourceManager
                    : this.GetResourceManager();

                if (resourceManager != null)
                {
                    obj = resourceManager.GetObject(this.Id);
                    // Images stored in .resx resources come back as System.Drawing.Bitmap, which
                    // WPF cannot display directly. They are therefore copied into a BitmapSource
                    // through a GDI bitmap handle, using the whole image and no palette. Any other
                    // object, such as a string, is returned unchanged.
                    if (obj is System.Drawing.Bitmap){
                        return QuariNex.Controls.ResourceExtension.ToBitmapSource(obj as System.Drawing.Bitmap);
                    }
                }
            }
            catch{}

            return obj;
        }

        #endregion
    }

    #region Class: ResourceExtension

    /// <summary>
    /// Erlaubt die Verwendung der in Resourcen gespeicherten Informationen im XAML.
    /// </summary>
    /// <example>VM C# code: var value = QuariNex.Platform.Localization.Properties.Resources.WhatAValue;
    /// <example>VM C# code: var b = new Resources().WhatAValue; 
    /// 
    /// XAML code:   <Button Content="{Vm:Resource Id=WhatAValue}" />
    /// XAML code:   <Button Content="{Vm:Resource ModuleName=AddOn, Id=WhatAValue}" />
    /// 
    /// </example>
    public class ResourceExtension : ResourceExtensionBase
    {
        /// <summary>
        /// Without a ModuleName this extension reads the platform's shared localization resources.
        /// Setting ModuleName in XAML switches it to the per-module lookup instead.
        /// </summary>
        public ResourceExtension()
        {
            this.ResourceManager = QuariNex.Platform.Localization.Properties.Resources.ResourceManager;
        }
    }
    #endregion

    #region Class: ProcessBarConfig

    /// <summary>
    /// Plain settable holder pairing a collection of steps with the active one. Both are typed as
    /// object, so any collection and item can be assigned.
    /// </summary>
    public class ProcessBarConfig
    {
        public ProcessBarConfig() { }

        public object ItemsSource { get; set; }

        public object ActiveStep { get; set; }
    }

    #endregion

    #region Class: ContainerViewBase

    /// <summary>
    /// Base for framed content panels. Its template must supply a Border named PART_Border for
    /// ShowMargin and ShowBorder to take effect; without one the template still renders, but those
    /// settings are ignored.
    /// </summary>
    [TemplatePart(Name = "PART_Border", Type = typeof(Border))]
    public class ContainerViewBase : ContentControl, IContainerView, IDisposable
    {
        #region Constructor and Destructor

        public ContainerViewBase()
        {
            // Runs on every construction, and the helper only assigns the theme when its name
            // differs from the current one.
            ThemeHelper.SetDefaultTheme();

            // Points WPF at the style keyed by this base type, so derived views that do not set
            // their own key share the same default template.
            this.DefaultStyleKey = typeof(ContainerViewBase);

            // The Loaded event, not the framework's Initialized event, is what marks this view
            // initialized and may trigger the initialization message.
            this.Loaded += OnLoaded;

            this.DataContextChanged += ContainerViewBase_DataContextChanged;
        }

        /// <summary>
        /// The finalizer passes false, so only unmanaged cleanup runs and the view model and
        /// message bus are not touched from the finalizer thread.
        /// </summary>
        ~ContainerViewBase()
        {
            Dispose(false);
        }

        #endregion

        #region Fields

        /// <summary>
        /// Keeps ViewInitializedMessage to at most one send per view, even if Loaded fires again or
        /// the bus is replaced.
        /// </summary>
        private bool _InitializedMessageIsSend;

        /// <summary>
        /// Set on the first Loaded event and never cleared; exposed as IsInitialized.
        /// </summary>
        private bool _IsOnInitialized;

        /// <summary>
        /// Border found in OnApplyTemplate; null when the template lacks PART_Border.
        /// </summary>
        private Border _ViewBorder;

        #endregion

        #region Register Dependency Properties
    
        public static readonly DependencyProperty ExpandCommandProperty = DevExpress.Xpf.Utils.DependencyPropertyManager.Register(
            "ExpandCommand", typeof(RelayCommand), typeof(ContainerViewBase), new PropertyMetadata(null));

        public static readonly DependencyProperty CollapseCommandProperty = DevExpress.Xpf.Utils.DependencyPropertyManager.Register(
            "CollapseCommand", typeof(RelayCommand), typeof(ContainerViewBase), new PropertyMetadata(null));


        public static readonly DependencyProperty ShowExpanderFunctionsProperty = DevExpress.Xpf.Utils.DependencyPropertyManager.Register(
            "ShowExpanderFunctions", typeof(bool), typeof(ContainerViewBase), new PropertyMetadata(false));
  
        public static readonly DependencyProperty PermissionGuidProperty = DevExpress.Xpf.Utils.DependencyPropertyManager.Register(
            "PermissionGuid", typeof(string), typeof(ContainerViewBase), new PropertyMetadata(string.Empty));

        public static readonly DependencyProperty IdleTextProperty = DevExpress.Xpf.Utils.DependencyPropertyManager.Register(
            "IdleText", typeof(string), typeof(ContainerViewBase), new PropertyMetadata(string.Empty));

        /// <summary>
        /// Every change of the bus runs OnMessengerInstanceChanged, which registers the message
        /// handlers on the new value.
        /// </summary>
        public static readonly DependencyProperty MessengerInstanceProperty = DevExpress.Xpf.Utils.DependencyPropertyManager.Register(
          "MessengerInstance", typeof(IMessenger), typeof(ContainerViewBase), new PropertyMetadata(null, OnMessengerInstanceChanged));

        /// <summary>
        /// Changes go to the dock-container hooks, which do nothing unless a derived view overrides
        /// them.
        /// </summary>
        public static readonly DependencyProperty DockContainerMessengerInstanceProperty = DevExpress.Xpf.Utils.DependencyPropertyManager.Register(
          "DockContainerMessengerInstance", typeof(IMessenger), typeof(ContainerViewBase), new PropertyMetadata(null, OnDockContainerMessengerInstanceChanged));

        /// <summary>
        /// ShowMargin and ShowBorder have no change callback and are read only in OnApplyTemplate,
        /// so they must be set before the template is applied to have any effect.
        /// </summary>
        public static readonly DependencyProperty ShowMarginProperty = DevExpress.Xpf.Utils.DependencyPropertyManager.Register(
            "ShowMargin", typeof(bool), typeof(ContainerViewBase), new PropertyMetadata(true));

        public static readonly DependencyProperty ShowBorderProperty = DevExpress.Xpf.Utils.DependencyPropertyManager.Register(
            "ShowBorder", typeof(bool), typeof(ContainerViewBase), new PropertyMetadata(true));

        public static readonly DependencyProperty IsActiveProperty = DevExpress.Xpf.Utils.DependencyPropertyManager.Register(
            "IsActive", typeof(bool), typeof(ContainerViewBase), new PropertyMetadata(false));

        public static readonly DependencyProperty IsClosedProperty = DevExpress.Xpf.Utils.DependencyPropertyManager.Register(
            "IsClosed", typeof(bool), typeof(ContainerViewBase), new PropertyMetadata(false));

        #endregion
     
        #region Public Methodes

        /// <summary>
        /// Applies margin and border each time a template is applied.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            _ViewBorder = GetTemplateChild("PART_Border") as Border;

            if (_ViewBorder != null)
            {
                if (this.ShowMargin)
                {
                    // Left, right and bottom get 10 units, and the top edge stays flush at 0.
                    _ViewBorder.Margin = new Thickness(10, 0, 10, 10);
                }
                else
                {
                    _ViewBorder.Margin = new Thickness(0);
                }

                if (this.ShowBorder)
                {
                    _ViewBorder.BorderThickness = new Thickness(1);
                    _ViewBorder.BorderBrush = BrushHelper.GetBrushFromHexColor("#FFBBBBBB");
                }
                else
                {
                    _ViewBorder.BorderThickness = new Thickness(0);
                }
            }	
        }

        #endregion

        #region IContainerView - Implementation
        // Properties

        public string ExpandText
        {
            get { return QuariNex.Platform.Localization.Properties.Resources.NavBarControl_Expand; }
        }

        public string CollapseText
        {
            get { return QuariNex.Platform.Localization.Properties.Resources.NavBarControl_Collapse; }
        }

        public RelayCommand ExpandCommand
        {
            get { return (RelayCommand)GetValue(ExpandCommandProperty); }
            set { SetValue(ExpandCommandProperty, value); }
        }

        public RelayCommand CollapseCommand
        {
            get { return (RelayCommand)GetValue(CollapseCommandProperty); }
            set { SetValue(CollapseCommandProperty, value); }
        }

        public bool ShowExpanderFunctions
        {
            get { return (bool)GetValue(ShowExpanderFunctionsProperty); }
            set { SetValue(ShowExpanderFunctionsProperty, value); }
        }

        public string PermissionGuid
        {
            get { return (string)GetValue(PermissionGuidProperty); }
            // The value reaches a ContainerViewModelBase data context only when it is set through
            // this CLR setter. Bindings, styles and direct SetValue calls skip the push, and a
            // data context assigned later does not receive the value.
            set 
            {
                SetValue(PermissionGuidProperty, value);
                if (this.DataContext != null && this.DataContext is ContainerViewModelBase)
                {
                    ((ContainerViewModelBase)this.DataContext).PermissionGuid = value;
                }
            }
        }

        public string IdleText
        {
            get { return (string)GetValue(IdleTextProperty); }
            set { SetValue(IdleTextProperty, value); }
        }

        public IMessenger MessengerInstance
        {
            get { return (IMessenger)GetValue(MessengerInstanceProperty); }
            set { SetValue(MessengerInstanceProperty, value); }
        }
    
        public IMessenger DockContainerMessengerInstance
        {
            get { return (IMessenger)GetValue(DockContainerMessengerInstanceProperty); }
            set { SetValue(DockContainerMessengerInstanceProperty, value); }
        }
    
        public bool ShowMargin
        {
            get { return (bool)GetValue(ShowMarginProperty); }
            set { SetValue(ShowMarginProperty, value); }
        }

        public bool ShowBorder
        {
            get { return (bool)GetValue(ShowBorderProperty); }
            set { SetValue(ShowBorderProperty, value); }
        }

        public bool IsActive
        {
            get { return (bool)GetValue(IsActiveProperty); }
            set { SetValue(IsActiveProperty, value); }
        }

        public new bool IsVisible
        {
            get { return (bool)GetValue(UIElement.IsVisibleProperty); }
            set { SetValue(UIElement.VisibilityProperty, value ? Visibility.Visible : Visibility.Collapsed); }
        }

        public bool IsClosed
        {
            get { return (bool)GetValue(IsClosedProperty); }
            set { SetValue(IsClosedProperty, value); }
        }

        /// <summary>
        /// True once Loaded has fired, not when framework initialization ends. Code holding a
        /// FrameworkElement reference reads the framework's own IsInitialized instead of this one.
        /// </summary>
        public bool IsInitialized
        {
            get { return _IsOnInitialized;}
        }
        #endregion

        #region DependencyPropertyChanged

        /// <summary>
        /// Registers the BindingMessage handler whenever a non-null bus is assigned.
        /// </summary>
        protected static void OnMessengerInstanceChanged(DependencyObject dObject, DependencyPropertyChangedEventArgs e)
        {
            ContainerViewBase ContainerView = (ContainerViewBase)dObject;

            if (e.OldValue != null)
            {
                ((IMessenger)e.OldValue).Unregister<BindingMessage>(ContainerView, ContainerView.SetBinding);
                ContainerView.UnRegisterMessages();
            }

            if (e.NewValue != null)
            {
                ContainerView.RegisterMessages();

                // Covers the case where Loaded fired while no bus was set: OnInitialized could not
                // send then, so the message goes out here as soon as a bus arrives.
                if (!ContainerView._InitializedMessageIsSend && ContainerView.IsInitialized)
                {
                    ContainerView.MessengerInstance.Send(new ViewInitializedMessage());
                    ContainerView._InitializedMessageIsSend = true;
                }
            }
        }

        protected static void OnDockContainerMessengerInstanceChanged(DependencyObject dObject, DependencyPropertyChangedEventArgs e)
        {
            ContainerViewBase containerView = (ContainerViewBase)dObject;

            if (e.OldValue != null)
            {
                containerView.UnRegisterDockContainerMessages();

            }

            if (e.NewValue != null)
            {
                containerView.RegisterDockContainerMessages();
            }
        }

        #endregion

        #region EventHandlers

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            this.OnInitialized();
        }

        /// <summary>
        /// Runs on every data context change. A null data context, or one that is not a
        /// ViewModelBase, leaves the previous bindings pointing at the old view model.
        /// </summary>
        private void ContainerViewBase_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (this.DataContext != null)
            {
                var viewModel = this.DataContext as ViewModelBase;
                if (viewModel != null)
                {
                    // The view's IdleText is only a default: it is copied when the view model has
                    // none, so a view model value always wins.
                    if (!string.IsNullOrEmpty(this.IdleText) && string.IsNullOrEmpty(viewModel.IdleText))
                    {
                        viewModel.IdleText = IdleText;
                    }
                    // Source is set explicitly, so these bindings follow this view model object
                    // rather than the DataContext. Only a new ViewModelBase rebinds them, and
                    // TwoWay lets either side change the active, visible and closed state.
                    Binding b = new Binding();
                    b.Source = viewModel;
                    b.Path = new PropertyPath("IsActive");
                    b.Mode = BindingMode.TwoWay;
                    this.SetBinding(ContainerViewBase.IsActiveProperty, b);

                    Binding b1 = new Binding();
                    b1.Source = viewModel;
                    b1.Path = new PropertyPath("IsVisible");
                    b1.Mode = BindingMode.TwoWay;
                    b1.Converter = new BooleanToVisibilityConverter();
                    this.SetBinding(UIElement.VisibilityProperty, b1);

                    Binding b2 = new Binding();
                    b2.Source = viewModel;
                    b2.Path = new PropertyPath("IsClosed");
                    b2.Mode = BindingMode.TwoWay;
                    this.SetBinding(ContainerViewBase.IsClosedProperty, b2);
                }
            }
        }

        #endregion

        #region Protected methodes

        /// <summary>
        /// Derived views that override this must call the base version, or IsInitialized stays
        /// false and the initialization message is never sent from here.
        /// </summary>
        protected virtual void OnInitialized()
        {
            _IsOnInitialized = true;

            if (!_InitializedMessageIsSend && MessengerInstance != null)
            {
                MessengerInstance.Send(new ViewInitializedMessage());
                _InitializedMessageIsSend = true;
            }
        }

        protected virtual void RegisterMessages()
        {
            if (MessengerInstance != null)
            {
               // The view itself is the recipient, so Unregister with the same recipient and
               // handler removes exactly this registration. Incoming messages go to the virtual
               // SetBinding hook.
               MessengerInstance.Register<BindingMessage>(this, SetBinding);
            }
        }

        protected virtual void UnRegisterMessages()
        {
            if (MessengerInstance != null)
            {
                MessengerInstance.Unregister<BindingMessage>(this, SetBinding);
            }
        }

        protected virtual void RegisterDockContainerMessages()
        {
        }

        protected virtual void UnRegisterDockContainerMessages()
        {
        }

        /// <summary>
        /// Empty hook for BindingMessage. Derived views override it to act on messages from the
        /// bus.
        /// </summary>
        protected virtual void SetBinding(BindingMessage bindingMessage)
        {
        }

        #endregion

        #region IDispose - Implementation

        /// <summary>
        /// Führt in der verwalteten oder nicht verwalteten Ressource anwendungsdefinierte Aufgaben zum Freigeben,
        /// Zurückgeben oder Zurücksetzen von nicht verwalteten Ressourcen aus.
        /// </summary>
        public void Dispose()
        {
            // Suppressing finalization after managed cleanup stops the finalizer from running
            // Dispose(false) again later.
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Führt in der verwalteten oder nicht verwalteten Ressource anwendungsdefinierte Aufgaben zum Freigeben,
        /// Zurückgeben oder Zurücksetzen von nicht verwalteten Ressourcen aus.
        /// </summary>
        /// <param name="disposing">True wenn Aufgaben zum Freigeben, Zurückgeben oder Zurücksetzen von verwalteten Ressourcen ausgeführt werden sollen.</param>
        protected virtual void Dispose(bool disposing)
        {
            // disposing is false only on the finalizer path.
            if (disposing)
            {
                this.ReleaseManagedResources();
            }
            this.ReleaseUnmanagedResources();
        }

        /// <summary>
        /// Freigeben, Zurückgeben oder Zurücksetzen von verwalteten Ressourcen
        /// </summary>
        protected virtual void ReleaseManagedResources()
        {
            // Unhooks Loaded so a disposed view no longer runs OnInitialized if it is shown again,
            // then drops both sets of bus registrations.
            this.Loaded -= OnLoaded;
            UnRegisterDockContainerMessages();
            UnRegisterMessages();

            // A disposable data context is treated as owned by the view: it is disposed and then
            // cleared, so a second Dispose finds null and does not dispose it again. Clearing it
            // raises DataContextChanged, which does nothing for null.
            if (this.DataContext != null && this.DataContext is IDisposable)
            {
                (this.DataContext as IDisposable).Dispose();
                this.DataContext = null;
            }
        }

        /// <summary>
        /// Freigeben, Zurückgeben oder Zurücksetzen von nicht verwalteten Ressourcen
        /// </summary>
        protected virtual void ReleaseUnmanagedResources()
        {
        }
        #endregion

    }
    #endregion
}
