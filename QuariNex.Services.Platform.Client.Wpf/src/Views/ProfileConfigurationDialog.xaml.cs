/*
 * Hosts a ProfileSettingsViewModel in a dialog window. The view model's begin, error and end apply
 * events drive the cursor, an error question and the outward ApplySettingEvent, and its
 * RequestClose event closes the window. Both constructors create the view model and wire it
 * through InitializeViewModel; only the profile-type constructor assigns a new FrameId. The nested
 * SystemMenuManager trims the window's Win32 system menu, but its methods only subscribe to
 * SourceInitialized, so the removals happen later, once the window handle exists, in the order the
 * calls were made.
 */
namespace QuariNex.Services.Platform.Client.Wpf.Views
{
    using System;
    using System.Windows;

    using Logic.BusinessProxies;

    using QuariNex.Controls.Wpf;
    using QuariNex.Platform.Client.Wpf;

    using Logic.ViewModels;

    using QuariNex.Platform.Client.Core;
    using QuariNex.Services.Platform.Client.Core;

    using QuariNex.Services.Platform.Localization.Properties;

    /// <summary>
    /// Interaction logic for ProfileConfigurationDialog.xaml
    /// </summary>
    public partial class ProfileConfigurationDialog : QuariNex.Platform.Client.Wpf.DialogBase
    {
        #region Fields

        private ProfileSettingsViewModel _viewModel;

        #endregion

        #region Event

        public event ApplyEvent ApplySettingEvent;

        #endregion

        #region Constructor

        public ProfileConfigurationDialog()
        {
            this.InitializeComponent();

            this._viewModel = new ProfileSettingsViewModel();

            this.InitializeViewModel();

            // The removals run in subscription order once the window is initialized, so the
            // position 1 removal below applies to a menu already shortened by RemoveMinMaxMenu.
            SystemMenuManager.RemoveMinMaxMenu(this);
            SystemMenuManager.RemoveWindowSystemMenuItem(this, 1);
        }

        public ProfileConfigurationDialog(EProfileType profileType)
        {
            this.InitializeComponent();

            this.FrameId = Guid.NewGuid().ToString();

            this._viewModel = new ProfileSettingsViewModel(profileType);

            this.InitializeViewModel();

            SystemMenuManager.RemoveMinMaxMenu(this);
            SystemMenuManager.RemoveWindowSystemMenuItem(this, 1);
        }

        #endregion

        #region Public Methods

        public string FrameId { get; set; }

        #endregion

        #region Internal Methods

        private void InitializeViewModel()
        {
            this._viewModel.BeginApplyEvent += this.ViewModel_BeginApplyEvent;
            this._viewModel.ApplyErrorEvent += this.ViewModel_ApplyErrorEvent;
            this._viewModel.EndApplyEvent += this.ViewModel_EndApplyEvent;
            AttachRequestCloseEventHandler(this._viewModel);
            this.DataContext = this._viewModel;
            this.ItemListView.DataContext = this._viewModel;
        }

        #endregion

        #region Events of view model

        private void ViewModel_ApplyErrorEvent(object sender, EventArgs e)
        {
            // Only a Yes answer resets state: all bindings of the active view model are refreshed,
            // the ADS path flag is set back to valid, and dirty and error state are cleared. Any
            // other answer leaves the view model as it was.
            var dialog = new CALBETOQuestionDialog(QuariNex.Services.Platform.Localization.Properties.Resources.ClientWpf_ProfileConfigurationDilaog_FailedToSave);
            if (dialog.Show() == MessageBoxResult.Yes)
            {
                this._viewModel.ActiveViewModel.NotifyAllPropertyChanged();
                this._viewModel.IsAdsPathValid = true;
                this._viewModel.CleanDirtyState();
                this._viewModel.CleanError();
            }
        }

        private void ViewModel_EndApplyEvent(object sender, EventArgs e)
        {
            if (ApplySettingEvent != null)
            {
                // The profile model is cast to IModel, which throws InvalidCastException if the
                // model does not implement it.
                ApplySettingEvent((IModel)this._viewModel.ProfileModel);
            }

            this.Cursor = System.Windows.Input.Cursors.Arrow;
        }

        private void ViewModel_BeginApplyEvent(object sender, EventArgs e)
        {
            this.Cursor = System.Windows.Input.Cursors.Wait;
        }

        #endregion

        #region Event handler

        private void AttachRequestCloseEventHandler(ProfileSettingsViewModel viewModel)
        {
            EventHandler handler = null;
            // The handler removes itself before closing, so it runs at most once and the view
            // model keeps no reference to this dialog through it.
            handler = (obj, e) =>
                      {
                          viewModel.RequestClose -= handler;
                          this.Close();
                      };

            viewModel.RequestClose += handler;
        }

        private void DialogBase_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            this.CancelButton.Focus();
        }
        #endregion

        #region Internal classes

        public static class SystemMenuManager
        {
            #region Constants and Fields

            /// <summary>
            /// With MF_BYPOSITION, RemoveMenu treats its second argument as a zero-based item
            /// position rather than a command ID.
            /// </summary>
            private const int MF_BYPOSITION = 1024;
            private const int MF_DISABLED = 2;

            private const int MinMaxMenuIndex = 3;
            private const int RestoreMenuIndex = 0;

            #endregion

            #region Methods

            [System.Runtime.InteropServices.DllImport("user32.dll")]
            private static extern IntPtr GetSystemMenu(IntPtr hwnd, int revert);

            [System.Runtime.InteropServices.DllImport("user32.dll")]
            private static extern int GetMenuItemCount(IntPtr hmenu);

            [System.Runtime.InteropServices.DllImport("user32.dll")]
            private static extern int RemoveMenu(IntPtr hmenu, int npos, int wflags);

            [System.Runtime.InteropServices.DllImport("user32.dll")]
            private static extern int DrawMenuBar(IntPtr hwnd);

            public static void RemoveWindowSystemMenu(System.Windows.Window window)
            {
                if (window == null)
                {
                    return;
                }

                window.SourceInitialized += (s, e) =>
                    {
                        var helper = new System.Windows.Interop.WindowInteropHelper(window);
                        var windowHandle = helper.Handle;
                        var systemMenu = SystemMenuManager.GetSystemMenu(windowHandle, 0);
                        var iCnt = SystemMenuManager.GetMenuItemCount(systemMenu);

                        // Items are removed from the last position down, so each remaining index
                        // still refers to an item that is present. For a four-item menu, positions
                        // 3, 2, 1 and 0 are removed in turn.
                        for (var i = iCnt - 1; i >= 0; i--)
                        {
                            SystemMenuManager.RemoveMenu(systemMenu, i, SystemMenuManager.MF_BYPOSITION | SystemMenuManager.MF_DISABLED);
                        }
                    };
            }

            public static void RemoveWindowSystemMenuItem(System.Windows.Window window, int itemIndex)
            {
                if (window == null)
                {
                    return;
                }

                // The handle from WindowInteropHelper is only valid once the HWND exists, which is
                // why the work waits for SourceInitialized. That event is raised once per window,
                // so calls made after it has fired have no effect.
                window.SourceInitialized += (s, e) =>
                {
                    var helper = new System.Windows.Interop.WindowInteropHelper(window);
                    var windowHandle = helper.Handle;
                    var systemMenu = SystemMenuManager.GetSystemMenu(windowHandle, 0);

                    SystemMenuManager.RemoveMenu(systemMenu, itemIndex, SystemMenuManager.MF_BYPOSITION | SystemMenuManager.MF_DISABLED);
                    DrawMenuBar(windowHandle);
                };

            }

            #endregion

            public static void RemoveMinMaxMenu(System.Windows.Window window)
            {
                // Positions shift down after every removal. Removing position 3 twice takes out
                // the item at 3 and then the one that moved into its place, and position 0 is then
                // removed from the shortened menu.
                RemoveWindowSystemMenuItem(window, MinMaxMenuIndex);
                RemoveWindowSystemMenuItem(window, MinMaxMenuIndex);
                RemoveWindowSystemMenuItem(window, RestoreMenuIndex);
            }

        }

        #endregion
    }
}
