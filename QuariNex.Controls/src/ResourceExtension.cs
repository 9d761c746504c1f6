/*
 * XAML markup extension that looks up the resource named by Resource in the localization resources
 * for their current culture; GDI+ bitmaps are converted to WPF BitmapSource, and other objects are
 * returned unchanged.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Markup;
using System.Windows.Media.Imaging;
using QuariNex.Controls.Localization.Properties;

namespace QuariNex.Controls {
  public class ResourceExtension : MarkupExtension {
    private string _resource;

    public string Resource {
      get {
        return _resource;
      }
      set {
        _resource = value;
      }
    }

    public ResourceExtension(string resource) {
      Resource = resource;
    }

    public ResourceExtension() {
    }

    [DllImport("gdi32.dll")]
    private static extern bool DeleteObject(IntPtr hObject);

    public override object ProvideValue(IServiceProvider serviceProvider) {
      // An unknown name yields null, which is returned as the value.
      object resource = Resources.ResourceManager.GetObject(Resource, Resources.Culture);
      if(resource is Bitmap) {
        return ToBitmapSource(resource as Bitmap);
      }
      return resource;
    }

    public static BitmapSource ToBitmapSource(Bitmap bitmap) {
      // GetHbitmap creates a GDI handle that has to be released by hand; the finally block deletes
      // it after the conversion, also when the conversion throws.
      IntPtr hBitmap = bitmap.GetHbitmap();
      try {
        return Imaging.CreateBitmapSourceFromHBitmap(hBitmap, IntPtr.Zero, Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions());
      } finally {
        DeleteObject(hBitmap);
      }
    }
  }
}
