/*
 * Base view model for a docked container. It tracks whether the container is visible, active or
 * closed, and derives add, read, edit and delete rights from PermissionGuid through the client
 * principal. Besides the two messengers passed to the base class, it owns a third, dock-container
 * messenger. Subclasses hook into that messenger through the Register and Unregister methods,
 * which the property setter calls whenever the instance is swapped. On the module messenger it
 * answers SaveLayoutSettingsMessage by asking its own messenger for grid settings and appending
 * them to the shared message.
 */
using QuariNex.Platform.Client.Common;
using QuariNex.Platform.Client.Core;
namespace QuariNex.Platform.Client.ViewModels {
    public class ContainerViewModelBase : ControlViewModelBase {
        private bool _bIsVisible = true;
        private bool _bCanEdit = true;
        private bool _bCanDelete = true;
        private bool _bCanAdd = true;
        private bool _bCanRead = true;
        private string _permissionGuid = string.Empty;
        private bool _bIsActive;
        private bool _bIsClosed;
        private IMessenger _dockContainerMessengerInstance;

        /// <summary>
        /// The default constructor gives the view model a private new Messenger, and the next
        /// constructor pairs that with Messenger.Default as the module messenger.
        /// </summary>
        public ContainerViewModelBase()
            : this(new Messenger()) {
        }

        public ContainerViewModelBase(IMessenger messenger)
            : this(messenger, Messenger.Default) {
        }

        public ContainerViewModelBase(IMessenger messenger, IMessenger moduleMessenger) :
            base(messenger, moduleMessenger) {
            // Assigning through the property runs RegisterDockContainerMessengerInstance. For a
            // subclass override, this happens before the subclass constructor body has run.
            this.DockContainerMessengerInstance = new Messenger();
        }

        [NoIsDirty]
        public IMessenger DockContainerMessengerInstance {
            get {
                return _dockContainerMessengerInstance;
            }
            // The old messenger is unregistered while the field still refers to it. Only then is
            // the new one stored and registered, so handlers never stay attached to a replaced
            // instance.
            set {
                if (_dockContainerMessengerInstance != null)
                    UnregisterDockContainerMessengerInstance();
                _dockContainerMessengerInstance = value;
                if (_dockContainerMessengerInstance != null)
                    RegisterDockContainerMessengerInstance();
                RaisePropertyChanged(() => DockContainerMessengerInstance);
            }
        }

        /// <summary>
        /// The name is read from whichever handler on the dock messenger fills the message. With no
        /// messenger or no handler, the value is whatever the message carries unfilled.
        /// </summary>
        public string DisplayName {
            get {
                var msg = new GetDisplayNameMessage();
                if (DockContainerMessengerInstance != null)
                    DockContainerMessengerInstance.Send(msg);
                return msg.DisplayName;
            }
        }

        [NoIsDirty]
        public string PermissionGuid {
            get {
                return _permissionGuid;
            }
            set {
                if (SetValue(ref _permissionGuid, value, "PermissionGuid"))
                    RaisePropertyChanged(() => PermissionGuid);
            }
        }

        /// <summary>
        /// When PermissionGuid is set, the principal is asked on every read and the answer is
        /// stored in _bCanAdd. When it is empty, the last stored answer is returned, which starts
        /// as true. Setting a GUID that grants no create right and then clearing it leaves CanAdd
        /// false. CanRead, CanDelete and CanEdit follow the same rule.
        /// </summary>
        [NoIsDirty]
        public virtual bool CanAdd {
            get {
                if (!string.IsNullOrEmpty(PermissionGuid)) {
                    _bCanAdd = ClientEnvironment.Instance.Principal.HasCreatePermission(PermissionGuid);
                }
                return _bCanAdd;
            }
        }

        [NoIsDirty]
        public virtual bool CanRead {
            get {
                if (!string.IsNullOrEmpty(PermissionGuid)) {
                    _bCanRead = ClientEnvironment.Instance.Principal.HasReadPermission(PermissionGuid);
                }
                return _bCanRead;
            }
        }

        [NoIsDirty]
        public virtual bool CanDelete {
            get {
                if (!string.IsNullOrEmpty(PermissionGuid)) {
                    _bCanDelete = ClientEnvironment.Instance.Principal.HasDeletePermission(PermissionGuid);
                }
                return _bCanDelete;
            }
        }

        [NoIsDirty]
        public virtual bool CanEdit {
            get {
                if (!string.IsNullOrEmpty(PermissionGuid)) {
                    _bCanEdit = ClientEnvironment.Instance.Principal.HasWritePermission(PermissionGuid);
                }
                return _bCanEdit;
            }
        }

        [NoIsDirty]
        public virtual bool IsActive {
            get {
                return _bIsActive;
            }
            set {
                // IsActiveMessage is sent only when SetValue returns true, so assigning the same
                // value twice notifies the dock messenger once.
                if (SetValue(ref _bIsActive, value, "IsActive")) {
                    if (DockContainerMessengerInstance != null)
                        DockContainerMessengerInstance.Send(new IsActiveMessage(_bIsActive));
                }
            }
        }

        [NoIsDirty]
        public virtual bool IsVisible {
            get {
                return _bIsVisible;
            }
            set {
                SetValue(ref _bIsVisible, value, "IsVisible");
            }
        }

        [NoIsDirty]
        public virtual bool IsClosed {
            get {
                return _bIsClosed;
            }
            set {
                SetValue(ref _bIsClosed, value, "IsClosed");
            }
        }

        protected virtual void UnregisterDockContainerMessengerInstance() {

        }

        protected virtual void RegisterDockContainerMessengerInstance() {

        }

        /// <summary>
        /// The dock messenger hook runs before base cleanup, while the base class resources are
        /// still available.
        /// </summary>
        protected override void ReleaseManagedResources() {
            this.UnregisterDockContainerMessengerInstance();
            base.ReleaseManagedResources();
        }

        protected override void UnregisterModuleMessengerInstance() {
            base.UnregisterModuleMessengerInstance();

            if (this.ModuleMessengerInstance != null)
                this.ModuleMessengerInstance.Unregister<SaveLayoutSettingsMessage>(this, OnSaveLayoutSettingsMessage);
        }

        protected override void RegisterModuleMessengerInstance() {
            base.RegisterModuleMessengerInstance();

            if (this.ModuleMessengerInstance != null)
                this.ModuleMessengerInstance.Register<SaveLayoutSettingsMessage>(this, OnSaveLayoutSettingsMessage);
        }

        /// <summary>
        /// Only visible containers contribute. Each one has its own messenger's receivers fill a
        /// SaveGridSettingsMessage and adds the result to obj.Settings with +=. When several
        /// containers get the same module message, their parts accumulate in handler order.
        /// </summary>
        private void OnSaveLayoutSettingsMessage(SaveLayoutSettingsMessage obj) {
            if (MessengerInstance != null && this.IsVisible) {
                var msg = new SaveGridSettingsMessage();
                this.MessengerInstance.Send<SaveGridSettingsMessage>(msg);
                obj.Settings += msg.Settings;
            }
        }

        public virtual void OnClosed() {
        }

        public virtual void OnActivated() {
        }

        /// <summary>
        /// Returns false by default; subclasses override to give a different answer.
        /// </summary>
        public virtual bool OnActivating() {
            return false;
        }

        public virtual void OnExecute(ExecuteMessage msg) {

        }

        public virtual void OnCanExecute(CanExecuteMessage msg) {

        }
    }
}
