/*
 * Describes one ribbon command: its id, label and tooltip texts, image paths, keyboard gestures
 * and a check-command flag. Each image path is turned into a WPF image on the first read of the
 * matching ImageSource property, and the result is cached. Assigning an ImageSource directly
 * replaces the cached image.
 */
using System;
using System.IO;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using QuariNex.Platform.Client.Core;

namespace QuariNex.Platform.Client.Common
{
    public class RibbonCmdCommand : IRibbonCmdCommand
    {
        public RibbonCmdCommand()
        {
        }

        public string CommandId { get; set; }
        public string LabelTitle { get; set; }
        public string ShortLabelTitle { get; set; }
        public string ToolTipTitle { get; set; }
        public string ToolTipDescription { get; set; }
        public string LargeImage { get; set; }
        public string AlternativeImage { get; set; }
        private ImageSource _largeImageSource;
        public ImageSource LargeImageSource
        {
            get
            {
                // The image loads only while the cache is null and a path is set; a failed load
                // leaves the cache null, so every later read tries again.
                if (_largeImageSource == null && !String.IsNullOrEmpty(LargeImage))
                {
                    _largeImageSource = GetImage(LargeImage);
                }

                return _largeImageSource;
            }
            set
            {
                // Assigning null clears the cache, so the next read reloads from LargeImage if a
                // path is set.
                _largeImageSource = value;
            }
        }

        private ImageSource _alternativeImageSource;
        public ImageSource AlternativeImageSource
        {
            get
            {
                if (_alternativeImageSource == null && !String.IsNullOrEmpty(AlternativeImage))
                {
                    _alternativeImageSource = GetImage(AlternativeImage);
                }

                return _alternativeImageSource;
            }
            set
            {
                _alternativeImageSource = value;
            }
        }

        public string SmallImage { get; set; }
        private ImageSource _smallImageSource;
        public ImageSource SmallImageSource
        {
            get
            {
                if (_smallImageSource == null && !String.IsNullOrEmpty(SmallImage))
                {
                    _smallImageSource = GetImage(SmallImage);
                }

                return _smallImageSource;
            }
            set
            {
                _smallImageSource = value;
            }
        }
        public string MfcResID { get; set; }
        public bool IsCheckCmd { get; set; }

        private BitmapImage GetImage(string image)
        {
            try
            {
                BitmapImage bitmap = new BitmapImage();
                bitmap.BeginInit();

                // RelativeOrAbsolute accepts both absolute URIs and relative paths.
                bitmap.UriSource = new Uri(image,UriKind.RelativeOrAbsolute);
           
                // OnLoad reads the whole image during EndInit, so the source is not held open
                // afterwards and load errors are raised here, inside the try.
                bitmap.CacheOption = BitmapCacheOption.OnLoad;
                bitmap.EndInit();
                
                return bitmap;
            }
            catch(Exception ex)
            {
                // Whatever the exception type, the method returns null, so the getter reports no
                // image.
                if( ex is UriFormatException)
                {
                    return null;
                }

                if (ex is FileNotFoundException || ex is DirectoryNotFoundException)
                {
                    return null;
                }

            }
            
            return null;            
        }
        private InputGestureCollection _inputGestures;
        public InputGestureCollection InputGestures
        {
            get
            {
                return _inputGestures;
            }
            set
            {
                _inputGestures = value;
            }
        }
    }
}
