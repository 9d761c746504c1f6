/*
 * Wraps a text box and a browse button into a save-file picker. Clicking the button shows a
 * SaveFileDialog, and when the user confirms, the chosen path is copied into the text box, which
 * SelectedFileName reads and writes. Filter text reaches the dialog only through the DialogFilter
 * change callback. One dialog instance is reused for every click.
 */
namespace QuariNex.Controls.Wpf
{
    #region Using Directives

    using System.Windows;
    using System.Windows.Controls;
    using Microsoft.Win32;
    using QuariNex.Controls.Localization.Properties;
    using QuariNex.Controls.Wpf;

    #endregion

    /// <summary>
    /// CALBETO File Save Dialog
    /// </summary>
    public partial class CALBETOFileSaveDialog : UserControl
    {
        /// <summary>
        /// Created once per control and reused by every browse click, so the Filter set by the
        /// callback and the last chosen FileName carry over between clicks.
        /// </summary>
        private SaveFileDialog fileDialog = new SaveFileDialog();

        /// <summary>
        /// Constructor
        /// </summary>
        public CALBETOFileSaveDialog()
        {
            this.InitializeComponent();
            this.btnBrowse.Click += this.btnBrowser_Click;
            // Setting the property here runs OnDialogFilterChanged, which copies this default
            // filter into fileDialog. The text before the bar is the label shown in the dialog,
            // and *.* is the pattern that matches every file.
            this.DialogFilter = string.Format("{0}|*.*", QuariNex.Controls.Localization.Properties.Resources.ControlGallery_Wpf_INFO_CALBETOFileBrowser_AllFilesFilterINFO);
        }

        #region Dependency Properties
        /// <summary>
        /// Dependency property for the filter of the save file dialog
        /// </summary>
        public static readonly DependencyProperty DialogFilterProperty
           = DependencyProperty.Register("DialogFilter", typeof(string), typeof(CALBETOFileSaveDialog),
                                         new FrameworkPropertyMetadata(string.Empty,
                                         new PropertyChangedCallback(OnDialogFilterChanged)));
        public string DialogFilter
        {
            get { return (string)GetValue(DialogFilterProperty); }
            set { SetValue(DialogFilterProperty, value); }
        }

        /// <summary>
        /// This is a plain property, not a dependency property: it reads and writes the text box
        /// directly, so it also returns anything the user typed by hand.
        /// </summary>
        public string SelectedFileName
        {
            get
            {
                return this.txtFileBrowser.Text;
            }
            set
            {
                this.txtFileBrowser.Text = value;
            }
        }
        #endregion

        #region Proc
        /// <summary>
        /// Callback for "DialogFilter" property
        /// </summary>
        /// <param name="d"></param>
        /// <param name="e"></param>
        private static void OnDialogFilterChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            try
            {
                var ctrl = d as CALBETOFileSaveDialog;
                // An empty filter is not passed on, so the dialog keeps whatever filter it had
                // before.
                if (ctrl != null && !string.IsNullOrEmpty(e.NewValue as string))
                {
                    ctrl.fileDialog.Filter = e.NewValue.ToString();
                }
            }
            catch (System.ArgumentException ex)
            {
                // SaveFileDialog.Filter throws ArgumentException when the text is not made of
                // label|pattern pairs; the message is shown, and the previous filter stays in
                // effect.
                var message = string.Format(QuariNex.Controls.Localization.Properties.Resources.ControlGallery_Wpf_ERR_CALBETOSaveFileBrowser_DialogFilterError, ex.Message);
                MessageBox.Show(message, QuariNex.Controls.Localization.Properties.Resources.ControlsWpf_TXT_Error, MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Callback for the "Browse" button
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnBrowser_Click(object sender, RoutedEventArgs e)
        {
            // RestoreDirectory makes the dialog put the current directory back after it closes.
            this.fileDialog.RestoreDirectory = true;
            var dialogResult = this.fileDialog.ShowDialog();
            // ShowDialog returns a nullable bool; cancelling or closing gives false, which leaves
            // the text box unchanged.
            if (dialogResult == true)
            {
                this.SelectedFileName = this.fileDialog.FileName;
            }
        }
        #endregion
    }
}
