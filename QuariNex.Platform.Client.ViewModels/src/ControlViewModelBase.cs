/*
 * View model base that wires two messengers. The instance messenger delivers
 * ViewInitializedMessage to the virtual ViewInitialized hook, and RaiseViewModelInitialized
 * announces this instance on the module messenger. Without arguments a new Messenger is created,
 * and with one argument Common.Messenger.Default becomes the module messenger. Both overrides call
 * the base method first.
 */
using QuariNex.Platform.Client.Common;
using QuariNex.Platform.Client.Core;

namespace QuariNex.Platform.Client.ViewModels
{
    public class ControlViewModelBase : ViewModelBase
    {
        public ControlViewModelBase()
            : this(new Messenger())
        { }
        
        public ControlViewModelBase(IMessenger messenger)
            : this(messenger, Common.Messenger.Default)
        {}

        public ControlViewModelBase(IMessenger messenger, IMessenger moduleMessenger) : base(messenger, moduleMessenger)
        {

        }

        protected override void RegisterMessengerInstance()
        {
            base.RegisterMessengerInstance();
            // With no instance messenger nothing is registered, so ViewInitialized never runs.
            if(MessengerInstance != null)
            {
                MessengerInstance.Register<ViewInitializedMessage>(this, OnViewInitialized);
            }
        }

        protected override void UnregisterMessengerInstance()
        {
            base.UnregisterMessengerInstance();
            if (MessengerInstance != null)
            {
                // Removes the same handler added in RegisterMessengerInstance, ending delivery of
                // ViewInitializedMessage.
                MessengerInstance.Unregister<ViewInitializedMessage>(this, OnViewInitialized);
            }
        }

        /// <summary>
        /// Template method implementation that will be invoked if the view,
        /// that is associated to this view model has been fully initialized.
        /// </summary>
        /// <remarks>Data loading should be implemented here.</remarks>
        protected virtual void ViewInitialized()
        {
            
        }

        private void OnViewInitialized(ViewInitializedMessage msg)
        {
            ViewInitialized();
        }

        public void RaiseViewModelInitialized()
        {
            // With no module messenger the notification is silently dropped.
            if (ModuleMessengerInstance != null)
            {
                ModuleMessengerInstance.Send(new ViewModelInitializedMessage(this));
            }
        }

    }
}
