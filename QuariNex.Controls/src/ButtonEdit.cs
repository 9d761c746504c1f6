/*
 * Extends the DevExpress ButtonEdit so that Tab can move focus to a chosen control, and so that
 * each key release is broadcast over the MVVM Light default messenger. TabIntoControl is an
 * ordinary dependency property and defaults to null, which leaves Tab alone.
 */
using System.Windows.Controls;
using System.Windows;
using System.Windows.Input;
using GalaSoft.MvvmLight.Messaging;

namespace QuariNex.Controls
{
  public class ButtonEdit : DevExpress.Xpf.Editors.ButtonEdit
  {
    public ButtonEdit()
      : base()
    {
    }

    public static readonly DependencyProperty TabIntoControlProperty = DependencyProperty.Register("TabIntoControl", typeof(Control), typeof(ButtonEdit), new PropertyMetadata(null));

    public Control TabIntoControl
    {
      get
      {
        return (Control)base.GetValue(TabIntoControlProperty);
      }
      set
      {
        base.SetValue(TabIntoControlProperty, value);
      }
    }

    protected override void OnKeyDown(KeyEventArgs e)
    {
      if (e.Key == Key.Tab && TabIntoControl != null)
      {
        TabIntoControl.Focus();
        // Handled is set before the base handler runs, so later handlers that skip handled events
        // leave this Tab alone.
        e.Handled = true;
      }
      base.OnKeyDown(e);
    }

    protected override void OnKeyUp(KeyEventArgs e)
    {
      // Sent before the base runs, so each registered recipient of GenericMessage<KeyEventArgs>
      // sees every key release, with this editor as the message sender.
      GalaSoft.MvvmLight.Messaging.Messenger.Default.Send<GalaSoft
        .MvvmLight.Messaging.GenericMessage<System.Windows.Input.KeyEventArgs>>
                (new GalaSoft.MvvmLight.Messaging.GenericMessage<System.Windows.Input.KeyEventArgs>(this, e));

      base.OnKeyUp(e);
    }
  }
}
