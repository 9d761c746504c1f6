/*
 * DevExpress dialog that, each time it is loaded, lets derived classes rename its buttons and then
 * moves keyboard focus to a chosen control. The Loaded handler runs the renaming hook before
 * setting focus.
 */
using System.Windows;
using System.Windows.Controls;
using DevExpress.Xpf.Core;

namespace QuariNex.Controls
{
    public class Dialog : DXDialog
    {
        // Using a DependencyProperty as the backing store for FocusControl.  This enables animation, styling, binding, etc...
        public static readonly DependencyProperty FocusControlProperty =
                 DependencyProperty.Register("FocusControl", typeof(Control), typeof(Dialog), new PropertyMetadata(null));

        public Dialog()
        {
            this.Loaded += new RoutedEventHandler(Dialog_Loaded);
        }

        void Dialog_Loaded(object sender, RoutedEventArgs e)
        {
            RenameButtons();
            SetFocusControl();
        }

        public Control FocusControl
        {
            get { return (Control)GetValue(FocusControlProperty); }
            set { SetValue(FocusControlProperty, value); }
        }

        /// <summary>
        /// Empty hook for subclasses; it runs on each Loaded event, before focus is set.
        /// </summary>
        protected virtual void RenameButtons()
        {
        }

        private void SetFocusControl()
        {
            // Focusing the dialog first gives it focus even when no FocusControl is set.
            Focus();
            if (FocusControl != null)
                FocusControl.Focus();
        }
    }
}
