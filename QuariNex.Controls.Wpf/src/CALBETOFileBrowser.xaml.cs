/*
 * Lets a user pick files through a Windows Forms open-file dialog and shows the result in the text
 * box, whose text is also exposed as the control's content. All instances share one static dialog;
 * each browse sets its instance's Filter and MultiSelect on it first. The click handler reads the
 * dialog's Multiselect flag to choose between showing a full path and showing a
 * semicolon-terminated list of full paths.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using QuariNex.Controls.Localization.Properties;
using QuariNex.Controls.Wpf.Interfaces;

namespace QuariNex.Controls.Wpf
{
    /// <summary>
    /// Interaction logic for CALBETOFileBrowser.xaml
    /// </summary>
    public partial class CALBETOFileBrowser : UserControl,IRIBControl
    {
        /// <summary>
        /// There is one dialog for the whole process, so each browse applies its own instance's
        /// Filter and MultiSelect before showing it.
        /// </summary>
        static System.Windows.Forms.OpenFileDialog fileDialog = new System.Windows.Forms.OpenFileDialog();

        public static readonly DependencyProperty FilterProperty = DependencyProperty.Register("Filter", typeof(string),
                                            typeof(CALBETOFileBrowser), new FrameworkPropertyMetadata(string.Empty,
                                                   new PropertyChangedCallback(OnFilterValueChanged)));
        public CALBETOFileBrowser()
        {
            InitializeComponent();
            btnBrowse.Content = QuariNex.Controls.Localization.Properties.Resources.ControlGallery_Wpf_BTN_CALBETOFileBrowser_FileBrowserTitle;
            btnBrowse.Click += btnBrowser_Click;
        }

        public string Filter
        {
            get { return (string)GetValue(FilterProperty); }
            set { SetValue(FilterProperty, value); }
        }

        private static void OnFilterValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // The value is passed to the dialog unchanged, so it must follow the dialog's
            // "description|pattern" pairing or the dialog throws.
            fileDialog.Filter = e.NewValue as string;            
        }

        public static readonly DependencyProperty MultiSelectProperty = DependencyProperty.Register("MultiSelect", typeof(bool),
                                            typeof(CALBETOFileBrowser), new FrameworkPropertyMetadata(false));

        public bool MultiSelect
        {
            get { return (bool)GetValue(MultiSelectProperty); }
            set { SetValue(MultiSelectProperty, value); }
        }

        public string SelectedFileName
        {
            get
            {
                return this.txtFileBrowser.Text;
            }
            set
            {
                this.txtFileBrowser.Text= value;
            }
        }

        private void btnBrowser_Click(object sender, RoutedEventArgs e)
        {
            fileDialog.Filter = string.IsNullOrEmpty(this.Filter)
                                   ? string.Format("{0}|*.*", QuariNex.Controls.Localization.Properties.Resources.ControlGallery_Wpf_INFO_CALBETOFileBrowser_AllFilesFilterINFO)
                                   : this.Filter;
            fileDialog.Multiselect = this.MultiSelect;
            if (fileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                if (fileDialog.Multiselect)
                {
                    // The text is cleared first so paths append to an empty string. For example,
                    // picking a.txt and b.txt from C:\docs yields "C:\docs\a.txt;C:\docs\b.txt;", with a
                    // trailing separator.
                    this.SelectedFileName = string.Empty;
                    foreach (string file in fileDialog.FileNames)
                    {
                        this.SelectedFileName += file + ";";
                    }
                }
                else
                    this.SelectedFileName = fileDialog.FileName;
            }
        }


        /// <summary>
        /// Get the Control Content.
        /// </summary>
        public object ControlContent
        {
            // This reads the text box, so it also reflects anything typed by hand, not only the
            // last dialog pick.
            get { return this.SelectedFileName; }
        }

        /// <summary>
        /// gets the provided ContentControl
        /// </summary>
        /// <returns>ContentControl</returns>
        public Control CALBETOControl
        {
            get
            {
                return this;
            }
        }
    }
}
