/*
 * Aligns a TextBlock by its rendered width. Convert always returns Left and hooks the block's
 * Loaded event. When the block has loaded, the handler aligns it Right if it is wider than the
 * width given as parameter, and Left otherwise. That width lives in one field shared by every
 * block passing through the same converter instance, so the last parameter parsed applies to all
 * of their later Loaded handlers.
 */
using System;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows;

namespace QuariNex.Services.Navigator.Wpf.Converters
{
    public class TextTrimmedConverter : IMultiValueConverter
    {
        /// <summary>
        /// Stays 0 until a parameter arrives, and with 0 any block of positive width ends up
        /// right-aligned.
        /// </summary>
        double maxWidth;
        #region IMultiValueConverter Members

        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            var tb = values[0] as TextBlock;

            // double.Parse follows the current culture and throws when the parameter text is not a
            // number.
            if (parameter != null)
                maxWidth = double.Parse(parameter.ToString());

            if (tb != null)
            {
                if (values.Length > 1)
                {
                    var pinchText = values[1] as string;
                    //If it is in Table View then span it accross 1 column
                    if (pinchText == string.Empty)
                    {
                        Grid.SetColumnSpan(tb, 1);
                    }
                }
                // Removing before adding keeps repeated conversions from attaching the handler
                // twice; this works because delegates to the same method on the same instance
                // compare equal.
                tb.Loaded -= new RoutedEventHandler(txb_Loaded);
                tb.Loaded += new RoutedEventHandler(txb_Loaded);

            }
            return HorizontalAlignment.Left;
        }

        void txb_Loaded(object sender, RoutedEventArgs e)
        {
            var tb = sender as TextBlock;

            if (tb != null)
            {
                // Example: with maxWidth 120, a block 150 wide becomes Right and one 100 wide
                // stays Left.
                if (tb.ActualWidth > maxWidth)
                {
                    tb.HorizontalAlignment = HorizontalAlignment.Right;
                }
                else
                {
                    tb.HorizontalAlignment = HorizontalAlignment.Left;
                }
            }

        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        #endregion
    }
}
