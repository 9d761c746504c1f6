/*
 * Extends the DevExpress PasswordBoxEdit with AllowCopyAndPaste, which defaults to true. When it
 * is false, clipboard shortcuts are marked handled at the preview stage, and the base preview
 * handler is not called for them.
 */
using System.Windows;
using DevExpress.Xpf.Editors;
using System.Windows.Input;

namespace QuariNex.Controls
{
  public class PasswordBoxEdit : DevExpress.Xpf.Editors.PasswordBoxEdit
  {
    public static readonly DependencyProperty AllowCopyAndPasteProperty =
      DependencyProperty.Register("AllowCopyAndPaste", typeof(bool), typeof(PasswordBoxEdit), new PropertyMetadata(true));

    public bool AllowCopyAndPaste
    {
      get { return (bool)GetValue(AllowCopyAndPasteProperty); }
      set { SetValue(AllowCopyAndPasteProperty, value); }
    }

    protected override void OnPreviewKeyDown(KeyEventArgs e)
    {
      if (!AllowCopyAndPaste)
      {
        // Modifiers must match exactly. Ctrl+C/V/X/Insert and Shift+Insert/Delete are blocked.
        // Ctrl+Shift+C is not, because Modifiers then equals Control|Shift.
        if ((Keyboard.Modifiers == ModifierKeys.Control &&
          (e.Key == Key.C || e.Key == Key.V || e.Key == Key.X || e.Key == Key.Insert)) ||
          (Keyboard.Modifiers == ModifierKeys.Shift &&
          (e.Key == Key.Insert || e.Key == Key.Delete)))
          e.Handled = true;
        else
          base.OnPreviewKeyDown(e);
      }
      else
        base.OnPreviewKeyDown(e);
    }
  }
}
