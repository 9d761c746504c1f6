/*
 * A one-way converter for image bindings. A string passes through unchanged. A byte array is
 * decoded into a BitmapImage read from a memory stream over those bytes. Null, other types or
 * bytes that cannot be decoded give null, so the bound image shows nothing. ConvertBack always
 * returns null.
 */
using System;
using System.IO;
using System.Windows.Data;
using System.Windows.Media.Imaging;

namespace QuariNex.Controls.Wpf.Converters
{
	///<summary>
	///Converts incoming byte array format to an Image to fit into WPF controls.
	///</summary>
    /// <remarks>Deprecated. Use calbeto:Converter namespace specified ManagedImageConverter instead.</remarks>
	internal class BinaryImageConverter : IValueConverter
	{
		#region Interface Implementation IValueConverter
		#region Method Implementation IValueConverter
		public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			if (value == null)
				return null;

			if (value is string)
			{
				return value as string;
			}
			if (value is byte[])
			{
				try
				{
					//Convert the Binary into a memory stream
					byte[] rawImage = value as byte[];
					MemoryStream rawStream = new MemoryStream(rawImage);

					//Create the Bitmap
					BitmapImage result = new BitmapImage();
					// StreamSource may only be set between BeginInit and EndInit. EndInit decodes
					// the stream and throws for data no installed codec recognizes, and the
					// catches below turn that into null.
					result.BeginInit();

					//Set the Stream
					result.StreamSource = rawStream;

					//End initialization
					result.EndInit();

					return result;
				}
				#region Exception Handling
				catch (NotSupportedException)
				{
					//Most likely, the image is in SVG or similar format
					//as the Image class does not support this.
                    return null;
				}
				catch(Exception)
				{
					return null;
				}
				#endregion
			}

			return null;
		}

		public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			return null;
		}
		#endregion
		#endregion
	}
}
