using System.Runtime.InteropServices;
using System.Windows.Interop;
using System.Windows.Markup;
using System.Windows.Media.Imaging;
using QuariNex.Services.Platform.Localization.Properties;

namespace QuariNex.Services.Platform.Localization
{

    /// <summary>
    /// ResourceExtension
    /// </summary>
    public class ResourceExtension : MarkupExtension
    {

        #region Properties

        private string _Resource;
        /// <summary>
        /// This attribute Resource must be public, to allow that this attribute can be set the instance attribute values in the superior class (MarkupExtension).
        /// </summary>
        public string Resource
        {
            get
            {
                return _Resource;
            }

            set
            {
                _Resource = value;
            }
        }

        #endregion Properties

        #region Constructors

        /// <summary>
        /// ResourceExtension.
        /// </summary>
        /// <param name="resource">
        /// Resource id.
        /// </param>
        public ResourceExtension(string resource)
        {
            Resource = resource;
        }

        /// <summary>
        /// ResourceExtension.
        /// </summary>
        public ResourceExtension() { }

        #endregion Constructors

        [DllImport("gdi32.dll")]
        [return: MarshalAs(UnmanagedType.Bool)]
        private static extern bool DeleteObject(System.IntPtr hObject);

        #region MarkupExtension Implementation

        /// <summary>
        /// MarkupExtension.ProvideValue.
        /// </summary>
        /// <param name="serviceProvider">
        /// The service provider.
        /// </param>
        /// <returns >
        /// The resource found. Otherwise, if it isn't found, the default object.
        /// </returns>
        public override object ProvideValue(System.IServiceProvider serviceProvider)
        {
            object newValue = Resources.ResourceManager.GetObject(Resource, Resources.Culture);

            if (newValue is System.Drawing.Bitmap)
            {
                System.Drawing.Bitmap anImage = newValue as System.Drawing.Bitmap;
                System.IntPtr hBitmap = anImage.GetHbitmap();
                try
                {
                    return Imaging.CreateBitmapSourceFromHBitmap(hBitmap, System.IntPtr.Zero, System.Windows.Int32Rect.Empty,
                        System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions());
                }
                finally
                {
                    DeleteObject(hBitmap);
                }
            }
            return newValue;
        }

        #endregion MarkupExtension Implementation
    }
}
