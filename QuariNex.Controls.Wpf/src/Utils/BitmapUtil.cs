/*
 * Turns a GDI+ bitmap into a WPF BitmapSource, or into a CALBETOAutoGreyableImage that shows it.
 */
using System;
using System.Windows.Media.Imaging;
using System.Windows;
using System.Windows.Interop;
using System.Runtime.InteropServices;

namespace QuariNex.Controls.Wpf.Utils
{
    public class BitmapUtil
    {
        [DllImport("gdi32.dll")]
        private static extern bool DeleteObject(IntPtr hObject);

        public static BitmapSource loadBitmap(System.Drawing.Bitmap source)
        {
            // GetHbitmap creates a GDI handle that the caller owns; the finally block frees it
            // through DeleteObject whether or not the conversion throws.
            IntPtr hBitmap = source.GetHbitmap();
            try
            {
                // A zero palette handle and an empty rectangle take the whole bitmap at its own
                // size.
                return Imaging.CreateBitmapSourceFromHBitmap(
                              hBitmap,
                              IntPtr.Zero,
                              Int32Rect.Empty,
                    BitmapSizeOptions.FromEmptyOptions());
            }
            finally
            {
                DeleteObject(hBitmap);
            }
        }

        public static CALBETOAutoGreyableImage loadImage(System.Drawing.Bitmap source)
        {
            return new CALBETOAutoGreyableImage() {Source=loadBitmap(source)};
        }
     }
    
}
