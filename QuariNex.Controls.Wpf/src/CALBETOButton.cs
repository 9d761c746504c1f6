/*
 * Button that carries the standard dialog button type it stands for (OK, Cancel, Yes, ...), so a
 * dialog can tell from the clicked button which answer was given.
 */
using System.Windows;
using System.Windows.Controls;
using QuariNex.Controls.Wpf.Common;

namespace QuariNex.Controls.Wpf
{
    public class CALBETOButton : Button
    {
        /// <summary>
        /// The default is None. The property system calls OnButtonTypeChanged only when the value
        /// actually changes, and that callback raises the CLR event.
        /// </summary>
        public static readonly DependencyProperty CALBETOButtonTypeProperty =
            DependencyProperty.Register("CALBETOButtonType", typeof(ERIBButtonTypes), typeof(CALBETOButton),
            new FrameworkPropertyMetadata(ERIBButtonTypes.None, OnButtonTypeChanged));

        public event CALBETOButtonTypeChangedHandler CALBETOButtonTypeChanged;

        public ERIBButtonTypes CALBETOButtonType
        {
            get { return (ERIBButtonTypes)GetValue(CALBETOButtonTypeProperty); }
            set { SetValue(CALBETOButtonTypeProperty, value); }
        }

        /// <summary>
        /// Static because it is registered in the property metadata. It finds the instance from d
        /// and passes the old and new types to the event's subscribers.
        /// </summary>
        private static void OnButtonTypeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var button = (CALBETOButton)d;
            if (button.CALBETOButtonTypeChanged != null)
                button.CALBETOButtonTypeChanged(button, new CALBETOButtonTypeChangedArgs((ERIBButtonTypes)e.OldValue, (ERIBButtonTypes)e.NewValue));
        }
    }

    public class CALBETOButtonTypeChangedArgs : System.EventArgs
    {
        public CALBETOButtonTypeChangedArgs(ERIBButtonTypes oldValue, ERIBButtonTypes newValue)
        {
            OldValue = oldValue;
            NewValue = newValue;
        }

        public ERIBButtonTypes OldValue { get; private set; }
        public ERIBButtonTypes NewValue { get; private set; }
    }

    public static class ERIBButtonTypesExtensions
    {
        /// <summary>Tells whether the combination holds the given button.</summary>
        public static bool Has(this ERIBButtonTypes buttons, ERIBButtonTypes button)
        {
            // Returns true only when every bit of button is also set in buttons, so a value made
            // of several flags requires all of them. Example, if OK and Cancel occupy separate
            // bits: Has(OK|Cancel, OK) is true, while Has(OK, OK|Cancel) is false.
            return (buttons & button) == button;
        }
    }
}
