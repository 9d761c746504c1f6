/*
 * Three WPF helpers that have no link to each other. AdsErrorProvider extends CALBETOErrorProvider
 * with a dependency property naming a control, and checks IsValid whenever that control's inner
 * CALBETOControl loses focus. StateBindingConverter shifts integer values down by one on the way
 * to the target and up by one on the way back. EditionSettingVisibleConverter shows an element
 * only when a named property of the bound object carries a SettingEditionAttribute for the current
 * client edition.
 */
using System;
using QuariNex.Platform.Client.Wpf;
using QuariNex.Services.Platform.Client.Logic;
using QuariNex.Platform.Client.Core;
using QuariNex.Platform.Client.Controls;
using QuariNex.Controls.Wpf;
using System.Windows;
using Xceed.Wpf.DataGrid;
using System.Windows.Threading;
using System.Windows.Controls;
using QuariNex.Services.Platform.Localization.Properties;
using System.Windows.Media;
using QuariNex.Services.Platform.Client.Core;

namespace QuariNex.Services.Platform.Client.Wpf
{
    class AdsErrorProvider : CALBETOErrorProvider
    {
        /// <summary>
        /// Returns the base class's IsValid; the lost-focus handler calls it and ignores the
        /// result.
        /// </summary>
        public bool ValidateEx()
        {
            return IsValid;
        }


        public QuariNex.Controls.Wpf.Interfaces.IRIBControl ControntoValidateEx
        {
            get { return (Controls.Wpf.Interfaces.IRIBControl)GetValue(ControntoValidateExProperty); }
            set { SetValue(ControntoValidateExProperty, value); }
        }

        /// <summary>
        /// Kept per instance so the same delegate can be removed from the old control when the
        /// property changes.
        /// </summary>
        private RoutedEventHandler lostFocusHandlerEx;

        public static readonly DependencyProperty ControntoValidateExProperty = DependencyProperty.Register(
            "ControntoValidateEx",
            typeof(QuariNex.Controls.Wpf.Interfaces.IRIBControl),
            typeof(AdsErrorProvider),
            new UIPropertyMetadata(null, OnControlToValidateChangedEx));

        /// <summary>
        /// The handler is detached from the old control before a new one is attached, so each
        /// provider listens to at most one control. A value that is not an IRIBControl attaches
        /// nothing.
        /// </summary>
        private static void OnControlToValidateChangedEx(DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {
            var errorProvider = obj as AdsErrorProvider;
            Controls.Wpf.Interfaces.IRIBControl oldControl = e.OldValue as Controls.Wpf.Interfaces.IRIBControl;
            if (oldControl != null && errorProvider.lostFocusHandlerEx != null)
            {
                oldControl.CALBETOControl.LostFocus -= errorProvider.lostFocusHandlerEx;
                errorProvider.lostFocusHandlerEx = null;
            }
            if (e.NewValue != null)
            {
                Controls.Wpf.Interfaces.IRIBControl control = e.NewValue as Controls.Wpf.Interfaces.IRIBControl;
                if (control != null)
                {
                    errorProvider.lostFocusHandlerEx = delegate(object sender, RoutedEventArgs args)
                    {
                        errorProvider.ValidateEx();
                    };
                    control.CALBETOControl.LostFocus += errorProvider.lostFocusHandlerEx;
                }
            }
        }

    }

    public class StateBindingConverter : System.Windows.Data.IValueConverter
    {
        /// <summary>
        /// TryParse sets intValue to 0 when parsing fails, which ends up as -1. For example, "3"
        /// gives 2, "0" gives -1, "-4" gives -1, and "x" gives -1.
        /// </summary>
        public object Convert(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            int intValue = 1;
            int.TryParse(value.ToString(), out intValue);
            if (intValue > -1)
            { intValue--; }
            else
            { intValue = -1; }
            return intValue;
        }

        /// <summary>
        /// The reverse step adds one, so -1 becomes 0 and 2 becomes 3, and text that cannot be
        /// parsed becomes 1. Source values of 0 and above round-trip, but negative ones come back
        /// as 0.
        /// </summary>
        public object ConvertBack(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            int intValue = 1;
            int.TryParse(value.ToString(), out intValue);
            return ++intValue;
        }
    }

    public class EditionSettingVisibleConverter : System.Windows.Data.IValueConverter
    {
        /// <summary>
        /// The parameter must name a public property of the bound object's type. The element is
        /// visible if any SettingEditionAttribute on that property, including inherited ones,
        /// matches ClientEnvironment.Instance.Edition, and collapsed if none matches or there is
        /// none.
        /// </summary>
        public object Convert(System.Object value, System.Type targetType, System.Object parameter, System.Globalization.CultureInfo culture)
        {
            object[] attributes = value.GetType().GetProperty(parameter.ToString()).GetCustomAttributes(typeof(SettingEditionAttribute), true);
            bool isVisible = Array.Exists(attributes, delegate(object tmp) { return ((SettingEditionAttribute)tmp).Edition.Equals(QuariNex.Platform.Client.Common.ClientEnvironment.Instance.Edition); });
            return isVisible ? Visibility.Visible : Visibility.Collapsed;
        }

        /// <summary>
        /// The converter is one-way, so binding back to the source throws.
        /// </summary>
        public object ConvertBack(System.Object value, System.Type targetType, System.Object parameter, System.Globalization.CultureInfo culture)
        {
            throw new System.NotSupportedException();
        }


    }
}
