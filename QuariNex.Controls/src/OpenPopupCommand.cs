/*
 * Command that toggles the LangPopup of a MultiLangEdit passed as the parameter. Any other
 * parameter, null included, makes CanExecute false and Execute a no-op. An open popup is closed. A
 * closed one opens only when LangStringListBox holds at least one item.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Input.StylusPlugIns;
using DevExpress.Xpf.Editors.Settings;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Editors.Internal;
using DevExpress.Xpf.Editors.Validation;

namespace QuariNex.Controls
{
  internal class OpenPopupCommand : ICommand
  {
    #region ICommand Members

    public bool CanExecute(object parameter)
    {
      var multiLangEdit = parameter as MultiLangEdit;
      if (multiLangEdit != null)
      {
        return true;
      }
      return false;
    }

    public event EventHandler CanExecuteChanged;

    public void Execute(object parameter)
    {
      var multiLangEdit = parameter as MultiLangEdit;
      if (multiLangEdit != null)
      {
        if (multiLangEdit.LangPopup.IsOpen)
        {
          multiLangEdit.LangPopup.IsOpen = false;
          return;
        }
        else
        {
          // With zero items the popup stays closed, so an empty list is never shown.
          if (multiLangEdit.LangStringListBox.Items.Count > 0)
          {
            multiLangEdit.LangPopup.IsOpen = true;
          }
        }
      }
    }

    #endregion
  }
}
