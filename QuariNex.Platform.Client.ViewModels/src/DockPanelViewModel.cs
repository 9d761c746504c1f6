/*
 * Wraps a docked content view for the docking layout and keeps the view's activity and visibility
 * in step with the panel. Assigning Content checks the view's data context and then adopts the
 * content's dock container messenger. The messenger setter moves the message subscriptions from
 * the old messenger to the new one, so the panel answers IsActiveMessage and GetDisplayNameMessage
 * on the messenger of its current content. Disposal unregisters those handlers, and IsActive and
 * IsVisible are pushed down to Content whenever they are set.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Baml2006;
using QuariNex.Platform.Client.Common;
using QuariNex.Platform.Client.Core;

namespace QuariNex.Platform.Client.ViewModels
{
    /// <summary>
    /// Визуальный элемент окна, содержимое отображается в AvalDOck.
    /// </summary>
    public class DockPanelViewModel : ViewModelBase, ISourceItem
    {
        private IMessenger _dockContainerMessengerInstance;
        private Guid _id;
        private bool _isActive;
        private string _displayName;
        private IContainerView _content;
        private bool _isVisible = true;

        public DockPanelViewModel()
        {
        }

        /// <summary>
        /// The attribute keeps this property out of dirty tracking. The setter unregisters while
        /// the property still returns the old messenger, then stores the new one and registers on
        /// it, so handlers do not stay on a replaced messenger. Setting null only unregisters.
        /// </summary>
        [NoIsDirty]
        internal IMessenger DockContainerMessengerInstance
        {
            get
            {
                return _dockContainerMessengerInstance;
            }

            set
            {
                if (_dockContainerMessengerInstance != null)
                {
                    UnregisterDockContainerMessengerInstance();
                }

                _dockContainerMessengerInstance = value;

                if (_dockContainerMessengerInstance != null)
                {
                    RegisterDockContainerMessengerInstance();
                }

                RaisePropertyChanged(() => DockContainerMessengerInstance);
            }
        }

        /// <summary>
        /// Признак активности.
        /// </summary>
        public bool IsActive
        {
            get
            {
                return _isActive;
            }

            set
            {
                // The value is forwarded to Content even when SetValue reports no change, so every
                // assignment resynchronises the content, including assignments that arrive through
                // OnIsActiveMessage.
                SetValue(ref _isActive, value, "IsActive");

                if (Content != null)
                {
                    Content.IsActive = value;
                }
            }
        }

        /// <summary>
        /// Имя визуального элемента.
        /// </summary>
        public string DisplayName
        {
            get
            {
                return _displayName;
            }

            set
            {
                SetValue(ref _displayName, value, "DisplayName");
            }
        }

        /// <summary>
        /// Содержимое анкерной панели.
        /// </summary>
        public IContainerView Content
        {
            get
            {
                return _content;
            }

            set
            {
                // A view with no data context is accepted, and only a data context of another type
                // is rejected. The exception is thrown before anything is stored, so the current
                // content and messenger stay as they were.
                if (value != null && value.DataContext != null && !(value.DataContext is ContainerViewModelBase))
                {
                    throw new ArgumentException("View model is not from type ContainerViewModelBase");
                }

                // The messenger is swapped only when SetValue reports a change, so assigning the
                // same view again keeps the existing subscriptions.
                if (SetValue(ref _content, value, "Content"))
                {
                    if (_content != null)
                    {
                        DockContainerMessengerInstance = _content.DockContainerMessengerInstance;
                    }
                    else
                    {
                        DockContainerMessengerInstance = null;
                    }
                }
            }
        }

        public Guid Id
        {
            get
            {
                return _id;
            }

            set
            {
                SetValue(ref _id, value, "Id");
            }
        }

        public bool IsVisible
        {
            get
            {
                return _isVisible;
            }

            set
            {
                // As with IsActive, the value reaches Content on every assignment.
                SetValue(ref _isVisible, value, "IsVisible");

                if (Content != null)
                {
                    Content.IsVisible = value;
                }
            }
        }

        protected virtual void UnregisterDockContainerMessengerInstance()
        {
            if (DockContainerMessengerInstance != null)
            {
                DockContainerMessengerInstance.Unregister<IsActiveMessage>(this, OnIsActiveMessage);
                DockContainerMessengerInstance.Unregister<GetDisplayNameMessage>(this, OnGetDisplayName);
            }
        }

        protected virtual void RegisterDockContainerMessengerInstance()
        {
            if (DockContainerMessengerInstance != null)
            {
                DockContainerMessengerInstance.Register<IsActiveMessage>(this, OnIsActiveMessage);
                DockContainerMessengerInstance.Register<GetDisplayNameMessage>(this, OnGetDisplayName);
            }
        }

        /// <summary>
        /// Lets the content side switch this panel's active state through the messenger. The
        /// IsActive setter then passes the value back to Content.
        /// </summary>
        private void OnIsActiveMessage(IsActiveMessage msg)
        {
            IsActive = msg.Content;
        }

        /// <summary>
        /// The reply goes back in the message object itself rather than as a return value.
        /// </summary>
        private void OnGetDisplayName(GetDisplayNameMessage msg)
        {
            msg.DisplayName = DisplayName;
        }
        
        /// <summary>
        /// Unregisters before the base release runs, so the messenger stops calling back into the
        /// released panel.
        /// </summary>
        protected override void ReleaseManagedResources()
        {
            UnregisterDockContainerMessengerInstance();
            base.ReleaseManagedResources();
        }

        #region ISourceItem

        public bool IsNew { get; set; }

        public bool IsDirty { get; set; }

        public bool IsDelete { get; set; }

        #endregion
    }
}
