using System;
using System.Windows;
using System.Windows.Controls;
using QuariNex.Platform.Client.Common;
using QuariNex.Platform.Client.Core;
using QuariNex.Platform.Client.ViewModels;
using QuariNex.Platform.Localization;

namespace QuariNex.Platform.Client.Views
{
    /// <summary>
    /// Base classe for all view 
    /// </summary>
    public class ViewBase : ContentControl, IView
    {
        #region Members

        private bool _InitializedMessageIsSend;
        private bool _IsOnInitialized;

        #endregion

        #region Registered Properties
    
        /// <summary>
        /// Registers a <see cref="DependencyProperty"/> for the messenger.
        /// </summary>
        public static readonly DependencyProperty MessengerInstanceProperty;

        /// <summary>
        /// Registers the dependency properties
        /// </summary>
        static ViewBase()
        {
            Type ownerType = typeof (ViewBase);
            MessengerInstanceProperty = DependencyProperty.Register("MessengerInstance", typeof (IMessenger), ownerType
                                                                    , new PropertyMetadata(
                                                                          null, OnMessengerInstanceChanged));
        }

        //--------------------------------------------------------------------------------
        #endregion

        #region Construction
        
        /// <summary>
        /// Initializes this instance of the <see cref="ViewBase"/> class.
        /// </summary>
        public ViewBase()
        {
            DispatcherHelper.Initialize();
        }

        //--------------------------------------------------------------------------------
        #endregion

        #region Public properties

        /// <summary>
        /// Gets or sets the current messenger instance for preview and sending messages.
        /// </summary>
        /// <value>The messenger instance.</value>
        public IMessenger MessengerInstance
        {
            get { return (IMessenger)GetValue(MessengerInstanceProperty); }
            set { SetValue(MessengerInstanceProperty, value); }
        }

        /// <summary>
        /// Gets a value indicating whether this instance is initialized.
        /// </summary>
        /// <value><c>true</c> if this instance is initialized; otherwise, <c>false</c>.</value>
        public bool IsInitialized
        {
            get { return _IsOnInitialized; }
        }

        #endregion

        #region IView Member

        /// <summary>
        /// Initializes the view.
        /// </summary>
        public virtual void Initialize(IFrame frame)
        {
            ThemeHelper.SetDefaultTheme();
            OnInitialized();
        }

        /// <summary>
        /// Shutdown this instance. Implementers should call the <see cref="ReleaseManagedResources"/> for corrected release the resources.
        /// </summary>
        public virtual void ShutDown()
        {
            ReleaseManagedResources();
        }

        /// <summary>
        /// When overridden in a derived class, loads the data of the view.
        /// </summary>
        public virtual void OnLoadData()
        {
        }

        #endregion

        #region Protected methods

        /// <summary>
        /// Releases the managed resources.
        /// </summary>
        protected virtual void ReleaseManagedResources()
        {
            UnRegisterMessages();
            if(null != DataContext && DataContext is IDisposable)
            {
                (DataContext as IDisposable).Dispose();
                DataContext = null;
            }
        }

        /// <summary>
        /// Called when [messenger instance changed].
        /// </summary>
        /// <param name="dObject">The sender.</param>
        /// <param name="e">The <see cref="System.Windows.DependencyPropertyChangedEventArgs"/> instance containing the event data.</param>
        protected static void OnMessengerInstanceChanged(DependencyObject dObject, DependencyPropertyChangedEventArgs e)
        {
            var view = (ViewBase)dObject;

            if (null != e.OldValue)
            {
                ((IMessenger)e.OldValue).Unregister(view);
                view.UnRegisterMessages();
            }

            if (null != e.NewValue)
            {
                view.RegisterMessages();

                if(!view._InitializedMessageIsSend && view.IsInitialized)
                {
                    view.MessengerInstance.Send(new ViewInitializedMessage());
                    view._InitializedMessageIsSend = true;
                }
            }
        }

        /// <summary>
        /// Override this method to register your messages here
        /// </summary>
        protected virtual void RegisterMessages()
        {
            if(null != MessengerInstance)
            {
                MessengerInstance.Register<MessageDialogMessage>(this, OnMessageDialogMessage);
                MessengerInstance.Register<ExceptionDialogMessage>(this, OnExceptionDialogMessage);
            }
        }

        /// <summary>
        /// Override this method to unregister your messages here
        /// </summary>
        protected virtual void UnRegisterMessages()
        {
            if(null != MessengerInstance)
            {
                MessengerInstance.Unregister<MessageDialogMessage>(this, OnMessageDialogMessage);
                MessengerInstance.Unregister<ExceptionDialogMessage>(this, OnExceptionDialogMessage);
            }
        }

        /// <summary>
        /// Called after the view is initialized
        /// </summary>
        protected virtual void OnInitialized()
        {
            _IsOnInitialized = true;

            if(!_InitializedMessageIsSend && null != MessengerInstance)
            {
                MessengerInstance.Send(new ViewInitializedMessage());
                _InitializedMessageIsSend = true;
            }
        }

        /// <summary>
        /// Call when a <see cref="MessageDialogMessage"/> is received.
        /// </summary>
        /// <param name="msg">The MSG.</param>
        protected virtual void OnMessageDialogMessage(MessageDialogMessage msg)
        {
            DialogHelper.ShowMessageDialog(msg);
        }
        
        /// <summary>
        /// Call when a <see cref="ExceptionDialogMessage"/> is received.
        /// </summary>
        /// <param name="msg">The MSG.</param>
        /// <remarks>
        /// Override this method to implement your own  dialog.
        /// </remarks>
        protected virtual void OnExceptionDialogMessage(ExceptionDialogMessage msg)
        {
            DialogHelper.ShowExceptionDialog(msg);
        }

    

        #endregion
    }
}
