/*
 * Hosts the primary module's first frame in a ribbon window. The constructor ties the ribbon to
 * the bar manager and hooks the quick access menu and the Closing event. Initialize reads
 * Environment, so it runs after Environment is set. It finds the module and frame, fills the frame
 * content and places the navigator. It then wires the ribbon loader's events, loads the ribbon,
 * sets the title and shows the window. Two ribbon command ids are handled here: one opens the
 * update dialog and the other closes the window.
 */
using System;
using System.ComponentModel;
using System.Configuration;
using System.Linq;
using System.Reflection;
using System.Windows;
using DevExpress.Xpf.Bars;
using DevExpress.Xpf.Ribbon;
using QuariNex.Platform.Client.Controls;
using QuariNex.Platform.Client.Core;
using QuariNex.Platform.Client.ViewModels;
using QuariNex.Platform.Client.Views;
using QuariNex.Platform.Client.Wpf;
using QuariNex.Services.Navigator.Wpf;
using QuariNex.Services.Navigator.Wpf.Common;
using LocalizationResources = QuariNex.Platform.Localization.Properties.Resources;

namespace QuariNex.Platform.Client.WpfApp
{
    /// <summary>
    /// The main window: shows the first frame of the primary module with the module's ribbon.
    /// </summary>
    public partial class MainWindow : RibbonFrameBase, IMainFrame
    {
        public MainWindow()
        {
            InitializeComponent();
            ribbonControl.Manager = barManager;
            Ribbon = ribbonControl;
            ribbonControl.ToolbarCustomizationMenuShowing += OnToolbarCustomizationMenuShowing;
            Closing += OnClosing;
        }

        /// <summary>
        /// Loads the frame (its container and views), the ribbon, and shows the window.
        /// </summary>
        public void Initialize()
        {
            IModuleSpecification module = Environment.ProductSpecification.GetPrimaryModule();
            if (module == null)
            {
                // This propagates out of Initialize. The startup code in App catches it, shows the
                // message and shuts down.
                throw new Exception(LocalizationResources.ClientWpfApp_EXP_NoPrimaryModule);
            }
            // Only the first frame specification is used, and a module with none raises an error.
            IFrameSpecification frame = module.FrameSpecifications.Values.FirstOrDefault();
            if (frame == null)
            {
                throw new Exception(LocalizationResources.ClientWpfApp_EXP_NoProductSpec);
            }

            // The path has the form /module/frame. For example, a module Main with a frame Start
            // gives "/Main/Start".
            InitializeFrameContent("/" + module.Name + "/" + frame.Name);
            // the navigator of this desktop (stubs/NavigatorHost on this machine) above the frame
            var navigator = new CALBETONavigator(ConfigurationManager.AppSettings["NavigatorId"] ?? "Navigator", Constants.DEFAULT_URL);
            navigatorPlaceholder.Child = navigator.Element;
            NavigatorControl = navigator;
            RibbonLoader.OnExecute += OnRibbonExecute;
            RibbonLoader.OnCanExecute += OnRibbonCanExecute;
            LoadRibbon();

            // The format placeholders receive, in order, the frame title, the module name, the
            // program version and the user's display name.
            SetWindowTitle(string.Format(LocalizationResources.ClientWpfApp_FrameTitle, FrameSpecification.Title, module.Name,
                Assembly.GetExecutingAssembly().GetName().Version, Environment.Context.DisplayName));
            Show();
        }

        private void OnRibbonCanExecute(object sender, RibbonCommandCanExecuteArgs e)
        {
            switch (e.CommandId)
            {
                case "ID_UPDATE_MODULES":
                case "ID_CLOSE_APPLICATION":
                    // Only these two ids are enabled here. Any other id leaves CanExecute as the
                    // event already holds it.
                    e.OriginalEvent.CanExecute = true;
                    break;
            }
        }

        private void OnRibbonExecute(object sender, RibbonCommandExecuteArgs e)
        {
            switch (e.CommandId)
            {
                case "ID_UPDATE_MODULES":
                    ShowUpdateModules();
                    break;
                case "ID_CLOSE_APPLICATION":
                    // Close raises Closing, so OnClosing runs and the views shut down.
                    Close();
                    break;
            }
        }

        /// <summary>
        /// Lists, installs and removes the update packages (UpdateModulesViewModel) in a dialog.
        /// </summary>
        private void ShowUpdateModules()
        {
            var dialog = new UpdateModulesDialog { DataContext = new UpdateModulesViewModel() };
            var window = new Window
            {
                Owner = this,
                Title = LocalizationResources.UpdateModulesDlg_Title,
                Content = dialog,
                Width = 640,
                Height = 480,
                WindowStartupLocation = WindowStartupLocation.CenterOwner,
                ShowInTaskbar = false
            };
            // The dialog is disposed when its window closes, whichever way it is closed.
            // ShowDialog blocks until then.
            window.Closed += (sender, e) => dialog.Dispose();
            window.ShowDialog();
        }

        /// <summary>
        /// The quick access toolbar menu: its caption, and where the toolbar is shown.
        /// </summary>
        private void OnToolbarCustomizationMenuShowing(object sender, ToolbarCustomizationMenuShowingEventArgs e)
        {
            // Inserted at the top as a disabled item, so it reads as a caption and cannot be
            // clicked.
            e.Menu.ItemLinks.Insert(0, new BarButtonItem { Content = LocalizationResources.ClientWpfApp_Ribbon_Customize, IsEnabled = false });

            var above = new BarCheckItem { Content = LocalizationResources.ClientWpfApp_Ribbon_ShowAboveRibbon, IsChecked = ribbonControl.ToolbarShowMode == RibbonQuickAccessToolbarShowMode.ShowAbove };
            // Each handler sets its own mode on any check change, checked or unchecked. IsChecked
            // starts out reflecting the current mode.
            above.CheckedChanged += (s, args) => ribbonControl.ToolbarShowMode = RibbonQuickAccessToolbarShowMode.ShowAbove;
            var below = new BarCheckItem { Content = LocalizationResources.ClientWpfApp_Ribbon_ShowBelowRibbon, IsChecked = ribbonControl.ToolbarShowMode == RibbonQuickAccessToolbarShowMode.ShowBelow };
            below.CheckedChanged += (s, args) => ribbonControl.ToolbarShowMode = RibbonQuickAccessToolbarShowMode.ShowBelow;
            e.Menu.ItemLinks.Add(above);
            e.Menu.ItemLinks.Add(below);
        }

        private void OnClosing(object sender, CancelEventArgs e)
        {
            // The status text is set before OnCloseWindow starts shutting the views down.
            statusText.Text = LocalizationResources.ClientWpfApp_MSG_ApplicationClosing;
            // the views shut down with the window
            OnCloseWindow();
        }
    }
}
