using System;
using System.Windows;
using System.Windows.Markup;
using System.Windows.Interop;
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
                System.Drawing.Bitmap bitmap = retVal as System.Drawing.Bitmap;
                return Commands.Commands.loadBitmap(bitmap);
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
