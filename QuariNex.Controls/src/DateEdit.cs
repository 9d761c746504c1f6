/*
 * Date editor that turns on week numbers by default and can send the Tab key to a chosen control
 * instead of normal focus traversal.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Editors.Settings;
using DevExpress.Xpf.Grid.LookUp;

namespace QuariNex.Controls
{
    public class DateEdit: DevExpress.Xpf.Editors.DateEdit
    {
        public static readonly DependencyProperty TabIntoControlProperty =
            DependencyProperty.Register("TabIntoControl", typeof (Control), typeof (DateEdit), new PropertyMetadata(null));

        public DateEdit()
        {
            ShowWeekNumbers = true;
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
            // Without a target, Tab reaches the base editor unchanged; marking the event handled
            // keeps the standard Tab navigation from moving focus away from the control just
            // focused.
            if (e.Key == Key.Tab && TabIntoControl != null)
            {
                TabIntoControl.Focus();
                e.Handled = true;
            }

            base.OnKeyDown(e);
        }
    }
}
