/*
 * Base view model on MvvmLight's ViewModelBase that keeps two messengers: the view's own, stored
 * in the base class, and a module messenger that falls back to Common.Messenger.Default. Replacing
 * either one first calls the matching virtual Unregister hook and then the Register hook, so
 * derived classes attach and detach their subscriptions there, and Dispose calls both Unregister
 * hooks again. Message boxes and exceptions are sent over the module messenger, and every
 * PropertyChanged raise goes through DispatcherHelper.CheckBeginInvokeOnUI.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq.Expressions;
using System.Windows.Input;
using ICommand = System.Windows.Input.ICommand;
using QuariNex.Platform.Client.Common;
using QuariNex.Platform.Client.Core;
using QuariNex.Platform.Core;
using IModel = QuariNex.Platform.Client.Core.IModel;
using QuariNex.Platform.Common;

namespace QuariNex.Platform.Client.ViewModels
{
    public class ViewModelBase : GalaSoft.MvvmLight.ViewModelBase, IViewModel, INotifyPropertyChanging
    {
        #region Private fields

        /// <summary>
        /// Null until a module messenger is set. The getter then returns Common.Messenger.Default,
        /// but the setter's unregister step checks this field, so the default messenger is not
        /// unregistered when it was never assigned explicitly.
        /// </summary>
        private IMessenger _moduleMessengerInstance;


        private ILookupLoader _lookupLoaderInstance;

        private bool _isLoading; 
        #endregion

        #region Constructors

        /// <summary>
        /// The other constructors chain to this one, so DispatcherHelper is initialized before any
        /// messenger setter runs.
        /// </summary>
        public ViewModelBase()
        {
            DispatcherHelper.Initialize();
        }

        /// <summary>
        /// Unlike the parameterless constructor, this stores Common.Messenger.Default explicitly,
        /// so RegisterModuleMessengerInstance runs for it.
        /// </summary>
        public ViewModelBase(IMessenger messenger)
            : this(messenger, Common.Messenger.Default)
        {

        }

        /// <summary>
        /// The messenger setters call the virtual Register hooks from here, so an override runs
        /// before the derived constructor body and must not rely on fields set in that body.
        /// </summary>
        public ViewModelBase(IMessenger messenger, IMessenger moduleMessenger) : this()
        {
            MessengerInstance = messenger;
            ModuleMessengerInstance = moduleMessenger;
        }

        /// <summary>
        /// Runs only when Dispose did not suppress finalization; Dispose(false) skips the managed
        /// release and only calls ReleaseUnmanagedResources.
        /// </summary>
        ~ViewModelBase()
        {
            Dispose(false);
        }

        #endregion

        #region Public Properties

        [NoIsDirty]
        new public IMessenger MessengerInstance
        {
            // The base stores MvvmLight's messenger type; a stored messenger that is not this
            // IMessenger reads as null here and is not unregistered by the setter.
            get { return base.MessengerInstance as IMessenger; }
            set
            {
                if (base.MessengerInstance != null
                    && base.MessengerInstance is IMessenger)
                {
                    // This hook runs while the old messenger is still stored, and
                    // RegisterMessengerInstance below runs after the new one is stored, so each
                    // hook sees the messenger meant for it.
                    UnregisterMessengerInstance();
                }
                base.MessengerInstance = value;

                if (base.MessengerInstance != null)
                {
                    RegisterMessengerInstance();
                }

                // Raised even when the same messenger is assigned again, and that assignment also
                // reruns the unregister and register hooks.
                RaisePropertyChanged(() => MessengerInstance);
            }
        }

        [NoIsDirty]
        public virtual bool IsLoading
        {
            get { return _isLoading; }
            set
            {
                // No equality check: each assignment raises PropertyChanged, even when the value
                // is unchanged.
                _isLoading = value;
                RaisePropertyChanged(() => IsLoading);
            }
        }

        private string _idleText;

        [NoIsDirty]
        public string IdleText
        {
            get { return _idleText; }
            set
            {
                if (_idleText != value)
                {
                    _idleText = value;
                    RaisePropertyChanged(() => IdleText);
                }
            }
        }

        private bool _showIdleText;

        [NoIsDirty]
        public bool ShowIdleText
        {
            get { return _showIdleText; }
            set
            {
                if (_showIdleText != value)
                {
                    _showIdleText = value;
                    RaisePropertyChanged(() => ShowIdleText);
                }
            }
        }

        [NoIsDirty]
        public virtual IMessenger ModuleMessengerInstance
        {
            get
            {
                return _moduleMessengerInstance ?? Common.Messenger.Default;
            }
            set
            {
                // Setting null runs only the unregister hook; the getter then falls back to the
                // default messenger without registering on it.
                if (_moduleMessengerInstance != null)
                {
                    UnregisterModuleMessengerInstance();
                }

                _moduleMessengerInstance = value;

                if (_moduleMessengerInstance != null)
                {
                    RegisterModuleMessengerInstance();
                }

                RaisePropertyChanged(() => ModuleMessengerInstance);
            }
        }

        [NoIsDirty]
        public ILookupLoader LookupLoaderInstance
        {
            get
            {
                return _lookupLoaderInstance;
            }
            set
            {
                if (_lookupLoaderInstance != value)
                {
                    _lookupLoaderInstance = value;
                    RaisePropertyChanged(() => LookupLoaderInstance);
                }
            }
        }

        #endregion

        #region Public interface

        public virtual void Assign(IViewModel item)
        {
            var viewModelBase = item as ViewModelBase;
            // Each setter below unregisters from this view model's current messenger and registers
            // on the copied one. ModuleMessengerInstance is copied through its getter, so a source
            // still on the default messenger makes this view model store Common.Messenger.Default
            // explicitly. Items that are not a ViewModelBase are ignored.
            if (viewModelBase != null)
            {
                MessengerInstance = viewModelBase.MessengerInstance;
                IsLoading = viewModelBase.IsLoading;
                LookupLoaderInstance = viewModelBase.LookupLoaderInstance;
                ModuleMessengerInstance = viewModelBase.ModuleMessengerInstance;
            }
        }

        public T GetLookupLoaderInstance<T>() where T:ILookupLoader
        {
           // Plain cast: a loader of another type throws InvalidCastException, and a null loader
           // gives null for a reference type T.
           return (T)LookupLoaderInstance;
        }

        public DialogResult ShowMessagesBox(string dialogContent, DialogTypes dialogType, DialogButtons buttons)
        {
            var msg = new MessageDialogMessage
                          {
                              Content = dialogContent,
                              DialogType = dialogType,
                              Buttons = buttons
                          };

            // dialogs on child screens (e.g. taskbar button) need to be rendered by the module of screen container
            ModuleMessengerInstance.Send(msg);
            // Read as soon as Send returns, so the result is only what a recipient wrote into the
            // message by then, otherwise the message's default.
            return msg.DialogResult;
        }

        public void ShowException(string message, Exception exception)
        {
            var msg = new ExceptionDialogMessage
                          {
                              Message = message,
                              Exception = exception
                          };

            // dialogs on child screens (e.g. taskbar button) need to be rendered by the module of screen container
            ModuleMessengerInstance.Send(msg);
        }

        public void ShowException(Exception exception)
        {
            // A null exception is ignored and nothing is sent.
            if (exception != null)
            {
                var msg = new ExceptionDialogMessage
                              {
                                  Message = exception.Message,
                                  Exception = exception
                              };
                // dialogs on child screens (e.g. taskbar button) need to be rendered by the module of screen container
                ModuleMessengerInstance.Send(msg);
            }
        }

        /// <summary>
        /// Sendet eine BindingMessage mit dem übergebenen Wert und Schlüssel über den Messenger (auf dem UI-Thread)
        /// </summary>
        /// <param name="key">wird für das Unterscheiden von Bindings gebraucht, z.B. für den Managed im Managed-External Binding</param>
        public void SetBinding(bool setBinding, string key)
        {
            DispatcherHelper.CheckInvokeOnUI(() =>
                                                 {
                                                     var bindingMessage = new BindingMessage(setBinding)
                                                                              {
                                                                                  Key = key
                                                                              };
                                                     MessengerInstance.Send(bindingMessage);
                                                 });
        }

        /// <summary>
        /// Sendet eine BindingMessage mit dem übergebenen Wert über den Messenger (auf dem UI-Thread)
        /// </summary>
        public void SetBinding(bool setBinding)
        {
            // Same as the keyed overload, but the message keeps its default Key.
            DispatcherHelper.CheckInvokeOnUI(() =>
                                                 {
                                                    var bindingMessage = new BindingMessage(setBinding);
                                                    MessengerInstance.Send(bindingMessage);   
                                                 });
        }

        /// <summary>
        /// Equals(object, object) decides whether anything changed, so two nulls count as equal and
        /// value types are compared boxed. On a change each listed name is raised in the given
        /// order and true is returned. For example, SetValue(ref _count, 5, "Count", "Total")
        /// raises Count and then Total. Without names the field is only assigned.
        /// </summary>
        protected virtual bool SetValue<T>(ref T target, T value, params string[] changedProperties)
        {
            if (Equals(target, value))
            {
                return false;
            }

            target = value;

            foreach (string changedProperty in changedProperties)
            {
                RaisePropertyChanged(changedProperty);
            }

            return true;
        }

        #endregion

        #region New registry methods

        /// <summary>
        /// The four hooks are empty here; derived classes subscribe and unsubscribe in them. Both
        /// messenger setters call them, and ReleaseManagedResources calls the two unregister hooks.
        /// </summary>
        protected virtual void UnregisterModuleMessengerInstance()
        {
        }

        protected virtual void RegisterModuleMessengerInstance()
        {
        }

        protected virtual void RegisterMessengerInstance()
        {
        }

        protected virtual void UnregisterMessengerInstance()
        {
        }

        #endregion

        #region Overrides of ObservableObject

        // MvvmLight 5 dropped PropertyChanging from ObservableObject; the items (ISourceItem) still raise it
        public event PropertyChangingEventHandler PropertyChanging;

        protected virtual void RaisePropertyChanging<T>(Expression<Func<T>> propertyExpression)
        {
            // Unlike PropertyChanged, this event is not passed to the dispatcher helper; handlers
            // run on the calling thread. GetPropertyName comes from MvvmLight's ObservableObject.
            var handler = PropertyChanging;
            if (handler != null)
            {
                handler(this, new PropertyChangingEventArgs(GetPropertyName(propertyExpression)));
            }
        }

        public override void RaisePropertyChanged<T>(string propertyName, T oldValue, T newValue, bool broadcast)
        {
            // This override and the three below hand the base raise to
            // DispatcherHelper.CheckBeginInvokeOnUI, so handlers may run after the setter has
            // returned, even for a change made on a worker thread.
            DispatcherHelper.CheckBeginInvokeOnUI(() => base.RaisePropertyChanged(propertyName, oldValue, newValue, broadcast));
        }

        public override void RaisePropertyChanged<T>(Expression<System.Func<T>> propertyExpression, T oldValue, T newValue, bool broadcast)
        {
            DispatcherHelper.CheckBeginInvokeOnUI(() => base.RaisePropertyChanged(propertyExpression, oldValue, newValue, broadcast));
        }

        public override void RaisePropertyChanged(string propertyName)
        {
            DispatcherHelper.CheckBeginInvokeOnUI(() => base.RaisePropertyChanged(propertyName));
        }

        public override void RaisePropertyChanged<T>(Expression<Func<T>> propertyExpression)
        {
            DispatcherHelper.CheckBeginInvokeOnUI(() => base.RaisePropertyChanged(propertyExpression));
        }

        #endregion

        #region IViewModel interface

        /// <summary>
        /// Calls to this method and the next three are left out of any build whose calling code
        /// does not define SILVERLIGHT, so overrides only run in such builds.
        /// </summary>
        [Conditional("SILVERLIGHT")]
        protected virtual void RaiseCommands()
        {

        }

        [Conditional("SILVERLIGHT")]
        public virtual void RegisterCommands()
        {

        }

        [Conditional("SILVERLIGHT")]
        public virtual void RegisterCommand(ICommand command)
        {
        }

        [Conditional("SILVERLIGHT")]
        public virtual void UnRegisterCommand(ICommand command)
        {
        }

        public void Dispose()
        {
            // ViewModelLifetimeHelper decides whether this instance may be released; when it
            // refuses, nothing is released and finalization stays active.
            if (ViewModelLifetimeHelper.ReleaseViewModel(this))
            {
                Dispose(true);

                GC.SuppressFinalize(this);
            }
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                // dispose managed resources

                ReleaseManagedResources();
            }

            // Runs on both paths, after the managed release when disposing.
            ReleaseUnmanagedResources();
        }

        protected virtual void ReleaseManagedResources()
        {
            // The messenger fields keep their values; only the subscriptions made in the hooks are
            // undone.
            UnregisterMessengerInstance();
            UnregisterModuleMessengerInstance();
        }

        protected virtual void ReleaseUnmanagedResources()
        {
           
        } 
        #endregion

    }
}
