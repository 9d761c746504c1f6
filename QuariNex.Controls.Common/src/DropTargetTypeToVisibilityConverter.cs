/*
 * Maps a grid drop target type to a visibility, so an element is shown for every target except
 * None and DataArea; the conversion goes one way only.
 */
using System;
using System.Windows;
using System.Windows.Data;
using DevExpress.Xpf.Grid;

namespace QuariNex.Controls.Common
{
    public class DropTargetTypeToVisibilityConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // The unboxing cast throws when value is null or is not a DropTargetType.
            DropTargetType type = (DropTargetType) value;

            switch (type)
            {
                case DropTargetType.None:
                    return Visibility.Collapsed;

                case DropTargetType.DataArea:
                    return Visibility.Collapsed;

                // Every DropTargetType other than None and DataArea falls through to here and
                // gives Visible.
                default:
                    return Visibility.Visible;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
