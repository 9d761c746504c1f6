/*
 * Presents a dialog window built on DialogBase. The top holds a header, a wrapped description and
 * an image, the middle row holds a caller-supplied view, and the footer holds an optional checkbox
 * and a strip of twelve predefined buttons that stay collapsed until InitButtons reveals the
 * requested set. Every button fires one shared static command. The per-instance command binding
 * sends Executed to OnButtonClicked and CanExecute to OnCanButtonClick, and both pass the call on
 * to the content view when it also implements IRIBAppDefaultDialog. Text and checkbox state reach
 * the XAML through bindings to this window's own properties, refreshed through PropertyChanged,
 * while Disable and Enable switch the system-menu Close item through User32.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows;
using QuariNex.Controls.Wpf.Common;
using QuariNex.Controls.Wpf.Interfaces;

namespace QuariNex.Controls.Wpf
{
    /// <summary>
    /// Interaction logic for CALBETOAppDefaultDialog.xaml
    /// </summary>
    public partial class CALBETOAppDefaultDialog : DialogBase, IRIBAppDefaultDialog, INotifyPropertyChanged
    {
        #region Delegates

        /// <summary>
        ///   A delegate representing a method that handles ButtonClicked notifications.
        /// </summary>
        public delegate void ButtonClickedEventHandler(CALBETOButtonEventArgs e);

        #endregion

        #region |   Fields / Public Properties  |

        /// <summary>
        /// Single routed command shared by every dialog button and every dialog instance; each
        /// dialog adds its own CommandBinding in Initialize, so a command raised by a button is
        /// handled by the dialog that contains it.
        /// </summary>
        public static System.Windows.Input.RoutedUICommand cmd = new System.Windows.Input.RoutedUICommand();
        /// <summary>
        /// Raised by NotifyPropertyChanged; the XAML bindings on Header, Description and the footer
        /// checkbox properties listen to it to refresh.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        #endregion

        #region Private Fields
        /// <summary>
        /// System-menu command identifier of the Close item, passed to EnableMenuItem as
        /// uIDEnableItem.
        /// </summary>
        const int SC_CLOSE = 0xF060;
        /// <summary>
        /// Value Disable passes as uEnable; EnableFlag below is the value Enable passes to restore
        /// the item.
        /// </summary>
        const int DisableFlag = 2; //0x2
        const int EnableFlag = 0x0;
        private bool _isFooterCheckboxChecked;
        private bool _isFooterCheckboxEnabled;
        private string _footerCheckboxText;
        private string _header;
        private string _description;
        private System.Windows.UIElement _contentView;
        #endregion

        #region Native Methods
        [System.Runtime.InteropServices.DllImport("User32", EntryPoint = "GetSystemMenu")]
        private static extern IntPtr GetSystemMenu(IntPtr hWnd, bool bRevert);

        [System.Runtime.InteropServices.DllImport("User32", EntryPoint = "EnableMenuItem")]
        private static extern int EnableMenuItem(IntPtr hMenu, int uIDEnableItem, int uEnable);
        #endregion

        #region Properties

        /// <summary>
        /// Bound two-way to the footer CheckBox, so a user's click writes back here; unlike Header
        /// and Description, the footer setters notify even when the value is unchanged.
        /// </summary>
        public bool IsFooterCheckboxChecked
        {
            get { return _isFooterCheckboxChecked; }
            set
            {
                _isFooterCheckboxChecked = value;
                this.NotifyPropertyChanged("IsFooterCheckboxChecked");
            }
        }

        public bool IsFooterCheckboxEnabled
        {
            get { return _isFooterCheckboxEnabled; }
            set
            {
                _isFooterCheckboxEnabled = value;
                this.NotifyPropertyChanged("IsFooterCheckboxEnabled");
            }
        }

        /// <summary>
        /// While this is null the XAML DataTrigger collapses the footer checkbox, so it stays
        /// hidden until text is supplied; an empty string still shows it, with no label.
        /// </summary>
        public string FooterCheckboxText
        {
            get { return _footerCheckboxText; }
            set
            {
                _footerCheckboxText = value;
                this.NotifyPropertyChanged("FooterCheckboxText");
            }
        }

        /// <summary>
        /// Notifies only when the value actually changes, so assigning the same string again causes
        /// no binding update.
        /// </summary>
        public string Header
        {
            get { return _header; }
            set
            {
                if (_header != value)
                {
                    _header = value;
                    NotifyPropertyChanged("Header");
                }
            }
        }

        public string Description
        {
            get { return _description; }
            set
            {
                if (_description != value)
                {
                    _description = value;
                    NotifyPropertyChanged("Description");
                }
            }
        }

        /// <summary>
        /// A new view is placed into the layout grid through SetView; assigning the same instance
        /// again is ignored because of the reference check.
        /// </summary>
        public System.Windows.UIElement ContentView
        {
            get { return _contentView; }
            set
            {
                if (_contentView != value)
                {
                    if (_contentView != null)
                        this.GridControl.Children.Remove(_contentView);
                    _contentView = value;
                    if (value != null)
                        SetView(value);
                }
            }
        }

        #endregion

        #region C'Tor's
        /// <summary>
        /// Initializes a new instance of the <see cref="CALBETOAppDefaultDialog"/> class.
        /// </summary>
        public CALBETOAppDefaultDialog()
        {
            // Loads the XAML only: this constructor adds no command binding and shows no buttons,
            // since every button starts Collapsed.
            InitializeComponent();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CALBETOAppDefaultDialog"/> class.
        /// </summary>
        public CALBETOAppDefaultDialog(System.Windows.UIElement contentView, System.Drawing.Bitmap image, string title, string header, string description, MessageBoxButton button)
        {
            // Initialize must come first, because InitButtons sets Visibility on named buttons
            // that exist only after InitializeComponent has run inside it.
            this.Initialize(contentView, image, title, header, description);
            // Resolves to the MessageBoxButton overload, which maps the four standard
            // combinations.
            this.InitButtons(button);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CALBETOAppDefaultDialog"/> class.
        /// </summary>
        public CALBETOAppDefaultDialog(System.Windows.UIElement contentView, System.Drawing.Bitmap image, string title, string header, string description, ERIBButtonTypes button)
        {
            this.Initialize(contentView, image, title, header, description);
            // Resolves to the ERIBButtonTypes overload, which can reveal any of the twelve
            // buttons.
            this.InitButtons(button);
        }
        #endregion

        #region Methods
        // Method called for initializing the data for the control 
        private void Initialize(System.Windows.UIElement contentView, System.Drawing.Bitmap image, string title, string header, string description)
        {
            // Must run before anything below, since HeaderImage, GridControl and the buttons are
            // created here; the command binding added next connects the shared cmd to this
            // instance and reads the clicked button's CALBETOButtonType from e.OriginalSource.
            InitializeComponent();
            //Setting the Button Command
            this.CommandBindings.Add(new System.Windows.Input.CommandBinding(CALBETOAppDefaultDialog.cmd,
                (sender, e) => this.OnButtonClicked((e.OriginalSource as CALBETOButton).CALBETOButtonType),
                (sender, e) => this.OnCanButtonClick(sender, e)));
            this.Title = title;
            this.Header = header;
            this.Description = description;
            this.ContentView = contentView;
            
            // A System.Drawing bitmap cannot serve as a WPF ImageSource, so it is encoded to PNG
            // and decoded again by a BitmapImage; image must therefore be non-null.
            System.IO.MemoryStream memoryStream = new System.IO.MemoryStream();
            image.Save(memoryStream, System.Drawing.Imaging.ImageFormat.Png);
            System.Windows.Media.Imaging.BitmapImage bitMapImage = new System.Windows.Media.Imaging.BitmapImage();
            bitMapImage.BeginInit();
            // BitmapImage gets a fresh stream over the encoded bytes, starting at position zero;
            // the first stream was left at its end by Save.
            bitMapImage.StreamSource = new System.IO.MemoryStream(memoryStream.ToArray());
            bitMapImage.EndInit();
            HeaderImage.Source = bitMapImage;
        }
        
        //Setting the content view in the dialog
        private void SetView(System.Windows.UIElement contentView)
        {
            // Row 2 is the star-sized row of GridControl, between the separator and the footer, so
            // the view takes all remaining height.
            System.Windows.Controls.Grid.SetRow(contentView, 2);
            System.Windows.Controls.Grid.SetColumn(contentView, 0);
            this.GridControl.Children.Add(contentView);
        }

        /// <summary>
        /// Turns off the close button
        /// </summary>
        public void Disable()
        {
            // WindowInteropHelper.Handle is zero until the native window exists, so this is meant
            // for a dialog that has already been shown; bRevert false returns the window's current
            // system menu.
            IntPtr hMenu = GetSystemMenu(new System.Windows.Interop.WindowInteropHelper(this).Handle, false);
            // Greys the Close item of the system menu, whose state the title-bar close button
            // follows.
            EnableMenuItem(hMenu, SC_CLOSE, DisableFlag);
            // Also disables the dialog's whole content, including its buttons, until Enable is
            // called.
            this.IsEnabled = false;
        }

        /// <summary>
        /// Turns on the close button
        /// </summary>
        public void Enable()
        {
            // Reverses Disable: content is re-enabled first, then the Close item is restored with
            // EnableFlag.
            this.IsEnabled = true;
            IntPtr hMenu = GetSystemMenu(new System.Windows.Interop.WindowInteropHelper(this).Handle, false);
            EnableMenuItem(hMenu, SC_CLOSE, EnableFlag);
        }

        /// <summary>
        /// Setting the buttons as per the button type
        /// </summary>
        /// <param name="button"></param>
        private void InitButtons(Common.ERIBButtonTypes button)    
        {
            // Each button's Visibility is recomputed from whether Has reports its type: true
            // becomes Visible and false Collapsed, so if only OK and Cancel are reported, just
            // those two show, in the fixed left-to-right order of the XAML.
            System.Windows.Controls.BooleanToVisibilityConverter booleanToVisibilityConverter = new System.Windows.Controls.BooleanToVisibilityConverter();
            this.Ok_Button.Visibility = (System.Windows.Visibility)booleanToVisibilityConverter.Convert(button.Has(ERIBButtonTypes.OK), null, null, null);
            this.Cancel_Button.Visibility = (System.Windows.Visibility)booleanToVisibilityConverter.Convert(button.Has(ERIBButtonTypes.Cancel), null, null, null);
            this.Yes_Button.Visibility = (System.Windows.Visibility)booleanToVisibilityConverter.Convert(button.Has(ERIBButtonTypes.Yes), null, null, null);
            this.No_Button.Visibility = (System.Windows.Visibility)booleanToVisibilityConverter.Convert(button.Has(ERIBButtonTypes.No), null, null, null);
            this.Apply_Button.Visibility = (System.Windows.Visibility)booleanToVisibilityConverter.Convert(button.Has(ERIBButtonTypes.Apply), null, null, null);
            this.Save_Button.Visibility = (System.Windows.Visibility)booleanToVisibilityConverter.Convert(button.Has(ERIBButtonTypes.Save), null, null, null);
            this.Abort_Button.Visibility = (System.Windows.Visibility)booleanToVisibilityConverter.Convert(button.Has(ERIBButtonTypes.Abort), null, null, null);
            this.Retry_Button.Visibility = (System.Windows.Visibility)booleanToVisibilityConverter.Convert(button.Has(ERIBButtonTypes.Retry), null, null, null);
            this.Ignore_Button.Visibility = (System.Windows.Visibility)booleanToVisibilityConverter.Convert(button.Has(ERIBButtonTypes.Ignore), null, null, null);
            this.Print_Button.Visibility = (System.Windows.Visibility)booleanToVisibilityConverter.Convert(button.Has(ERIBButtonTypes.Print), null, null, null);
            this.None_Button.Visibility = (System.Windows.Visibility)booleanToVisibilityConverter.Convert(button.Has(ERIBButtonTypes.None), null, null, null);
            this.Reset_Button.Visibility = (System.Windows.Visibility)booleanToVisibilityConverter.Convert(button.Has(ERIBButtonTypes.Reset), null, null, null);
        }

        /// <summary>
        /// Setting the buttons as per the messagebutton type 
        /// </summary>
        /// <param name="button"></param>
        private void InitButtons(MessageBoxButton button)   
        {
            // Only sets Visible and relies on every button starting Collapsed in the XAML;
            // on-screen order also comes from the XAML, so YesNoCancel shows Yes, No, Cancel
            // whatever the order of these assignments.
            switch (button)
            {
                case MessageBoxButton.OK:
                    {
                        Ok_Button.Visibility = System.Windows.Visibility.Visible;
                    }
                    break;
                case MessageBoxButton.OKCancel:
                    {
                        Cancel_Button.Visibility = System.Windows.Visibility.Visible;
                        Ok_Button.Visibility = System.Windows.Visibility.Visible;
                    }
                    break;
                case MessageBoxButton.YesNo:
                    {
                        Yes_Button.Visibility = System.Windows.Visibility.Visible;
                        No_Button.Visibility = System.Windows.Visibility.Visible;
                    }
                    break;
                case MessageBoxButton.YesNoCancel:
                    {
                        Yes_Button.Visibility = System.Windows.Visibility.Visible;
                        Cancel_Button.Visibility = System.Windows.Visibility.Visible;
                        No_Button.Visibility = System.Windows.Visibility.Visible;
                    }
                    break;
                // Any other value leaves all buttons collapsed.
                default:
                    break;
            }
        }

        /// <summary>
        /// Setting the footer check box properties
        /// </summary>
        /// <param name="isEnabled"></param>
        /// <param name="isChecked"></param>
        /// <param name="text"></param>
        public void ShowFooterCheckbox(bool isEnabled, bool isChecked, string text)
        {
            // All three setters raise PropertyChanged, so a dialog already on screen updates at
            // once; a null text keeps the checkbox collapsed.
            this.IsFooterCheckboxEnabled = isEnabled;
            this.IsFooterCheckboxChecked = isChecked;
            this.FooterCheckboxText = text;
        }

        #region Overriding Methods
        /// <summary>
        /// This will make full height and width for the message to fill up the available space
        /// </summary>
        /// <param name="sizeInfo"></param>
        protected override void OnRenderSizeChanged(System.Windows.SizeChangedInfo sizeInfo)
        {
            // An explicit Width is a number, while an unset Width is NaN and fails the > 0 test,
            // so the rendered width is used instead: Width 500 gives a description width of 372,
            // and an unset Width with a rendered width of 480 gives 330.
            base.OnRenderSizeChanged(sizeInfo);
            if (Width > 0)
                this.tb_Desc.Width = Width - 128;
            else
                this.tb_Desc.Width = sizeInfo.NewSize.Width - 150;
        }
        #endregion

        #endregion
        #region Events
        #region PropertyChanged events
        /// <summary>
        /// Will be called for raising the Propertychanged  on property value change
        /// </summary>
        /// <param name="propertyName"></param>
        private void NotifyPropertyChanged(string propertyName)
        {
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #endregion

        #region Button events
        /// <summary>
        /// callback methods for button clicks
        /// </summary>
        /// <param name="buttonType"></param>
        public void OnButtonClicked(ERIBButtonTypes buttonType)
        {
            // Subscribers are told before the content view, and the handler receives only the
            // event args, with no sender.
            if (this.ButtonClicked != null)
            {
                this.ButtonClicked(new CALBETOButtonEventArgs(buttonType));
            }
            // The content view receives the same button type after the event has been raised.
            if (this.ContentView is IRIBAppDefaultDialog)   //If the view inside the dialog implements the interface then we will call those methods on button click
            {
                (this.ContentView as IRIBAppDefaultDialog).OnButtonClicked(buttonType);
            }
        }

        /// <summary>
        /// Does when any button can be clicked
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void OnCanButtonClick(object sender, System.Windows.Input.CanExecuteRoutedEventArgs e)
        {
            // Lets the content view decide whether a button can execute; without such a view every
            // visible button is always executable.
            if (this.ContentView is IRIBAppDefaultDialog)    //If the view inside the dialog implements the interface then we will call those methods on can click
            {
                (this.ContentView as IRIBAppDefaultDialog).OnCanButtonClick(sender, e);
            }
            else
            {
                // Executable is the default, so the buttons are never greyed out by the command
                // system here.
                e.CanExecute = true;
            }
        }
        #endregion

        /// <summary>
        /// Occurs when one of the dialog buttons is clicked.
        /// </summary>
        public event ButtonClickedEventHandler ButtonClicked;

        #endregion

    }

    #region NEW EVENT
    //
    // Summary:
    //     Provides data for couple of Windows events.
    public class CALBETOButtonEventArgs : EventArgs
    {
        #region Fields / Public Properties
        private ERIBButtonTypes _button;

        //
        // Summary:
        //     Identifies the button that was clicked.
        //
        // Returns:
        //     One of the enumeration values that identifies the button that was clicked.
        public ERIBButtonTypes Button
        {
            get
            {
                return _button;
            }
            // Set only by the constructor, so the value is fixed for the life of the args.
            private set
            {
                _button = value;
            }
        }

        #endregion

        #region C'tor
        /// <summary>
        /// Initializes a new instance of the <see cref="CALBETOButtonEventArgs"/> class.
        /// </summary>
        /// <param name="button">
        /// One of the enumeration values that indicates which button was clicked.
        /// </param>
        public CALBETOButtonEventArgs(ERIBButtonTypes button)
        {
            this.Button = button;
        }
        #endregion
    }
    #endregion

}
