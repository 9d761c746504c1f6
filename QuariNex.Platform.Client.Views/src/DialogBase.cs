/*
 * Dialog control that listens on the messenger in its MessengerInstance dependency property for
 * message-box and exception requests and shows them through DialogHelper. ViewInitializedMessage
 * is sent once per instance, by whichever comes second: the Loaded event or the assignment of a
 * non-null messenger. On Unloaded it detaches its Loaded handler, drops its messenger
 * subscriptions and disposes a disposable DataContext, so a later reload does not run
 * OnInitialized again.
 */
using System;
using System.Windows;
using DevExpress.Xpf.Utils;
using QuariNex.Platform.Client.Core;
using QuariNex.Platform.Client.Common;
using QuariNex.Platform.Client.ViewModels;
using QuariNex.Controls;

namespace QuariNex.Platform.Client.Views
{
 public class DialogBase : QuariNex.Controls.Dialog
 {
  /// <summary>
  /// Never reset, so ViewInitializedMessage goes out at most once per instance, even after the
  /// messenger is replaced.
  /// </summary>
  private bool _InitializedMessageIsSend;
  private bool _IsOnInitialized;

  static DialogBase()
  {
   Type ownerType = typeof(DialogBase);

   // The change callback is attached here, so every change of the property, from code or a
   // binding, reruns the registration.
   MessengerInstanceProperty = DependencyPropertyManager.Register("MessengerInstance", typeof(IMessenger), ownerType, new PropertyMetadata(null, OnMessengerInstanceChanged));
  }




  public DialogBase()
  {

   QuariNex.Platform.Client.Common.DispatcherHelper.Initialize();
   ThemeHelper.SetDefaultTheme();
   Loaded += OnLoaded;

   Unloaded += OnUnloaded;

  }

  private void OnUnloaded(object sender, RoutedEventArgs e)
  {
   this.ReleaseManagedResources();
  }

  protected virtual void ReleaseManagedResources()
  {
   Loaded -= OnLoaded;

   this.UnRegisterMessages();

   if (this.DataContext != null && this.DataContext is IDisposable)
   {
    (this.DataContext as IDisposable).Dispose();
    // Cleared after disposing, so a second release does not dispose the same view model again.
    this.DataContext = null;
   }
  }

  public IMessenger MessengerInstance
  {
   get { return (IMessenger)GetValue(MessengerInstanceProperty); }
   set { SetValue(MessengerInstanceProperty, value); }
  }

  public bool IsInitialized
  {
   get { return _IsOnInitialized; }
  }

  protected static void OnMessengerInstanceChanged(DependencyObject dObject, DependencyPropertyChangedEventArgs e)
  {
   var self = (DialogBase)dObject;

   // Unregister(self) removes every subscription of this dialog from the old messenger. In this
   // callback MessengerInstance already returns the new value, so UnRegisterMessages acts on the
   // new messenger.
   if (e.OldValue != null)
   {
    ((IMessenger)e.OldValue).Unregister(self);
    self.UnRegisterMessages();
   }

   if (e.NewValue != null)
   {
    self.RegisterMessages();

    // Covers a messenger assigned after Loaded; OnInitialized covers the opposite order.
    if (!self._InitializedMessageIsSend && self.IsInitialized)
    {
     self.MessengerInstance.Send(new ViewInitializedMessage());
     self._InitializedMessageIsSend = true;
    }
   }
  }

  protected virtual void RegisterMessages()
  {
   if (MessengerInstance != null)
   {
    MessengerInstance.Register<MessageDialogMessage>(this, OnMessageDialogMessage);
    MessengerInstance.Register<ExceptionDialogMessage>(this, OnExceptionDialogMessage);
   }
  }

  protected virtual void UnRegisterMessages()
  {
   if (MessengerInstance != null)
   {
    MessengerInstance.Unregister<MessageDialogMessage>(this, OnMessageDialogMessage);
    MessengerInstance.Unregister<ExceptionDialogMessage>(this, OnExceptionDialogMessage);
   }
  }

  private void OnLoaded(object sender, RoutedEventArgs e)
  {
   OnInitialized();
  }


  protected virtual void OnInitialized()
  {
   _IsOnInitialized = true;

   if (!_InitializedMessageIsSend && MessengerInstance != null)
   {
    MessengerInstance.Send(new ViewInitializedMessage());
    _InitializedMessageIsSend = true;
   }
  }

  protected virtual void OnMessageDialogMessage(MessageDialogMessage msg)
  {
   DialogHelper.ShowMessageDialog(msg);
  }

  protected virtual void OnExceptionDialogMessage (ExceptionDialogMessage msg)
  {
   DialogHelper.ShowExceptionDialog(msg);
  }

  public static readonly DependencyProperty MessengerInstanceProperty;
 }
}
