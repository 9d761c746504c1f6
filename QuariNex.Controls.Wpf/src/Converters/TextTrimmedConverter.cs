/*
 * Multi-value converter whose return value is always Left. It does its real work through a side
 * effect: it hooks Loaded on the TextBlock passed as the first value, and when Loaded fires the
 * block is aligned right if its rendered width exceeds the width given as the converter parameter.
 */
using System;
using System.Windows.Data;
using System.Windows.Media;
using System.Windows;
using System.Windows.Controls;
using QuariNex.Controls.Wpf;

namespace QuariNex.Controls.Wpf.Converters
{
    public class TextTrimmedConverter : IMultiValueConverter
    {
        /// <summary>
        /// Shared by every conversion on this instance. The most recent parameter wins, and the
        /// value stays 0 when no parameter was ever given.
        /// </summary>
        private double maxWidth = 0.0;

        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            TextBlock txb = values[0] as TextBlock;
            if (parameter != null)
            {
                // double.Parse uses the current culture and throws on text that is not a number.
                maxWidth = double.Parse(parameter.ToString());
            }

            if (txb != null)
            {
                if (values.Length > 1)
                {
                    String custCode = values[1] as String;
                    // Only an empty string, not null, limits the block to one grid column.
                    if (custCode == String.Empty)
                    {
                        Grid.SetColumnSpan(txb, 1);
                    }
                }

                // ActualWidth is known only after layout, so the alignment is decided at Loaded.
                // The returned Left holds until then.
                txb.Loaded += new RoutedEventHandler(txb_Loaded);
            }

            return HorizontalAlignment.Left;
        }

        void txb_Loaded(object sender, RoutedEventArgs e)
        {
            TextBlock txb = sender as TextBlock;
            if (txb != null)
            {
                // Example: with maxWidth 150, a block measured at 180 wide is aligned right, and
                // one at 120 stays left.
                if (txb.ActualWidth > maxWidth)
                {
                    txb.HorizontalAlignment = HorizontalAlignment.Right;
                }
                else
                {
                    txb.HorizontalAlignment = HorizontalAlignment.Left;
                }
            }
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
