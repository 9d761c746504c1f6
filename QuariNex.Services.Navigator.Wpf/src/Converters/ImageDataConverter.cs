/*
 * Converts the byte payload of a bound ImageData into an ImageSource for display; it works in one
 * direction only.
 */
using System;
using System.Globalization;
using System.IO;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace QuariNex.Services.Navigator.Wpf.Converters
{
    public class ImageDataConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value != null)
            {
                // Any non-null value that is not ImageData makes this cast throw.
                ServiceDomain.ImageData imgData = (ServiceDomain.ImageData)value;

                byte[] data = imgData.Data;
                // The Image is only a holder; its Source is returned and the Image itself is
                // discarded.
                Image img = new Image();
                using (MemoryStream ms = new MemoryStream(data))
                {
                    // OnLoad decodes the pixels before the stream is disposed at the end of the
                    // using block.
                    img.Source = BitmapFrame.Create(ms, BitmapCreateOptions.None, BitmapCacheOption.OnLoad);
                }

                return img.Source;
            }
            return null;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Because ConvertBack throws, bindings that use this converter must be one-way.
            throw new NotSupportedException();
        }
    }
}
