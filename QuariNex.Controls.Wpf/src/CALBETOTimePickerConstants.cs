/*
 * Masks, watermarks and AM/PM texts of the time picker. In a mask "0" is a required digit; the A
 * of "AM" is a mask character, so the picker escapes it.
 */
namespace QuariNex.Controls.Wpf
{
    internal static class CALBETOTimePickerConstants
    {
        public const string AMExpression = "AM";
        public const string PMExpression = "PM";
        public const string WithSecondMask = "00:00:00";
        public const string WithoutSecondMask = "00:00";
        public const string WithSecondWatermark12 = "hh:mm:ss";
        public const string WithSecondWatermark24 = "HH:mm:ss";
        public const string WithoutSecondWatermark12 = "hh:mm";
        public const string WithoutSecondWatermark24 = "HH:mm";
    }
}
