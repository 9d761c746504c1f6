/*
 * Shows message, exception and caller-built dialogs through DispatcherHelper. For a message
 * dialog, the dialog's nullable result and the message's button set are turned into a DialogResult
 * that is stored back on the message. The wait handle is set only after that value is stored.
 */
using System;
using System.Threading;
using GalaSoft.MvvmLight.Command;
using QuariNex.Platform.Client.Common;
using QuariNex.Platform.Client.ViewModels;
using QuariNex.Platform.Client.Controls;

namespace QuariNex.Platform.Client.Views
{
 public sealed class DialogHelper
 {
  public static void ShowMessageDialog(MessageDialogMessage msg)
  {
   DispatcherHelper.InvokeWaitEvent((System.Threading.ManualResetEvent waitHandle) =>
     {
      var dialog = new MessageDialog(msg.Content, msg.DialogType, msg.Buttons);

      var result = dialog.ShowDialog();
      // A null result from ShowDialog is treated as Cancel.
      if (result == null)
      {
       msg.DialogResult = DialogResult.Cancel;
      }
      else
      {
       if (!result.Value)
       {
        // For button sets that include Cancel, a false result becomes Ignore. For other sets,
        // dialog.Result decides between No and Cancel.
        if (msg.Buttons == DialogButtons.OKCANCEL || msg.Buttons == DialogButtons.YESNOCANCEL)
        {
         msg.DialogResult = DialogResult.Ignore;
        }
        else
        {
         msg.DialogResult = dialog.Result == System.Windows.MessageBoxResult.No ? DialogResult.No : DialogResult.Cancel;
        }
       }
       else
       {
        if (msg.Buttons == DialogButtons.OKCANCEL || msg.Buttons == DialogButtons.YESNOCANCEL)
        {
         msg.DialogResult = DialogResult.OK;
        }
        else
        {
         msg.DialogResult = DialogResult.Yes;
        }
       }
      }
      // Set after DialogResult is assigned, so a waiter reads the final value.
      waitHandle.Set();
     });
  }

  public static void ShowExceptionDialog(ExceptionDialogMessage msg)
  {
   DispatcherHelper.Invoke(() =>
    {
     var dialog = new ExceptionDialog(msg.Message, msg.Exception);
     dialog.ShowDialog();
    });
  }

  public static void ShowDialog(Func<QuariNex.Controls.Dialog> creator, Action<QuariNex.Controls.Dialog> action)
  {
   DispatcherHelper.Invoke(() =>
   {
    var dialog = creator();
    // If the creator returns null, this throws and action is never called.
    if (dialog == null)
    {
     throw new NullReferenceException("Dialog not created");
    }
    dialog.ShowDialog();
    action(dialog);
   });
  }
 }
}
