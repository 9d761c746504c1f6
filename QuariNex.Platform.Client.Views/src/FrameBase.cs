/*
 * Content control that stretches its content and listens on the messenger in its MessengerInstance
 * dependency property for message-box and exception requests, which it shows through DialogHelper.
 * ViewInitializedMessage is sent once per instance, after both Loaded has fired and a non-null
 * messenger is set, whichever happens last. Resources are released only through Dispose. The
 * managed release detaches Loaded, drops the message subscriptions and disposes a disposable
 * DataContext, while the finalizer only reaches the empty unmanaged hook.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using DevExpress.Xpf.Docking;
using DevExpress.Xpf.Ribbon;
using DevExpress.Xpf.Utils;
using QuariNex.Platform.Client.Core;
using QuariNex.Platform.Client.Common;
using QuariNex.Platform.Client.ViewModels;
using QuariNex.Platform.Localization;
using QuariNex.Platform.Client.Controls;

namespace QuariNex.Platform.Client.Views
{
 public class FrameBase : ContentControl, IDisposable
 {
  private bool _InitializedMessageIsSend;
  private bool _IsOnInitialized;

  public FrameBase()
  {
   QuariNex.Platform.Client.Common.DispatcherHelper.Initialize();
   ThemeHelper.SetDefaultTheme();
   Loaded += new RoutedEventHandler(OnLoaded);
   // Stretching lets the hosted view fill the frame instead of keeping its own desired size.
   HorizontalContentAlignment = HorizontalAlignment.Stretch;
   VerticalContentAlignment = VerticalAlignment.Stretch;
  }

  static FrameBase()
  {
   Type ownerType = typeof(FrameBase);

   MessengerInstanceProperty = DependencyPropertyManager.Register("MessengerInstance", typeof(IMessenger), ownerType, new PropertyMetadata(null, OnMessengerInstanceChanged));
  }


  /// <summary>
  /// Runs only if Dispose was not called; Dispose(false) skips the managed release, so the
  /// DataContext and subscriptions are left as they are.
  /// </summary>
  ~FrameBase()
  {
   this.Dispose(false);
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

  private void OnLoaded(object sender, RoutedEventArgs e)
  {
   OnInitialized();
  }

  /// <summary>
  /// Virtual: an override that does not call the base leaves IsInitialized false and sends no
  /// ViewInitializedMessage.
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

  protected virtual void OnMessageDialogMessage(MessageDialogMessage msg)
  {
   DialogHelper.ShowMessageDialog(msg);
  }

  protected virtual void OnExceptionDialogMessage(ExceptionDialogMessage msg)
  {
   DialogHelper.ShowExceptionDialog(msg);
  }

  protected static void OnMessengerInstanceChanged(DependencyObject dObject, DependencyPropertyChangedEventArgs e)
  {
   var self = (FrameBase)dObject;

   // Unregister(self) removes every subscription of this frame from the old messenger. In this
   // callback MessengerInstance already returns the new value, so UnRegisterMessages acts on the
   // new one.
   if (e.OldValue != null)
   {
    ((IMessenger)e.OldValue).Unregister(self);
    self.UnRegisterMessages();
   }

   if (e.NewValue != null)
   {
    self.RegisterMessages();

    // Sends the message when Loaded came before the messenger; OnInitialized handles the other
    // order.
    if (!self._InitializedMessageIsSend && self.IsInitialized)
    {
     self.MessengerInstance.Send(new ViewInitializedMessage());
     self._InitializedMessageIsSend = true;
    }
   }
  }

  #region dispose

  public void Dispose()
  {
   this.Dispose(true);                         
   GC.SuppressFinalize(this);
  }

  protected virtual void Dispose(bool disposing)
  {
   if (disposing)
   {
    // Освобождаем управляемые ресурсы
    this.ReleaseManagedResources();
   }

   // Освобождаем неуправляемые объекты
   this.ReleaseUnmanagedResources();
  }

  protected virtual void ReleaseManagedResources()
  {
   // отсоединяем события
   this.Loaded -= new RoutedEventHandler(OnLoaded);

   // отменяем зарегистрированные подписки на сообщения
   this.UnRegisterMessages();

   // The DataContext is cleared after disposing, so a second Dispose does not dispose the same
   // view model twice.
   if (this.DataContext != null && this.DataContext is IDisposable)
   {
    (this.DataContext as IDisposable).Dispose();
    this.DataContext = null;
   }
  }

  /// <summary>
  /// Empty here; derived frames override it for resources that must also be released from the
  /// finalizer.
  /// </summary>
  protected virtual void ReleaseUnmanagedResources()
  {
  }
  #endregion

  public static readonly DependencyProperty MessengerInstanceProperty;
 }
}
