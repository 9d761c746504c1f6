/*
 * Markup extension that looks up a localized resource by the key in Resource and hands it to XAML.
 * System.Drawing bitmaps are turned into WPF BitmapSource objects so they can be used as images;
 * every other resource, such as a string, is returned unchanged.
 */
using System;
using System.Windows;
using System.Windows.Markup;
using System.Windows.Interop;
using System.Drawing;
using System.Windows.Media.Imaging;

namespace QuariNex.Controls.Wpf
{
    /// <summary>
    /// localerresource manager
    /// </summary>
    public class ResourceExtension : MarkupExtension
    {
        private string _Resource;
        public string Resource
        {
            get
            {
                return this._Resource;
            }
            set
            {
                this._Resource = value;
            }
        }

        public ResourceExtension(string resource)
        {
            this.Resource = resource;
        }
        public ResourceExtension()
        {
        }
        /// <summary>
        /// overried markup extension
        /// </summary>
        /// <param name="serviceProvider"></param>
        /// <returns></returns>
        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            // The lookup uses the library's Resources.Culture, and when that is null
            // ResourceManager falls back to the current UI culture. A key that is not found yields
            // null.
            object obj = Localization.Properties.Resources.ResourceManager.GetObject(Resource, Localization.Properties.Resources.Culture);
            if (obj is Bitmap)
            {
                Bitmap bmp = obj as Bitmap;
                // WPF cannot display a System.Drawing Bitmap directly, so the bitmap is copied
                // through a GDI handle into a BitmapSource of the same size; BitmapUtil frees the
                // handle.
                return Utils.BitmapUtil.loadBitmap(bmp);
            }
            return obj;
        }
    }

}
