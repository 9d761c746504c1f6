/*
 * Lookup editor that turns off ImmediatePopup while it is read-only or its text is not editable,
 * restores the earlier setting once both conditions clear, and can send Tab to a chosen control.
 * Both change handlers share _immediatePopupTemp: the lock that turns on while the other is off
 * saves the current value, and the one released last writes it back.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Editors.Settings;
using DevExpress.Xpf.Grid.LookUp;

namespace QuariNex.Controls
{
    public class LookUpEdit : DevExpress.Xpf.Grid.LookUp.LookUpEdit
    {
        /// <summary>
        /// Example: true is saved when read-only turns on, kept while text editing is also switched
        /// off, and restored only after both are lifted.
        /// </summary>
        private bool _immediatePopupTemp;

        public LookUpEdit()
		{			
		}

        protected override void OnIsReadOnlyChanged()
        {
            base.OnIsReadOnlyChanged();

            if (IsReadOnly)
            {
                if (IsTextEditable)
                    _immediatePopupTemp = ImmediatePopup;
                ImmediatePopup = false;
            }
            else if (IsTextEditable)
            {
                ImmediatePopup = _immediatePopupTemp;
            }
        }
        
        protected override void OnIsTextEditableChanged()
        {
            base.OnIsTextEditableChanged();

            if (!IsTextEditable)
            {
                if (!IsReadOnly)
                    _immediatePopupTemp = ImmediatePopup;
                ImmediatePopup = false;
            }
            else if (!IsReadOnly)
            {
                ImmediatePopup = _immediatePopupTemp;
            }
        }
        
        /// <summary>
        /// При нажатии Tab в поле редактора фокус переходит на указанный контрол
        /// </summary>
        public Control TabIntoControl
        {
            get { return (Control) GetValue(TabIntoControlProperty); }
            set { SetValue(TabIntoControlProperty, value); }
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            // Same Tab redirection as in DateEdit: without a target, the key reaches the base
            // editor unchanged.
            if (e.Key == Key.Tab && TabIntoControl != null)
            {
                TabIntoControl.Focus();
                e.Handled = true;
            }

            base.OnKeyDown(e);
        }
        
        public static readonly DependencyProperty TabIntoControlProperty =
            DependencyProperty.Register("TabIntoControl", typeof (Control), typeof (LookUpEdit), new PropertyMetadata(null));
    }
}
