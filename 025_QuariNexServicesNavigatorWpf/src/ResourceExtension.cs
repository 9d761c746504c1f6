using System;
using System.Windows;
using System.Windows.Markup;
using System.Windows.Interop;
using System.Runtime.InteropServices;
using System.Windows.Media.Imaging;
using System.Windows.Media;
using QuariNex.Services.Navigator.Localization.Properties;
namespace QuariNex.Services.Navigator.Wpf
{
    /// <summary>
    /// Fetch the resources from resource file 
    /// </summary>
    public class ResourceExtension : MarkupExtension
    {
        private string _Resource;

        [DllImport("gdi32.dll")]
        [return: MarshalAs(UnmanagedType.Bool)]
        private static extern bool DeleteObject(IntPtr hObject);
        /// <summary>
        /// Resource Parameter
        /// </summary>
        public string Resource
        {
            get { return _Resource; }
            set { _Resource = value; }
        }
        public ResourceExtension(string resource)
        {
            Resource = resource;
        }

        public ResourceExtension()
        {

        }
        /// <summary>
        /// The Method returns the value from the resource via key
        /// </summary>
        /// <param name="serviceProvider">service provider</param>
        /// <returns/>
        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            object retVal = Localization.Properties.Resources.ResourceManager.GetObject(Resource, Localization.Properties.Resources.Culture);
            if (retVal is System.Drawing.Bitmap)
            {
                System.Drawing.Bitmap x = retVal as System.Drawing.Bitmap;
                IntPtr hBitmap = x.GetHbitmap();
                try
                {
                    BitmapSource img = System.Windows.Interop.Imaging.CreateBitmapSourceFromHBitmap(hBitmap, IntPtr.Zero, Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions());
                    return img;
                }
                finally
                {
                    DeleteObject(hBitmap);
                }
            }
            return retVal;
        }

        /// <summary>
        /// Return Bitmap Resource with the key specified
        /// </summary>
        /// <param name="imageName">resource key</param>
        /// <returns>Bitmap</returns>
        public static System.Drawing.Bitmap GetResourceImage(string imageName)
        {
            object retVal = Localization.Properties.Resources.ResourceManager.GetObject(imageName, Localization.Properties.Resources.Culture);
            return retVal as System.Drawing.Bitmap;
        }

        /// <summary>
        /// Return string Resource with the key specified
        /// </summary>
        /// <param name="stringId">resource key</param>
        /// <returns>string</returns>
        public static string GetStringValue(string stringId)
        {
            return Localization.Properties.Resources.ResourceManager.GetString(stringId, Localization.Properties.Resources.Culture);
        }


    }
}
