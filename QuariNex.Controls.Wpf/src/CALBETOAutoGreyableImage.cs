/*
 * Image that shows its source in grey while it is disabled.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace QuariNex.Controls.Wpf
{
    public class CALBETOAutoGreyableImage : Image
    {
        static CALBETOAutoGreyableImage()
        {
            // The IsEnabled and Source changes both run the same callback, so a source assigned
            // while the image is disabled is greyed as well.
            IsEnabledProperty.OverrideMetadata(typeof(CALBETOAutoGreyableImage), new FrameworkPropertyMetadata(true, OnIsEnabledChanged));
            SourceProperty.OverrideMetadata(typeof(CALBETOAutoGreyableImage), new FrameworkPropertyMetadata(null, OnIsEnabledChanged));
        }

        /// <summary>
        /// Keeps the colour bitmap while the grey copy is shown, so it can be restored when the
        /// image is enabled again.
        /// </summary>
        private ImageSource _colorSource;

        private static void OnIsEnabledChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var image = (CALBETOAutoGreyableImage)d;
            var bitmap = image.Source as BitmapSource;
            if (bitmap == null)
                return;
            // Gray32Float has no alpha channel, so the original bitmap is used as an opacity mask
            // to keep transparent pixels transparent. Setting Source runs this callback again. The
            // grey copy is a FormatConvertedBitmap, so neither branch matches and the callback
            // does not recurse.
            if (!image.IsEnabled && !(bitmap is FormatConvertedBitmap))
            {
                image._colorSource = bitmap;
                image.Source = new FormatConvertedBitmap(bitmap, PixelFormats.Gray32Float, null, 0);
                image.OpacityMask = new ImageBrush(bitmap);
            }
            else if (image.IsEnabled && bitmap is FormatConvertedBitmap && image._colorSource != null)
            {
                image.Source = image._colorSource;
                image.OpacityMask = null;
            }
        }
    }
}
