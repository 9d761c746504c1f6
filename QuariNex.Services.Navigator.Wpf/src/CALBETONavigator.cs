/*
 * The navigator as the client frame sees it (QuariNex.Platform.Client.Core.INavigator), in place of
 * the native toolbar host: the navigator bar (CALBETONavigatorView) with the column browser
 * (CALBETOColumnBrowserUC) below it, shown while the navigator button is checked, and the
 * bar's admin dialog, shown in a window of its own by the bar's admin button or ShowAdminDialog
 * until its close button is clicked. The shell places Element in its window and assigns this
 * object to FrameBase.NavigatorControl.
 */
namespace QuariNex.Services.Navigator.Wpf
{
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;

    using QuariNex.Platform.Client.Core;
    using QuariNex.Services.Navigator.Wpf.Events;
    using QuariNex.Services.Navigator.Wpf.View;

    public class CALBETONavigator : INavigator
    {
        private readonly DockPanel _element = new DockPanel();
        private Window _adminWindow;

        /// <summary>
        /// serviceId names the navigator service of this desktop (NavigatorServiceGateway connects
        /// to it); context is the url of what the window shows, registered with the service.
        /// </summary>
        public CALBETONavigator(string serviceId, string context)
        {
            if (Application.Current != null)
            {
                Application.Current.Properties["NavigatorId"] = serviceId;
            }

            View = new CALBETONavigatorView { ServiceId = serviceId };
            ColumnBrowser = new CALBETOColumnBrowserUC { Visibility = Visibility.Collapsed, Height = View.NavigatorHeight };
            DockPanel.SetDock(View, Dock.Top);
            _element.Children.Add(View);
            _element.Children.Add(ColumnBrowser);

            View.OnNavigatorClickChanged += (s, e) =>
            {
                ColumnBrowser.Visibility = e.NewValue || View.IsOpenedElementsShown ? Visibility.Visible : Visibility.Collapsed;
                if (OnNavigatorButtonClicked != null)
                {
                    OnNavigatorButtonClicked(this, e);
                }
            };
            View.OnAdminDialogClosed += (s, e) =>
            {
                if (_adminWindow != null)
                {
                    _adminWindow.Close();
                }
                if (OnAdminDialogClose != null)
                {
                    OnAdminDialogClose(this, e);
                }
            };
            View.Loaded += (s, e) =>
            {
                if (ColumnBrowser.NavigatorView == null)
                {
                    // The browser starts loading the first column here; the breadcrumb resolves
                    // the context on its worker over the columns in place, so the context is set
                    // once that column is in.
                    ColumnBrowser.NavigatorView = View;
                    EventHandler<ColumnAddedEventArgs> firstColumn = null;
                    firstColumn = (o, a) =>
                    {
                        View.ColumnRepository.ColumnAdded -= firstColumn;
                        View.Context = context;
                    };
                    View.ColumnRepository.ColumnAdded += firstColumn;
                    if (View.AdminDialog != null)
                    {
                        View.ParentWindow = Window.GetWindow(View);
                        ((ButtonBase)View.Template.FindName("btnAdmin", View)).Click += (o, a) => ShowAdminDialog();
                    }
                    View.breadCrumb.internalOpenElementsClickChanged += (o, a) =>
                    {
                        RoutedEventHandler handler = a.NewValue ? OnOpenedElementsShow : OpenedElementsClose;
                        if (handler != null)
                        {
                            handler(this, new RoutedEventArgs());
                        }
                    };
                }
            };
        }

        public event RoutedPropertyChangedEventHandler<bool> OnNavigatorButtonClicked;
        public event RoutedEventHandler OnOpenedElementsShow;
        public event RoutedEventHandler OpenedElementsClose;
        public event RoutedEventHandler OnAdminDialogClose;

        /// <summary>
        /// The bar with the column browser below it, to be placed in the shell's window.
        /// </summary>
        public FrameworkElement Element
        {
            get { return _element; }
        }

        public CALBETONavigatorView View { get; private set; }

        public CALBETOColumnBrowserUC ColumnBrowser { get; private set; }

        public string ServiceId
        {
            get { return View.ServiceId; }
            set { View.ServiceId = value; }
        }

        public FrameworkElement AdminDialog
        {
            get { return View.AdminDialog; }
        }

        public void ShowOpenedElementsView()
        {
            View.IsOpenedElementsShown = !View.IsOpenedElementsShown;
        }

        public void ShowDesktop()
        {
            View.IsOpenedElementsShown = false;
            View.ShowDesktop();
        }

        public void RegisterWindow(string Url, IntPtr hWnd)
        {
            Commands.Commands.RegisterWindow(View.ColumnRepository.ServiceGateway, Url, hWnd, false, View.HideDocument, View.IconType, false);
        }

        public void ShowAdminDialog()
        {
            View.AdminDialog.ShowAdminDialog();
            ShowAdminWindow();
        }

        public void ShowHelpDialog()
        {
            View.AdminDialog.ShowHelpDialog();
            ShowAdminWindow();
        }

        private void ShowAdminWindow()
        {
            _adminWindow = new Window
            {
                Content = View.AdminDialog,
                Owner = View.ParentWindow,
                SizeToContent = SizeToContent.WidthAndHeight,
                ResizeMode = ResizeMode.NoResize,
                WindowStyle = WindowStyle.ToolWindow,
                WindowStartupLocation = WindowStartupLocation.CenterOwner,
                ShowInTaskbar = false
            };
            _adminWindow.ShowDialog();
            _adminWindow.Content = null;
            _adminWindow = null;
        }

        public void ShowOpenedElementsControl()
        {
            View.IsOpenedElementsShown = true;
        }

        public void CloseOpenedElementsControl()
        {
            View.IsOpenedElementsShown = false;
        }

        public void MoveToNextOpenedElement()
        {
            ColumnBrowser.SelectNext();
        }

        public void OpenSelectedOpenedElement()
        {
            ColumnBrowser.OpenSelected();
        }

        public void SetNavigatorVisibility(bool IsVisible)
        {
            ColumnBrowser.SetNavigatorVisibility(IsVisible);
        }

        public void ChangeNavigatorContext(string newContext)
        {
            View.Context = newContext;
        }
    }
}
