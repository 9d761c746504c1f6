/*
 * Represents one admin-menu entry, with nested child entries held in Items. An entry is built
 * either with only the default URL or from an IconData record whose fields are copied in. Icons
 * are resolved lazily: the first successful read of Icon32 or Icon16 loads the file, freezes the
 * bitmap and caches it, and later reads return the cache. Selected is the only property that
 * raises change notification.
 */
using System;
using System.Collections.ObjectModel;
using System.IO;
using System.ComponentModel;
using System.Windows.Input;
using System.Windows.Media.Imaging;

using QuariNex.Services.Navigator.Wpf.Common;
using QuariNex.Services.Navigator.Wpf.Commands;
using QuariNex.Services.Navigator.Wpf.Model;
using System.Windows.Media;
using System.Windows.Interop;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Automation;
using QuariNex.Services.Navigator.ServiceDomain;

namespace QuariNex.Services.Navigator.Wpf.ViewModel
{
    public class AdminMenuViewModel : ViewModelBase
    {
        private BitmapImage _icon16;
        private BitmapImage _icon32;
        private bool _selected;

        public AdminMenuViewModel(ColumnRepository columnRepository)
            : base(columnRepository) {
            // Items starts empty and Url starts as the default URL. The other properties are left
            // for the caller to fill in.
            Items = new ObservableCollection<AdminMenuViewModel>();
            Url = Constants.DEFAULT_URL;
        }

        public AdminMenuViewModel(IconData icon, ColumnRepository columnRepository)
            : base(columnRepository) {
            Items = new ObservableCollection<AdminMenuViewModel>();
            Url = Constants.DEFAULT_URL;

            Id = icon.ID;
            // Key is set to the icon's ID, while Cmd takes the icon's Key. Key and Cmd therefore
            // hold different IconData fields.
            Key = Id;
            Cmd = icon.Key;
            Text = icon.Text;
            Description = icon.Description;
            Icon16Path = icon.Icon16;
            Icon32Path = icon.Icon32;
            FrameUrl = icon.FrameUrl;
        }

        public string Cmd { get; set; }

        public string Url { get; set; }

        public string FrameUrl { get; set; }

        public bool Ignore { get; set; }

        /// <summary>
        /// Lookup order is the cached file bitmap, then a directly set Icon, then the file at
        /// Icon32Path. A missing file returns null and caches nothing, so the next read checks the
        /// disk again.
        /// </summary>
        public ImageSource Icon32 {
            get {
                if (_icon32 != null)
                    return _icon32;
                if (Icon != null)
                    return Icon;
                if (File.Exists(Icon32Path))
                {
                    // This Uri constructor expects an absolute path. Freezing makes the bitmap
                    // read-only and usable from other threads.
                    _icon32 = new BitmapImage(new Uri(Icon32Path));
                    if (_icon32.CanFreeze)
                        _icon32.Freeze();

                    return _icon32;
                }
                else {
                    return null;
                }
            }
        }

        public string Icon32Path { get; set; }

        public string Icon16Path { get; set; }

        public string Id { get; set; }

        public string Key { get; set; }

        public string Description { get; set; }

        /// <summary>
        /// Unlike Icon32, this getter has no fallback to Icon. It yields either the cached image,
        /// an image loaded from Icon16Path, or null.
        /// </summary>
        public ImageSource Icon16 {
            get {
                if (_icon16 != null)
                    return _icon16;

                if (File.Exists(Icon16Path))
                {
                    _icon16 = new BitmapImage(new Uri(Icon16Path));
                    if (_icon16.CanFreeze)
                        _icon16.Freeze();
                    return _icon16;
                }
                else {
                    return null;
                }
            }
        }

        public BitmapSource Icon { get; set; }

        public string Text { get; set; }

        public bool Selected {
            get { return _selected; }
            set {
                // Assigned and announced on every set, even when the value does not change.
                _selected = value;
                OnPropertyChanged("Selected");
            }
        }

        public ObservableCollection<AdminMenuViewModel> Items { get; set; }
    }
}
