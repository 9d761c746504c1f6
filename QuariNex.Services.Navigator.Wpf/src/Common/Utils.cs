/*
 * Static helpers used across the navigator: color keying for WPF bitmaps, depth-first searches
 * down and up the visual tree, a config reader that rebuilds the navigator registry key, and a GDI
 * window capture returned as GIF bytes. The methods share no state; only SetProductRegistryVersion
 * writes outside itself, into Constants.
 */
using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using QuariNex.Services.Navigator.Wpf.Common;
using QuariNex.Services.Navigator.Wpf.ViewModel;
using System.Drawing;
using System.Drawing.Imaging;

namespace QuariNex.Services.Navigator.Wpf.Common
{
  public static class Utils
  {
    /// <summary>
    /// Returns a new bitmap and leaves the source untouched; the alpha of transparentColor is
    /// ignored, and only exact red, green and blue matches lose their alpha.
    /// </summary>
    public static BitmapSource MakeTransparentBitmap(this BitmapSource sourceImage, System.Windows.Media.Color transparentColor)
    {
      // Force sourceImage into 32bit BGRA
      if (sourceImage.Format != PixelFormats.Bgra32)
      {
        sourceImage = new FormatConvertedBitmap(sourceImage, PixelFormats.Bgra32, null, 0);
      }

      // Get the *rounded up* number of bytes each row of the image takes up
      int stride = ((sourceImage.PixelWidth * sourceImage.Format.BitsPerPixel) + 7) / 8;

      // Create a byte array and copy the image data into it
      byte[] imageBytes = new byte[sourceImage.PixelHeight * stride];
      sourceImage.CopyPixels(imageBytes, stride, 0);

      // Set the pixels with the color specified in transparentColor to be fully transparent
      var transparentRed = transparentColor.R;
      var transparentGreen = transparentColor.G;
      var transparentBlue = transparentColor.B;
      // Steps four bytes at a time; Bgra32 stores blue, green, red, alpha, so offsets 0 to 2 are
      // compared and offset 3 is cleared. A width of 10 gives a stride of (320 + 7) / 8 = 40.
      for (int i = 0; i < (sourceImage.PixelHeight * stride); i += sourceImage.Format.BitsPerPixel / 8)
      {
          if (imageBytes[i] == transparentBlue &&
              imageBytes[i + 1] == transparentGreen &&
              imageBytes[i + 2] == transparentRed)
          {
              imageBytes[i + 3] = 0;
          }
      }
      // Create a new image from the byte array with transparent color set
      return BitmapSource.Create(sourceImage.PixelWidth, sourceImage.PixelHeight, sourceImage.DpiX, sourceImage.DpiY, PixelFormats.Bgra32, sourceImage.Palette, imageBytes, stride);
    }

    /// <summary>
    /// Depth-first and pre-order: a child is tested before its own descendants, and one child's
    /// whole subtree is searched before its next sibling. Returns null when nothing matches.
    /// </summary>
    public static childItem FindVisualChild<childItem>(DependencyObject obj) where childItem : DependencyObject
    {
      for (int i = 0; i < VisualTreeHelper.GetChildrenCount(obj); i++)
      {
        DependencyObject child = VisualTreeHelper.GetChild(obj, i);
        if (child != null && child is childItem)
          return (childItem)child;

        childItem childOfChild = FindVisualChild<childItem>(child);
        if (childOfChild != null)
          return childOfChild;
      }

      return null;
    }

    /// <summary>
    /// Tests current itself before walking up VisualTreeHelper.GetParent, so an element of type T
    /// returns itself; a null start or reaching the root yields null.
    /// </summary>
    public static T FindParentObjectByType<T>(DependencyObject current) 
        where T : DependencyObject
    {
        do
        {
            if (current is T)
            {
                return (T)current;
            }
 
            if (current != null)
            {
                current = VisualTreeHelper.GetParent(current);
            }
        }
        while (current != null);
        return null;
    }

    /// <summary>
    /// Must run before NAVIGATOR_REGISTRY_KEY is read. Does nothing when config.cfg is missing from
    /// the base directory, and any read error is swallowed, leaving the key as it was.
    /// </summary>
    public static void SetProductRegistryVersion()
    {
      string configFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "config.cfg");
      if (File.Exists(configFile))
      {
        try
        {
          string[] lines = File.ReadAllLines(configFile);
          bool inReg = false;
          string product = "iTWO";
          string version = "V3";
          foreach (string line in lines)
          {
            // Only lines inside the section headed exactly [Reg] are read; a line starting with
            // '[' switches sections, and pairs with no '=' or more than one are skipped.
            if (line.Length > 0 && line[0] == '[')
            {
              inReg = line == "[Reg]";
            }
            else if (inReg)
            {
              string[] strs = line.Split('=');
              if (strs.Length == 2)
              {
                switch (strs[0])
                {
                  case "Product":
                    product = strs[1];
                    break;
                  case "Version":
                    version = strs[1];
                    break;
                }
              }
            }
          }

          // Product fills both product positions of the path, so Product=X with Version=V4 yields
          // a key with X in both places and V4 as the version part.
          Constants.NAVIGATOR_REGISTRY_KEY = string.Format("Software\\CALBETO\\{0}\\{1}\\Global\\{0}\\Navigator", product, version);
        }
        catch
        {
        }
      }
    }

    /// <summary>
    /// Captures the whole window, frame included, because both the DC and the size come from the
    /// window rather than its client area. A rectangle from left 100 to right 900 gives a width of
    /// 800. Any exception returns null.
    /// </summary>
    public static byte[] CaptureWindow(IntPtr hwnd)
    {
      try
      {
        IntPtr hdcSrc = NativeMethods.User32.GetWindowDC(hwnd);

        // get the size
        NativeMethods.User32.RECT windowRect = new NativeMethods.User32.RECT();
        NativeMethods.User32.GetWindowRect(hwnd, ref windowRect);
        int width = windowRect.right - windowRect.left;
        int height = windowRect.bottom - windowRect.top;

        // Create a compatible bitmap
        IntPtr hdcDest = NativeMethods.Gdi32.CreateCompatibleDC(hdcSrc);
        IntPtr hBitmap = NativeMethods.Gdi32.CreateCompatibleBitmap(hdcSrc, width, height);
        IntPtr hOld = NativeMethods.Gdi32.SelectObject(hdcDest, hBitmap);
        NativeMethods.Gdi32.BitBlt(hdcDest, 0, 0, width, height, hdcSrc, 0, 0, NativeMethods.Gdi32.TernaryRasterOperations.SRCCOPY);
        NativeMethods.Gdi32.SelectObject(hdcDest, hOld);
        NativeMethods.Gdi32.DeleteDC(hdcDest);
        NativeMethods.User32.ReleaseDC(hwnd, hdcSrc);

        // bitmap to image
        System.Drawing.Image image = System.Drawing.Image.FromHbitmap(hBitmap);

        NativeMethods.Gdi32.DeleteObject(hBitmap);
        MemoryStream ms = new MemoryStream();
        image.Save(ms, ImageFormat.Gif);
        image.Dispose();
        return ms.ToArray();
      }
      catch
      {
        return null;
      }
    }
    public static void RemoveChildFromParent(FrameworkElement parent, FrameworkElement child)
    {
      // A ContentControl parent loses its whole content whatever child is passed, a Panel removes
      // just that child, and any other parent is left unchanged.
      if (parent is ContentControl)
      {
        ((ContentControl)parent).Content = null;
      }
      else if (parent is Panel)
      {
        ((Panel)parent).Children.Remove(child);
      }
    }
    /// <summary>
    /// Follows GetParent upward until it returns zero and gives back the last handle; a window
    /// without a parent is returned as is.
    /// </summary>
    public static IntPtr GetFrameWindow(IntPtr hwnd)
    {
      IntPtr wnd;
      while ((wnd = NativeMethods.User32.GetParent(hwnd)) != IntPtr.Zero)
        hwnd = wnd;
      return hwnd;
    }
  }
}
