/*
 * Shows one image at a time from a bound list, where each item's image lives in the property named
 * by DisplayMember and is read or written by reflection as byte[] or Stream. Changing SelectedItem
 * turns that value into a BitmapImage, picks a stretch mode and moves a 1-based track bar, and
 * moving the track bar sets SelectedItem in turn. The add handler checks the chosen files, asks a
 * messenger for one new item per file on a background task, stores the image on it and adds it to
 * the list on the UI thread. The delete and change handlers remove or replace the current item's
 * image, and template parts are picked up in OnApplyTemplate, so every callback before that has to
 * cope with null parts.
 */
using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media.Imaging;
using QuariNex.Controls;
using QuariNex.Controls.Common;
using System.Reflection;
using QuariNex.Platform.Client.Core;
using QuariNex.Platform.Client.ViewModels;
using QuariNex.Platform.Client.Common;
using System.Windows.Media;
using System.Threading.Tasks;
using System.Collections.Generic;
using Resources = QuariNex.Platform.Localization.Properties.Resources;

namespace QuariNex.Platform.Client.Controls
{
    /// <summary>
    /// Representing a image viewer with menu (to add, delete, change images).
    /// </summary>
    public class ImageViewer : System.Windows.Controls.Control, IDisposable
    {
        #region Private-Members
        /// <summary>
        /// Filled from the named template parts in OnApplyTemplate; they stay null until then, or
        /// for good if the template lacks a part or it has another type.
        /// </summary>
        private ImageEdit _imageViewEdit;
        private TrackBarEdit _trackBarEdit;
        private Grid _trackBarEditGrid;
        /// <summary>
        /// Backing store for MessengerInstance, written by its setter and by the dependency
        /// property callback.
        /// </summary>
        private IMessenger _messengerInstance;
        /// <summary>
        /// stored converted image
        /// </summary>
        private BitmapImage bmp;
        /// <summary>
        /// Created on first use by the OpenFileDialog property and released in Dispose; the add and
        /// change handlers share this one instance.
        /// </summary>
        private System.Windows.Forms.OpenFileDialog _openFileDialog;
        #endregion

        #region Constructors
        /// <summary>
        /// gets or sets boolean value for showing delete messagebox (default: true)
        /// </summary>
        public bool ShowDeleteMessage
        {
            get { return (bool)GetValue(ShowDeleteProperty); }
            set { SetValue(ShowDeleteProperty, value); }
        }

        /// <summary>
        /// gets or sets boolean value for showing image-viewer menu (default: true)
        /// </summary>
        public bool ShowMenu
        {
            // Passed on to the inner image editor both here through the callback and again when
            // the template is applied.
            get { return (bool)GetValue(ShowMenuProperty); }
            set { SetValue(ShowMenuProperty, value); }
        }

        /// <summary>
        /// If true you can add, change and view all items (default: true)
        /// </summary>
        public bool AllowMultiImages
        {
            // Read only when the template is applied, where it collapses the track bar grid, and
            // when the add dialog opens, where it sets Multiselect; there is no change callback.
            get { return (bool)GetValue(AllowMultiImagesProperty); }
            set { SetValue(AllowMultiImagesProperty, value); }
        }

        /// <summary>
        /// Callback that is called when ShowMenu is changed.
        /// </summary>
        private static void OnShowMenuPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ImageViewer _imageViewer = d as ImageViewer;
            // Before the template is applied the editor is still null, so the value reaches it
            // later through OnApplyTemplate.
            if (_imageViewer != null && _imageViewer._imageViewEdit != null)
            {
                _imageViewer._imageViewEdit.ShowMenu = (bool)e.NewValue;
            }
        }
        #endregion

        /// <summary>
        /// Opens a OpenFileDialog to select images
        /// </summary>
        protected System.Windows.Forms.OpenFileDialog OpenFileDialog
        {
            get
            {
                // Built lazily, and its filter has two entries, one for *.jpg and one for *.png;
                // Multiselect is set anew before every ShowDialog because the instance is shared.
                if (_openFileDialog == null)
                {
                    _openFileDialog = new System.Windows.Forms.OpenFileDialog();
                    _openFileDialog.Filter = "*.jpg|*.jpg|*.png|*.png";
                }

                return _openFileDialog;
            }
        }

        #region Dependency Properties
        /// <summary>
        /// The owner type passed to every DependencyProperty.Register call below.
        /// </summary>
        private static Type _thisType = typeof(ImageViewer);

        /// <summary>
        /// ShowDeleteMessage Registration
        /// </summary>
        public static DependencyProperty ShowDeleteProperty =
            DependencyProperty.Register("ShowDeleteMessage", typeof(bool), _thisType, new PropertyMetadata(true));

        /// <summary>
        /// ShowMenu Registration
        /// </summary>
        public static DependencyProperty ShowMenuProperty =
            DependencyProperty.Register("ShowMenu", typeof(bool), _thisType, new PropertyMetadata(true, OnShowMenuPropertyChanged));

        /// <summary>
        /// AllowMultiImages Registration
        /// </summary>
        public static DependencyProperty AllowMultiImagesProperty =
            DependencyProperty.Register("AllowMultiImages", typeof(bool), _thisType, new PropertyMetadata(true));


        /// <summary>
        /// Called when MessengerInstance changed
        /// </summary>
        protected static void OnMessengerInstanceChanged(DependencyObject dObject, DependencyPropertyChangedEventArgs e)
        {
            ImageViewer _imageViewer = (ImageViewer)dObject;
            if (_imageViewer != null)
            {
                // Unregister messages (if already registered)
                if (e.OldValue != null)
                {
                    // The old messenger goes first so that a subclass never keeps handlers on two
                    // messengers at once.
                    _imageViewer.UnRegisterMessages(e.OldValue as IMessenger);
                }

                // Register messages (by assigning MessengerInstance)
                if (e.NewValue != null)
                {
                    // RegisterMessages takes no argument, so the field has to hold the new
                    // messenger before it is called.
                    _imageViewer._messengerInstance = e.NewValue as IMessenger;
                    _imageViewer.RegisterMessages();
                }
            }
        }

        /// <summary>
        /// MessengerInstance Registration
        /// </summary>
        public static DependencyProperty MessengerInstanceProperty =
            DependencyProperty.Register("MessengerInstance", typeof(IMessenger), _thisType, new PropertyMetadata(null, OnMessengerInstanceChanged));


        /// <summary>
        /// ItemsSource Registration
        /// </summary>
        public static DependencyProperty ItemsSourceProperty =
            DependencyProperty.Register("ItemsSource", typeof(IList), _thisType, new PropertyMetadata(null, OnItemsSourcePropertyChanged));

        /// <summary>
        /// Callback that is called when ItemsSource changed.
        /// </summary>
        private static void OnItemsSourcePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ImageViewer _imageViewer = d as ImageViewer;
            if (_imageViewer != null)
            {
                // This writes back the value that was just set; WPF raises no new change for an
                // equal value, so it does not recurse. It also leaves the track bar alone, which
                // is updated only when the template is applied or the selection changes.
                _imageViewer.SetCurrentValue(ItemsSourceProperty, e.NewValue as IList);
            }
        }

        /// <summary>
        /// Gets or sets ItemsSource Registration
        /// </summary>
        public IList ItemsSource
        {
            get { return (IList)GetValue(ItemsSourceProperty); }
            set { SetValue(ItemsSourceProperty, value); }
        }


        /// <summary>
        /// SelectedItem Registration
        /// </summary>
        public static DependencyProperty SelectedItemProperty =
            DependencyProperty.Register("SelectedItem", typeof(object), _thisType, new PropertyMetadata(null, OnSelectedItemPropertyChanged));

        /// <summary>
        /// Callback that is called when SelectedItem changed.
        /// </summary>
        private static void OnSelectedItemPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ImageViewer _imageViewer = d as ImageViewer;

            if (_imageViewer != null && e.NewValue != e.OldValue)
            {
                if (e.NewValue == null)
                {
                    if (_imageViewer._imageViewEdit != null)
                    {
                        _imageViewer._imageViewEdit.Source = null;
                    }
                }
                else
                {
                    // GetStream reads the DisplayMember property of the item; it returns null when
                    // the item has no such property or the value is null.
                    Stream stream = _imageViewer.GetStream(e.NewValue);
                    if (stream != null)
                    {
                        // Kept in the bmp field so OnApplyTemplate can still show it when the
                        // selection was set before the template existed.
                        _imageViewer.bmp = new BitmapImage();
                        _imageViewer.bmp.BeginInit();
                        _imageViewer.bmp.StreamSource = stream;
                        _imageViewer.bmp.EndInit();

                        if (_imageViewer._imageViewEdit != null)
                        {
                            // An image bigger than the editor in either direction is shrunk with
                            // Uniform, and a smaller one is shown at its own size. For example, an
                            // 800x600 image in a 400x300 editor gets Uniform and a 200x100 one
                            // gets None; before layout ActualWidth and ActualHeight are 0, so any
                            // non-empty image gets Uniform.
                            if (_imageViewer.bmp.PixelHeight > _imageViewer._imageViewEdit.ActualHeight
                                || _imageViewer.bmp.PixelWidth > _imageViewer._imageViewEdit.ActualWidth)
                            {
                                _imageViewer._imageViewEdit.Stretch = Stretch.Uniform;
                            } 
                            else
                            {
                                _imageViewer._imageViewEdit.Stretch = Stretch.None;
                            }
                            
                            _imageViewer._imageViewEdit.Source = _imageViewer.bmp;
                        }
                    }
                    else if (_imageViewer._imageViewEdit != null) 
                    {
                        _imageViewer._imageViewEdit.Source = null;
                    }
                }
                // Runs for every real change, including a cleared selection; SetTrackBar checks
                // for a missing track bar itself.
                _imageViewer.SetTrackBar();
            }
        }

        /// <summary>
        /// Gets or sets SelectedItem Registration
        /// </summary>
        public object SelectedItem
        {
            get { return GetValue(SelectedItemProperty); }
            set { SetValue(SelectedItemProperty, value); }
        }


        /// <summary>
        /// DisplayMember Registration
        /// </summary>
        public static DependencyProperty DisplayMemberProperty =
            DependencyProperty.Register("DisplayMember", typeof(string), _thisType, new PropertyMetadata(string.Empty));

        /// <summary>
        /// Gets or sets DisplayMember Registration
        /// </summary>
        public string DisplayMember
        {
            // Names a property on each item that holds the image as byte[] or Stream; both
            // GetStream and SetMember look it up by this name on the item's runtime type.
            get { return (string)GetValue(DisplayMemberProperty); }
            set { SetValue(DisplayMemberProperty, value); }
        }
        #endregion

        /// <summary>
        /// Gets or sets the messenger instance to use. If nothing is 
        /// specified, the default instance will be used.
        /// </summary>
        public IMessenger MessengerInstance
        {
            get
            {
                // Returns the field and not the dependency property value, so a value set only
                // through binding shows up here once the change callback has stored it.
                return _messengerInstance;
            }
            set
            {
                _messengerInstance = value; 

                if (MessengerInstanceProperty != null)
                {
                    // SetValue raises OnMessengerInstanceChanged, which unregisters the old
                    // messenger and registers the new one.
                    SetValue(MessengerInstanceProperty, value);
                }
            }
        }


        /// <summary>
        /// The file dialog is the only resource released; the finalizer passes false so it is not
        /// touched from the finalizer thread.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (_openFileDialog != null)
                {
                    _openFileDialog.Dispose();
                    _openFileDialog = null;
                }
            }
        }

        ~ImageViewer()
        {
            this.Dispose(false);
        }


        /// <summary>
        /// ImageViewer constructor
        /// </summary>
        public ImageViewer()
        {
            // Style Loading 
            this.DefaultStyleKey = typeof(ImageViewer);
        }

        #region Overrides
        /// <summary>
        /// Method that always registers messages (to be override in derived classes).
        /// </summary>
        protected virtual void RegisterMessages()
        {
        }

        /// <summary>
        /// Method which always unregisters messages (to be override in derived classes).
        /// </summary>
        protected virtual void UnRegisterMessages()
        {
            // Forwards the current messenger to the overload that subclasses override.
            this.UnRegisterMessages(this.MessengerInstance);
        }

        /// <summary>
        /// Method which always unregisters messages (to be override in derived classes).
        /// </summary>
        protected virtual void UnRegisterMessages(IMessenger messenger)
        {
        }
        #endregion

        #region Event-Handler
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            // Parts are found by name; a missing part or one of another type gives null, and the
            // code below checks for that before use.
            _imageViewEdit = GetTemplateChild("ImageViewEdit") as QuariNex.Controls.ImageEdit;
            _trackBarEdit = GetTemplateChild("ImageTrackBarEdit") as TrackBarEdit;
            _trackBarEditGrid = GetTemplateChild("TrackBarEditGrid") as Grid;

            if (_trackBarEdit != null)
            {
                // Single-image mode hides the whole track bar grid.
                if (!AllowMultiImages)
                {
                    _trackBarEditGrid.Visibility = Visibility.Collapsed;
                }

                _trackBarEdit.EditValueChanged += new DevExpress.Xpf.Editors.EditValueChangedEventHandler(OnImageTrackBarEditEditValueChanged);
                // Brings the track bar in line with a list and selection that may have been set
                // before the template existed.
                SetTrackBar();
            }

            if (_imageViewEdit != null)
            {
                // Shows an image loaded by the selection callback while the editor did not exist
                // yet.
                if (bmp != null)
                {
                    _imageViewEdit.Source = bmp;
                }

                _imageViewEdit.ShowMenu = ShowMenu;
                _imageViewEdit.MenuOpen += new QuariNex.Controls.ImageEdit.MenuOpenEventHandler(OnImageViewEditMenuOpen);
            }
        }

        /// <summary>
        /// Keeps the track bar 1-based, so value k stands for ItemsSource[k - 1]. An empty or null
        /// list gives the range 0..0 and a disabled bar; otherwise Maximum becomes Count, and
        /// Minimum is left to the value-changed handler. For example, with 3 items and the second
        /// one selected, IndexOf gives 1 and Value becomes 2; a selection that is not in the list
        /// gives -1 and leaves Value as it is.
        /// </summary>
        protected void SetTrackBar()
        {
            if (_trackBarEdit != null)
            {
                if (ItemsSource == null || ItemsSource.Count == 0)
                {
                    _trackBarEdit.Minimum = 0;
                    _trackBarEdit.Maximum = 0;
                    _trackBarEdit.IsEnabled = false;
                    return;
                }

                if (ItemsSource.Count > 0)
                {
                    _trackBarEdit.Maximum = ItemsSource.Count;
                    _trackBarEdit.IsEnabled = true;
                    int index = ItemsSource.IndexOf(SelectedItem);
                    // Comparing first avoids setting the same value again and raising another
                    // EditValueChanged round through the handler.
                    if (index < ItemsSource.Count && index >= 0 && _trackBarEdit.Value != index + 1)
                    {
                        _trackBarEdit.Value = index + 1;
                    }
                }
            }
        }

        /// <summary>
        /// Event, which is called when the trackbar edit value is changed
        /// </summary>
        protected void OnImageTrackBarEditEditValueChanged(object sender, DevExpress.Xpf.Editors.EditValueChangedEventArgs e)
        {
            // Turns the 1-based bar value back into a list index; the double value is cast to int,
            // so fractions are truncated.
            var edit = sender as TrackBarEdit;

            if (edit != null && ItemsSource != null && ItemsSource.Count > 0)
            {
                int value = (int)edit.Value;
                
                // Setting SelectedItem raises the selection callback, which calls SetTrackBar; the
                // bar already holds index + 1, so the guard there stops a loop.
                SelectedItem = ItemsSource[value - 1];
                // From here on the bar cannot be moved back to 0, which has no matching item.
                _trackBarEdit.Minimum = 1;
            }
        }

        /// <summary>
        /// Event, which is called, when menu is open.
        /// </summary>
        protected void OnImageViewEditMenuOpen(object sender, MenuOpenEventArgs e)
        {
            var popup = e.Menu as Popup;
        }

        protected void OnImageViewerPopupLoaded(object sender, EventArgs e)
        {
        }


  
        private void OnImageEditNewToolButton(object sender, RoutedEventArgs e)
        {
            // Multiple selection is allowed only in multi-image mode.
            if (AllowMultiImages)
            {
                OpenFileDialog.Multiselect = true;
            }
            else
            {
                OpenFileDialog.Multiselect = false;
            }

            var result = OpenFileDialog.ShowDialog();

            if (result == System.Windows.Forms.DialogResult.OK && OpenFileDialog.FileNames.Length > 0)
            {
                    // Files are checked on the UI thread, where CheckFiles can show its message
                    // boxes, and only the streams that decoded come back.
                    List<Stream> bitmapStreams = CheckFiles(GetFileInfos(OpenFileDialog.FileNames));

                    if (bitmapStreams.Count > 0 && ItemsSource != null)
                    {
                        // The items are built on a background task; list changes and the final
                        // selection are sent back to the UI thread.
                        Task.Factory.StartNew(() =>
                        {
                            foreach (Stream stream in bitmapStreams)
                            {
                                if (MessengerInstance != null)
                                {
                                    Action item = null;
                                    // msg is declared inside the loop, so each queued delegate
                                    // adds the item of its own file even if it runs after the loop
                                    // has moved on.
                                    AddNewItemMessage msg = new AddNewItemMessage();
                                    // msg.Item is read right after Send, so a recipient has to
                                    // fill it during the call; if none does, that file is skipped.
                                    MessengerInstance.Send<AddNewItemMessage>(msg);

                                    if (msg.Item != null)
                                    {
                                        // Runs on the background thread; SetMember reads
                                        // DisplayMember through the dispatcher for this reason.
                                        SetMember(msg.Item, stream);

                                        if (item == null)
                                        {
                                            item = delegate
                                            {
                                                ItemsSource.Add(msg.Item);
                                            };
                                        }
                                        QuariNex.Platform.Client.Common.DispatcherHelper.CheckInvokeOnUI(item);
                                    }
                                }
                                else
                                {
                                    // Without a messenger no item can be created, so the file is
                                    // only logged.
                                    Debug.Message(string.Format("ImageViewer - MessengerInstance is null! Can not send AddNewItemMessage!"));
                                }
                            }
                            QuariNex.Platform.Client.Common.DispatcherHelper.CheckInvokeOnUI(delegate
                            {
                                // Selects the last list entry, which is the last added item when
                                // at least one was added; if none was added it is whatever entry
                                // was last before.
                                if (ItemsSource.Count > 0)
                                {
                                    SelectedItem = ItemsSource[ItemsSource.Count - 1];
                                }
                            });
                        });
                    }
            }
        }

        /// <summary>
        /// The bar value and maximum are taken before anything is removed, and the neighbor to
        /// select is worked out from them. For example, with 3 items and the bar at 2, index 1 is
        /// removed and the former third item, now ItemsSource[1], is selected; with the bar at 3,
        /// index 2 is removed and ItemsSource[1] is selected; with one item the image is cleared
        /// and the selection set to null.
        /// </summary>
        private void OnImageEditDeleteToolButton(object sender, RoutedEventArgs e)
        {
            if (ItemsSource != null)
            {
                int value = (int)_trackBarEdit.Value;
                int max = (int)_trackBarEdit.Maximum;

                if (ItemsSource.Count > 0)
                {
                    if (value < 1)
                    {
                        return;
                    }

                    // Display a lovely messagebox
                    if (ShowDeleteMessage && System.Windows.MessageBox.Show(QuariNex.Platform.Localization.Properties.Resources.ImageViewer_Delete_Message, QuariNex.Platform.Localization.Properties.Resources.ImageViewer_Delete_MessageBox_Header, System.Windows.MessageBoxButton.OKCancel)
                        != System.Windows.MessageBoxResult.OK)
                    {
                        return;
                    }

                    // Removes the item that the bar currently shows.
                    ItemsSource.RemoveAt((int)_trackBarEdit.Value - 1);
                }

                if (value != max && max > 1)
                {
                    SelectedItem = ItemsSource[value - 1];
                    return;
                }

                if (value == max && max > 1)
                {
                    SelectedItem = ItemsSource[value - 2];
                    return;
                }

                // if ItemsSource.Count is 0 clear image
                _imageViewEdit.Clear();
                SelectedItem = null;
            }
        }

        /// <summary>
        /// Replaces the image of the selected item with one file and shows it at once; the dialog
        /// is single-select, so the loop below runs at most once.
        /// </summary>
        private void OnImageEditChangeToolButton(object sender, RoutedEventArgs e)
        {
            if (ItemsSource != null && SelectedItem != null)
            {
                OpenFileDialog.Multiselect = false;

                var result = OpenFileDialog.ShowDialog();

                if (result == System.Windows.Forms.DialogResult.OK && OpenFileDialog.FileNames.Length > 0)
                {
                    List<Stream> bitmapStreams = CheckFiles(GetFileInfos(OpenFileDialog.FileNames));

                    if (bitmapStreams.Count > 0 && ItemsSource != null)
                    {
                        foreach (Stream stream in bitmapStreams)
                        {
                            // For a byte[] property the whole file is copied into the item; for a
                            // Stream property the stream itself is stored.
                            SetMember(SelectedItem, stream);
                            if (stream != null)
                            {
                                // The new image is shown directly without going through the bmp
                                // field or changing the stretch mode.
                                BitmapImage stored = new BitmapImage();
                                stream.Position = 0;
                                stored.BeginInit();
                                stored.StreamSource = stream;
                                stored.EndInit();
                                _imageViewEdit.Source = stored;
                            }
                            else
                            {
                                _imageViewEdit.Source = null;
                            }
                        }
                    }
                }
            }
        }
        #endregion

        #region private methods
        /// <summary>
        /// set property (displaymember)
        /// </summary>
        /// <param name="item">object in itemssource</param>
        /// <param name="value">value</param>
        private void SetMember(object item, Stream value)
        {
            // Does nothing for a null item, a missing property or a read-only one. It writes a
            // byte[] copy or the Stream itself, and throws NotSupportedException for any other
            // property type.
            if (item != null)
            {
                Type type = item.GetType();

                string displaymember = string.Empty;
                // DisplayMember is a dependency property and may only be read on the control's
                // thread, and the next line uses the result, so this relies on the helper running
                // the delegate before it returns.
                QuariNex.Platform.Client.Common.DispatcherHelper.CheckInvokeOnUI(delegate
                { displaymember = this.DisplayMember; });

                PropertyInfo prop = type.GetProperty(displaymember);

                if (prop != null && prop.CanWrite == true)
                {
                    object setValue = null;

                    if (prop.PropertyType == typeof(byte[]))
                    {
                        setValue = StreamToByteArray(value);
                    }
                    else if (prop.PropertyType == typeof(Stream))
                    {
                        setValue = value;       
                    }
                    else
                    { 
                        throw new NotSupportedException(string.Format("ImageViewer - DisplayMember type {0} is not supported!", prop.PropertyType));
                    }

                    prop.SetValue(item, setValue, null);   
                }
            }
        }

        /// <summary>
        /// Returns a stream for DisplayMemberProperty
        /// </summary>
        /// <param name="item">object in itemssource</param>
        private Stream GetStream(object item)
        {
            // The read side of SetMember: a byte[] value is wrapped in a MemoryStream and a Stream
            // value is returned as it is, at whatever position it was left. A null value gives
            // null, and any other type throws NotSupportedException.
            Stream returnStream = null;

            if (item != null)
            {
                Type type = item.GetType();

                string displaymember = string.Empty;
                QuariNex.Platform.Client.Common.DispatcherHelper.CheckInvokeOnUI(delegate
                { displaymember = this.DisplayMember; });

                PropertyInfo prop = type.GetProperty(displaymember);

                if (prop != null)
                {
                    // The property is read by name through InvokeMember on the item's runtime
                    // type.
                    object value = type.InvokeMember(prop.Name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.GetProperty, null, item, null);

                    if (value != null)
                    {
                        if (value is byte[])
                        {
                            returnStream = ByteArrayToStream(value as byte[]);
                        }
                        else if (value is Stream)
                        {
                            returnStream = value as Stream;
                        }
                        else
                        {
                            throw new NotSupportedException(string.Format("ImageViewer - DisplayMember type {0} is not supported!", value.GetType()));
                        }
                    }
                }
            }

            return returnStream;
        }
  
        /// <summary>
        /// store bytearray to memorystream
        /// </summary>
        /// <param name="byteArray">bytearray to convert</param>
        /// <returns>memorystream</returns>
        private static Stream ByteArrayToStream(byte[] byteArray)
        {
            if (byteArray != null)
            {
                // Wraps the whole array without copying it, so the stream reads the item's own
                // bytes.
                return new MemoryStream(byteArray, 0, byteArray.Length);
            }

            return null;
        }

        /// <summary>
        /// store Memorystream to bytearray
        /// </summary>
        /// <param name="stream">Stream to convert</param>
        /// <returns>bytearray</returns>
        private byte[] StreamToByteArray(Stream stream)
        {
            byte[] data = null;

            if (stream != null)
            {
                // Rewinds to position 0 so the whole content is copied no matter where earlier
                // readers left the stream; this needs a seekable stream such as the MemoryStream
                // from CheckFiles.
                data = new byte[stream.Length];
                stream.Position = 0;
                stream.Read(data, 0, (int)stream.Length);
            }
            return data;
        }

        /// <summary>
        /// Create an array of FileInfo-Objcets out of a filepath-string
        /// </summary>
        private IEnumerable<FileInfo> GetFileInfos(string[] files)
        {
            // One FileInfo per path, in the order the dialog returned them.
            var filesToReturn = new List<FileInfo>();

            foreach (string file in files)
            {
                FileInfo fileinfo = new FileInfo(file);
                filesToReturn.Add(fileinfo);
            }

            return filesToReturn;
        }

        /// <summary>
        /// Accepts a file only if its extension contains .JPG or .PNG in any case and a BitmapImage
        /// built on it reports a non-zero size; a stream holding each accepted file is what gets
        /// returned. Rejected files are counted and reported once. For example, a.jpg, b.gif and
        /// c.txt give one stream and the message "2" plus the plural text, while a single rejected
        /// file gets the singular text.
        /// </summary>
        private List<Stream> CheckFiles(IEnumerable<FileInfo> files)
        {
            List<Stream> bitmapStreamList = new List<Stream>();

            int unsupportedFiles = 0;

            foreach (FileInfo file in files)
            {
                // Upper-casing makes the check case-insensitive, and extensions such as .jpeg do
                // not pass.
                if (file.Extension.ToUpper().Contains(".JPG") || file.Extension.ToUpper().Contains(".PNG"))
                {
                    MemoryStream stream = new MemoryStream(File.ReadAllBytes(file.FullName));
                    BitmapImage tmp = new BitmapImage();

                    tmp.BeginInit();
                    tmp.StreamSource = stream;
                    tmp.EndInit();

                    if (tmp.PixelHeight != 0 && tmp.PixelWidth != 0)
                    {
                        bitmapStreamList.Add(stream);  
                    }
                    else
                    {
                        unsupportedFiles += 1;
                    }
                }
                else
                {
                    unsupportedFiles += 1;
                }
            }

            if (unsupportedFiles != 0)
            {
                if (unsupportedFiles == 1)
                {
                    System.Windows.MessageBox.Show(QuariNex.Platform.Localization.Properties.Resources.ImageViewer_Selected_file_Unsupported);
                }
                else
                {
                    System.Windows.MessageBox.Show(unsupportedFiles + " " + QuariNex.Platform.Localization.Properties.Resources.ImageViewer_Selected_files_Unsupported);
                }
            }

            return bitmapStreamList;
        }
        #endregion
    }
}
