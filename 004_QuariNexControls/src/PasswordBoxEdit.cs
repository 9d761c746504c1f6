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
        if ((Keyboard.Modifiers != ModifierKeys.Control) ||
          (e.Key != Key.C))
          base.OnPreviewKeyDown(e);
      }
      else
        base.OnPreviewKeyDown(e);
    }
  }
}
