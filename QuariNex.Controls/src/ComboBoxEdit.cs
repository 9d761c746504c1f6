/*
 * Extends the DevExpress ComboBoxEdit with the same Tab redirect and key-up broadcast as
 * ButtonEdit. ImmediatePopup is also kept off while the editor is read-only or its text is not
 * editable. _immediatePopupTemp is shared by the two change handlers. Each handler saves
 * ImmediatePopup only when the editor was fully editable until that change. Each restores it only
 * when both conditions allow editing again.
 */
using System.Windows;
using DevExpress.Xpf.Editors;
using System.Windows.Controls;
using System.Windows.Input;
using GalaSoft.MvvmLight.Messaging;

namespace QuariNex.Controls
{
  /// <summary>
  /// ComboBox Control zur Auswahl von Daten aus einer Collection
  /// </summary>
  public class ComboBoxEdit : DevExpress.Xpf.Editors.ComboBoxEdit
  {
    #region fields

    /// <summary>
    /// Holds ImmediatePopup while it is forced off. It starts false, so a restore with no earlier
    /// save leaves ImmediatePopup false.
    /// </summary>
    private bool _immediatePopupTemp = false;

    #endregion // fields

    public static readonly DependencyProperty TabIntoControlProperty = DependencyProperty.Register("TabIntoControl", typeof(Control), typeof(ComboBoxEdit), new PropertyMetadata(null));
    #region Constructors

    /// <summary>
    /// Constructor
    /// </summary>
    public ComboBoxEdit() : base() { }
    #endregion // Constructors

    #region Overrides

    protected override void OnIsReadOnlyChanged()
    {
      base.OnIsReadOnlyChanged();
      if (this.IsReadOnly)
      {
        // Save only if the text was editable. Otherwise ImmediatePopup is already forced off, and
        // saving would overwrite the kept value with false.
        if (this.IsTextEditable)
          this._immediatePopupTemp = this.ImmediatePopup;
        this.ImmediatePopup = false;
      }
      else if (this.IsTextEditable)
      {
        // Restore only when the text is editable as well. If it is not, ImmediatePopup stays off
        // until OnIsTextEditableChanged restores it.
        this.ImmediatePopup = this._immediatePopupTemp;
      }
    }

    protected override void OnIsTextEditableChanged()
    {
      base.OnIsTextEditableChanged();
      if (!this.IsTextEditable)
      {
        // Mirrors the read-only case: a read-only editor already holds false here, so the stored
        // value is kept.
        if (!this.IsReadOnly)
          this._immediatePopupTemp = this.ImmediatePopup;
        this.ImmediatePopup = false;
      }
      else if (!this.IsReadOnly)
      {
        // Example: IsReadOnly is false and ImmediatePopup is true. Turning text editing off saves
        // true and sets false. Turning it back on restores true.
        this.ImmediatePopup = this._immediatePopupTemp;
      }
    }

    public Control TabIntoControl
    {
      get
      {
        return (Control)GetValue(TabIntoControlProperty);
      }
      set
      {
        SetValue(TabIntoControlProperty, value);
      }
    }

    protected override void OnKeyDown(KeyEventArgs e)
    {
      if (e.Key == Key.Tab && TabIntoControl != null)
      {
        TabIntoControl.Focus();
        e.Handled = true;
      }
      base.OnKeyDown(e);
    }

    protected override void OnKeyUp(KeyEventArgs e)
    {
      GalaSoft.MvvmLight.Messaging.Messenger.Default.Send<GalaSoft
        .MvvmLight.Messaging.GenericMessage<System.Windows.Input.KeyEventArgs>>
                (new GalaSoft.MvvmLight.Messaging.GenericMessage<System.Windows.Input.KeyEventArgs>(this, e));

      base.OnKeyUp(e);
    }

    #endregion // Overrides
  }
}
