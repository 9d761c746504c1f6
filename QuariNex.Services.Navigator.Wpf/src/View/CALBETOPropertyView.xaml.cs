/*
 * Shows a document's picture and action buttons for a column item. The constructor loads a
 * fallback image from the application folder. Each DataContext change, for example through
 * CurrentContext, looks for a project picture in the item's document directory and shows it,
 * falling back to the default image otherwise. The Open, Print and Properties buttons forward menu
 * IDs to the item's view model.
 */
using System;

using System.Windows;
using System.Windows.Controls;

using QuariNex.Services.Navigator.Wpf.ViewModel;
using System.IO;
using System.Windows.Media.Imaging;
using System.Diagnostics;
using QuariNex.Services.Navigator.Wpf.Common;
using QuariNex.Services.Navigator.Localization.Properties;
using System.Windows.Interop;
using System.Windows.Threading;
namespace QuariNex.Services.Navigator.Wpf.View
{
    /// <summary>
    /// Interaction logic for CALBETOPropertyView.xaml
    /// </summary>
    public partial class CALBETOPropertyView : UserControl
    {
        /// <summary>
        /// Last DataContext cast to ColumnItemViewModel by the DataContextChanged handler; null
        /// when the context is anything else.
        /// </summary>
        private ColumnItemViewModel colItemVM = null;
        private ColumnItemViewModel _currentContext;
        public CALBETOPropertyView()
        {
            InitializeComponent();

            // Set before the handler is attached, so this first assignment does not run the
            // picture lookup; the view itself is not a ColumnItemViewModel, so the button handlers
            // do nothing until CurrentContext supplies one.
            this.DataContext = this;
            this.DataContextChanged += new DependencyPropertyChangedEventHandler(CALBETOPropertyView_DataContextChanged);

            string defaultPic = AppDomain.CurrentDomain.BaseDirectory + "Pics\\PROJ_default.png";
            if (File.Exists(defaultPic))
            {
                BitmapImage bmImageSrc = new BitmapImage();
                bmImageSrc.BeginInit();
                // OnLoad decodes the whole file by EndInit, so the image does not keep the file
                // open after loading.
                bmImageSrc.CacheOption = BitmapCacheOption.OnLoad;
                bmImageSrc.CreateOptions = BitmapCreateOptions.IgnoreImageCache;  //-- to load updated image
                bmImageSrc.UriSource = new Uri(defaultPic);
                bmImageSrc.EndInit();
                imgDefault.Source = bmImageSrc;
            }
        }

        private void CALBETOPropertyView_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            bool isProjectPictureDisplayed = false;
            colItemVM = this.DataContext as ColumnItemViewModel;

            // A null item or a null DocDir skips the lookup and leaves the default image showing.
            if (colItemVM != null && colItemVM.DocDir != null)
            {
                string docDir = colItemVM.DocDir;

                Trace.WriteLine("NavigatorService: Retrieving from Document Directory: " + docDir);

                string projectPicFileName = string.Empty;
                // The picture must sit directly in the document directory under the fixed name in
                // Constants.DEFAULT_PROJECT_PICTURE.
                projectPicFileName = docDir + "\\" + Constants.DEFAULT_PROJECT_PICTURE;

                if (File.Exists(projectPicFileName))
                {
                    Trace.WriteLine("NavigatorService: Displaying Default Picture: " + projectPicFileName);
                    DisplayProjectPicture(projectPicFileName);
                    isProjectPictureDisplayed = true; 
                }
              
            }

            // Covers a null item, a null DocDir and a missing picture file alike.
            if (!isProjectPictureDisplayed)
            {
                imgDefault.Visibility = System.Windows.Visibility.Visible;
                imgProjectPic.Visibility = System.Windows.Visibility.Collapsed;
            }
        }

        private void DisplayProjectPicture(string path)
            {
            // Clearing the old source first means a failing load leaves no picture from a previous
            // item behind.
            imgProjectPic.Source = null;

            //-- display project image
            imgDefault.Visibility = System.Windows.Visibility.Collapsed;
            imgProjectPic.Visibility = System.Windows.Visibility.Visible;

            BitmapImage bmImageSrc = new BitmapImage();
            bmImageSrc.BeginInit();
            bmImageSrc.CacheOption = BitmapCacheOption.OnLoad;
            bmImageSrc.CreateOptions = BitmapCreateOptions.IgnoreImageCache;  //-- to load updated image
            bmImageSrc.UriSource = new Uri(path);
            bmImageSrc.EndInit();
            imgProjectPic.Source = bmImageSrc;
        }
        
        /// <summary>
        /// Current context passed for the CALBETO Property View.
        /// </summary>
        public ColumnItemViewModel CurrentContext
        {
            get
            {
                return _currentContext;
            }
            set
            {
                _currentContext = value;
                // When the value differs, this raises DataContextChanged, which refreshes the
                // picture for the new item.
                this.DataContext = _currentContext;
            }
        }
    
        #region CALBETOPropertyWrapPanel Buttons
        private void btnOpen_Click(object sender, RoutedEventArgs e)
        {
            var colItemVM = this.DataContext as ColumnItemViewModel;
            if (colItemVM != null)
            {
                if (colItemVM.CanOpen)
                {
                    colItemVM.ExecuteMenu(Constants.OPEN_ID);
                    // Hiding the navigator is queued on the dispatcher, so it runs after the
                    // current click handling has finished rather than inside it.
                    this.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new Action(() =>
                    {
                        colItemVM.ColumnRepository.SetNavigatorVisibility(false);
                    }));
                }
                else
                {
                    // On the UI thread this Invoke runs at once; the message box is owned by the
                    // root window found from the repository's handle through HwndSource.
                    this.Dispatcher.Invoke(new Action(() =>
                    {
                        var window = (Window)HwndSource.FromHwnd(colItemVM.ColumnRepository.Handle).RootVisual;
                        MessageBox.Show(window, string.Format(Localization.Properties.Resources.Client_PopUp_DocCannotBeOpened, colItemVM.Text), Localization.Properties.Resources.Client_MSG_DocCannotBeOpenedCaption, MessageBoxButton.OK);
                    }));
                }
            }
        }
        private void btnPrint_Click(object sender, RoutedEventArgs e)
        {
            var colItemVM = this.DataContext as ColumnItemViewModel;
            if (colItemVM != null)
            {
                colItemVM.ExecuteMenu(Constants.PRINT_ID);
            }
        }

        private void btnProperty_Click(object sender, RoutedEventArgs e)
        {
            var colItemVM = this.DataContext as ColumnItemViewModel;
            if (colItemVM != null)
            {
                colItemVM.ExecuteMenu(Constants.PROPERTIES_ID);
            }
        }

        #endregion
        #region

        /// <summary>
        /// These answer false while the view is its own DataContext; btnOpen_Click reads the item's
        /// CanOpen instead.
        /// </summary>
        public bool CanOpen { get { return false; } }

        public bool CanShowProperties { get { return false; } }

        public bool CanPrint { get { return false; } }

        #endregion
    }
}
