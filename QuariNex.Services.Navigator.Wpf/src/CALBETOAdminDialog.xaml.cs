/*
 * Implements a WPF user control that shows either an administration menu or a help menu, next to
 * product information and a tree of documentation files. ShowAdminDialog or ShowHelpDialog sets a
 * dependency property. On first use, its change callback fetches the admin command dictionary on a
 * background worker. Then, on the dispatcher, it loads product info, parses the menu XML for both
 * modes, builds the documentation tree and reads the help path before FinalInitialization binds
 * the chosen menu. Later mode changes only rerun FinalInitialization. Repository must be set
 * before a mode is set, because loading reads its ServiceGateway; product info lives in static
 * properties shared by all instances.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Reflection;
using System.Xml;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using System.Windows.Threading;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;

using QuariNex.Platform.Client.Common;
using QuariNex.Platform.Core;
using QuariNex.Services.Platform.Client.Core;
using QuariNex.Services.Navigator.ServiceDomain;
using QuariNex.Services.Navigator.Wpf.Common;
using QuariNex.Services.Navigator.Wpf.Model;
using QuariNex.Services.Navigator.Wpf.Commands;
using QuariNex.Services.Navigator.Wpf.ViewModel;
using QuariNex.Services.Navigator.Localization.Properties;
using QuariNex.Services.Platform.Client.Wpf.Views;
using QuariNex.Services.Platform.Client.Logic.BusinessProxies;
using QuariNex.Services.Platform.Client.Logic.Models;
using QuariNex.Platform.Client.Wpf;
using QuariNex.Platform.Client.Wpf.Extension;


namespace QuariNex.Services.Navigator.Wpf
{
    /// <summary>
    /// Dialog showing the administration or help menu together with the product information
    /// </summary>
    public partial class CALBETOAdminDialog : System.Windows.Controls.UserControl, INotifyPropertyChanged
    {
        /// <summary>
        /// An event raised to notify the owner window that the user closed the window
        /// </summary>
        public event RoutedEventHandler OnAdminDialogClose;

        /// <summary>
        /// Help file path read from the service gateway during the first load; it is handed to
        /// HelpProvider when the sub-item with the fixed numeric Id is picked.
        /// </summary>
        private string _helpFile = string.Empty;

        // Dependency Property to attach the dialogMode
        static readonly DependencyProperty AdminDialogModeProperty =
            DependencyProperty.Register("AdminDialogMode", typeof(DialogMode), typeof(CALBETOAdminDialog), new UIPropertyMetadata(DialogMode.None, OnDialogModeChanged));

        /// <summary>
        /// Admin command entries keyed by Id. The background worker replaces this with whatever
        /// GetAdminItems returns, which may be null. It starts empty, so lookups made before
        /// loading finishes find nothing.
        /// </summary>
        private Dictionary<string, IconData> _adminDictionary = new Dictionary<string, IconData>();

        private string _icon = string.Empty;

        /// <summary>
        /// Top menu item whose Selected flag is currently set. It is remembered so the flag can be
        /// cleared when another item is chosen.
        /// </summary>
        private AdminMenuViewModel _previousMenuItem;

        /// <summary>
        /// Server profile dialog while it is open; ServDialog_Closed sets it back to null.
        /// </summary>
        private ProfileConfigurationDialog _serverConfDialog;

        /// <summary>
        /// Client profile dialog while it is open; ConfDialog_Closed sets it back to null.
        /// </summary>
        private ProfileConfigurationDialog _clientConfDialog;

        /// <summary>
        /// Set only when the whole first load, including the help path, finishes without a
        /// NavigatorException. Until then every mode change starts the load again.
        /// </summary>
        private bool _isLoaded;

        public CALBETOAdminDialog()
        {
            InitializeComponent();
            // Any mode other than Administration, including the registered default None, selects
            // the help icon. FinalInitialization sets the icon again once a mode is chosen.
            switch (this.AdminDialogMode)
            {
                case DialogMode.Administration:
                    this.Icon = "/QuariNex.Services.Navigator.Wpf;Component/Resources/btnAdminWhite.png";
                    break;
                default:
                    this.Icon = "/QuariNex.Services.Navigator.Wpf;Component/Resources/btnHelpWhite.png";
                    break;
            }
        }

        #region Menu handling

        /// <summary>
        /// Whenever a new top menu item is selected handle it
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void LbMenuItems_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // This handler also runs when the selection is cleared, for example by
            // BdVersion_MouseEnter. That adds no items, so nothing happens.
            if (e.AddedItems.Count > 0)
            {
                // Choosing a top item replaces the version panel with the sub-item list.
                GrdVersion.Visibility = Visibility.Collapsed;
                LbSubMenuItems.Visibility = Visibility.Visible;
                Grid.SetRowSpan(LbSubMenuItems, 1);

                if (this._previousMenuItem != null)
                {
                    this._previousMenuItem.Selected = false;
                }

                var item = e.AddedItems[0] as AdminMenuViewModel;

                // The documentation item is recognised by its localized caption, which
                // ParseMenuFunctionsFile builds from the same resources. Only then is the tree
                // shown, and the sub-item list keeps a single row.
                if (item.Text == QuariNex.Services.Navigator.Localization.Properties.Resources.HelpMenu_TXT_DocumentationMain)
                {
                    Treeview_Documentation.Visibility = Visibility.Visible;
                }
                else
                {
                    // Without the documentation tree, the sub-item list spans both rows.
                    Grid.SetRowSpan(LbSubMenuItems, 2);
                    Treeview_Documentation.Visibility = Visibility.Collapsed;
                }

                LbSubMenuItems.ItemsSource = item.Items;
                item.Selected = true;
                _previousMenuItem = item;
            }
        }

        /// <summary>
        /// Returns the admin item with the given id or null if there is none
        /// </summary>
        /// <param name="id"></param>
        private IconData GetAdminItem(string id)
        {
            // Returns null both when the dictionary is null and when the Id is missing, so callers
            // need only one null check.
            if (this._adminDictionary != null && this._adminDictionary.ContainsKey(id))
            {
                return this._adminDictionary[id];
            }
            return null;
        }

        /// <summary>
        /// The product title.
        /// </summary>
        public static string ProductTitle
        {
            get;
            private set;
        }

        public static string ProductVersion
        {
            get;
            private set;
        }

        public static string ProductUpdateVersion
        {
            get;
            private set;
        }

        public static string CustomerName
        {
            get;
            private set;
        }

        public static string ServiceNumber
        {
            get;
            private set;
        }

        /// <summary>
        /// Fills the static product properties on the first call that finds ProductTitle empty.
        /// Sources are tried in order: an IProductConfigurationProvider export, a config.cfg file,
        /// the executable's version info, and finally the environment's configuration name. The
        /// guard tests only ProductTitle, so if every source yields an empty title, the next call
        /// loads again. ProductUpdateVersion is recomputed on every call.
        /// </summary>
        private void InitializeProductInfo()
        {
            if (string.IsNullOrEmpty(ProductTitle))
            {
                ProductUpdateVersion = ProductTitle = ProductVersion = string.Empty;
                
                // this triggers the loading of the system module
                ModuleLoader.Instance.LoadModule(ConfigurationManager.AppSettings["ProviderModule"] ?? "iTWO.Common", null).Wait();
  
                // trying to get the product informationen
                var productConfigurationProvider = ClientEnvironment.Instance.CompositionContainer.GetExportedValueOrDefault<IProductConfigurationProvider>();
                
                // The provider export is the only source of CustomerName and ServiceNumber; on
                // every fallback path they stay empty.
                if (null != productConfigurationProvider)
                {
                    ProductTitle = productConfigurationProvider.ProductTitle;
                    ProductVersion = productConfigurationProvider.ProductVersion;
                    CustomerName = productConfigurationProvider.CustomerName;
                    ServiceNumber = productConfigurationProvider.ServiveNumber;
                }
                else
                {
                    ProductVersion = string.Empty;
                    ProductTitle = string.Empty;
                    CustomerName = string.Empty;
                    ServiceNumber = string.Empty;

                    // this is a 'fallback'
                    var configFile = System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "config.cfg");
                    // The copy in the base directory wins; the process's current directory is
                    // tried only when that one is missing.
                    if (!File.Exists(configFile))
                    {
                        configFile = System.IO.Path.Combine(Environment.CurrentDirectory, "config.cfg");
                    }

                    if (File.Exists(configFile))
                    {
                        try
                        {
                            var configItems = File.ReadAllLines(configFile);

                            // True while the lines being read belong to the [ProductInfo] section.
                            bool productInfoFound = false;

                            foreach (var item in configItems)
                            {
                                // Any line starting with '[' opens a section. Only an exact
                                // "[ProductInfo]" switches reading on, and the next header
                                // switches it off again.
                                if (item.Length > 0 && '[' == item[0])
                                {
                                    productInfoFound = "[ProductInfo]" == item;
                                }
                                else if (productInfoFound)
                                {
                                    // Only lines with exactly one '=' are used. "Version=1.2" sets
                                    // ProductVersion to "1.2", but "Name=A=B" splits into three
                                    // parts and is skipped. Blank lines split into one part and
                                    // are skipped too. Key matching is case-sensitive, and a later
                                    // duplicate key overwrites an earlier one.
                                    var kv = item.Split('=');
                                    if (2 == kv.Length)
                                    {
                                        switch (kv[0])
                                        {
                                            case "Name":
                                                ProductTitle = kv[1];
                                                break;
                                            case "Version":
                                                ProductVersion = kv[1];
                                                break;
                                        }
                                    }
                                }
                            }
                        }
                        catch
                        {
                            // ignored for the moment
                        }
                    }
                    else
                    {
                        // Without a config file, the title and version come from the file version
                        // info of the named executable in the base directory.
                        var iTWOExe = System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "iTWO.Exe");
                        if (File.Exists(iTWOExe))
                        {
                            FileVersionInfo fileVersionInfo = FileVersionInfo.GetVersionInfo(iTWOExe);
                            ProductTitle = fileVersionInfo.ProductName;
                            ProductVersion = fileVersionInfo.ProductVersion;
                        }
                        else
                        {
                            // Last resort: only the title is set, and the version stays empty.
                            ProductTitle = ClientEnvironment.Instance.ProductConfigName;
                        }
                    }
                }
            }

            // handling the update info thing
            var application = Application.Current as QuariNex.Platform.Client.Core.IApplication;
            // The update text is the title and build joined by a space. A title "Update" with
            // build "12" gives "Update 12". The text is left unchanged when the application
            // exposes no update item.
            if (null != application && null != application.UpdateModuleItem)
            {
                ProductUpdateVersion = application.UpdateModuleItem.Title + " " + application.UpdateModuleItem.Build;
            }
        }

        /// <summary>
        /// Parse the xml that defines the menu items and its submenu items
        /// </summary>
        /// <param name="menuType"></param>
        /// <param name="menu"></param>
        private void ParseMenuFunctionsFile(string menuType, List<AdminMenuViewModel> menu)
        {
            // Load the MenuFunctions.xml that contains the menu definitions from the file system
            string strPath = System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Configuration\\MenuFunctions.xml");
            // If Configuration\MenuFunctions.xml is missing from the base directory, the passed
            // menu list stays empty.
            if (File.Exists(strPath))
            {
                var doc = new XmlDocument();
                doc.Load(strPath);
                string startProvider = ConfigurationManager.AppSettings["DefaultUrl"] ?? "iTWO:///";

                if (startProvider.Contains(":"))
                {
                    startProvider = startProvider.Split(':')[0];
                }

                // XPath selects every Menu element under the Menus root whose Type attribute
                // equals menuType, which is "Admin" or "Help" here.
                XmlNodeList xmlnode = doc.SelectNodes("Menus/Menu[@Type='" + menuType + "']");
                foreach (XmlNode node in xmlnode)
                {
                    int edition = Repository.ServiceGateway.GetEdition();

                    // check the version
                    var version = node.Attributes["Version"].Value;
                    // "0" shows the menu for every edition. Any other value must equal the edition
                    // number as text, so "2" shows only when GetEdition returns 2.
                    if (version == "0"
                        || version == edition.ToString())
                    {
                        var menuItem = new AdminMenuViewModel(Repository);
                        // The Id attribute also serves as the resource key for the caption.
                        menuItem.Text = ResourceExtension.GetStringValue(node.Attributes["Id"].Value);

                        var item = this.GetAdminItem(node.Attributes["Id"].Value);

                        // The dictionary is used only when the resource lookup gave no text and
                        // the entry has text. Its 32-pixel icon is then preferred over the
                        // 16-pixel one and loaded as an absolute URI. Otherwise the icon comes
                        // from the menu's Icon attribute.
                        if (null != item && string.IsNullOrEmpty(menuItem.Text) && !string.IsNullOrEmpty(item.Text))
                        {
                            menuItem.Text = item.Text;
                            if (null == menuItem.Icon)
                            {
                                string itemIcon = !string.IsNullOrEmpty(item.Icon32) ? 
                                    item.Icon32 : !string.IsNullOrEmpty(item.Icon16) ?
                                    item.Icon16 : string.Empty;

                                if (!string.IsNullOrEmpty(itemIcon))
                                {
                                    var bitImage = new BitmapImage(new Uri(itemIcon, UriKind.Absolute));
                                    menuItem.Icon = bitImage;
                                }
                            }
                        }
                        else
                        {
                            menuItem.Icon = Commands.Commands.loadBitmap(ResourceExtension.GetResourceImage(node.Attributes["Icon"].Value));
                        }

                        // get the submenu items
                        foreach (XmlNode subItem in node.ChildNodes)
                        {
                            // check the version
                            if (subItem.Attributes["Version"] == null
                                    || (subItem.Attributes["Version"] != null
                                    && subItem.Attributes["Version"].Value == edition.ToString()))
                            {
                                // A sub-item passes the edition check when it has no Version or
                                // its Version equals the edition; unlike menus, "0" has no special
                                // meaning here. A sub-item of the start provider's menu with no
                                // Provider of its own is added only when the dictionary knows its
                                // Id, and all its data comes from that entry.
                                if (node.Attributes["Provider"].Value == startProvider && subItem.Attributes["Provider"] == null)
                                {
                                    var itemCommands = GetAdminItem(subItem.Attributes["Id"].Value);
                                    if (null != itemCommands)
                                    {
                                        var idItem = new AdminMenuViewModel(itemCommands, Repository);

                                        menuItem.Items.Add(idItem);
                                    }
                                }
                                else
                                {
                                    // Otherwise the dictionary entry is used only when the
                                    // sub-item has no Text. In every other case each field comes
                                    // from the XML attributes, and missing ones become empty or
                                    // null.
                                    var itemCommands = GetAdminItem(subItem.Attributes["Id"].Value);

                                    AdminMenuViewModel newMenuItem;
                                    if (null == subItem.Attributes["Text"] && null != itemCommands)
                                    {
                                        newMenuItem = new AdminMenuViewModel(itemCommands, Repository);
                                    }
                                    else
                                    {
                                        newMenuItem = new AdminMenuViewModel(Repository);

                                        // Text and Description are resource keys resolved through
                                        // ResourceExtension; Id, Cmd and Url are copied verbatim.
                                        newMenuItem.Text = null != subItem.Attributes["Text"] ?
                                            ResourceExtension.GetStringValue(subItem.Attributes["Text"].Value) : string.Empty;

                                        newMenuItem.Id = null != subItem.Attributes["Id"] ? subItem.Attributes["Id"].Value : string.Empty;

                                        newMenuItem.Icon = null != subItem.Attributes["Icon"] ?
                                            QuariNex.Services.Navigator.Wpf.Commands.Commands.loadBitmap(ResourceExtension.
                                            GetResourceImage(subItem.Attributes["Icon"].Value)) : null;

                                        newMenuItem.Description = null != subItem.Attributes["Description"] ?
                                            ResourceExtension.GetStringValue(subItem.Attributes["Description"].Value) : string.Empty;

                                        newMenuItem.Cmd = null != subItem.Attributes["Cmd"] ? subItem.Attributes["Cmd"].Value : string.Empty;

                                        newMenuItem.Url = null != subItem.Attributes["Url"] ? subItem.Attributes["Url"].Value : string.Empty;
                                    }

                                    menuItem.Items.Add(newMenuItem);
                                }
                            }
                        }

                        // A menu whose sub-items were all filtered out is dropped.
                        if (menuItem.Items.Count > 0)
                        {
                            menu.Add(menuItem);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Each call creates a new list, so LbMenuItems shows it only after FinalInitialization
        /// assigns it as ItemsSource.
        /// </summary>
        private void InitializeAdminMenu()
        {
            this.AdminMenu = new List<AdminMenuViewModel>();
            this.ParseMenuFunctionsFile("Admin", this.AdminMenu);
        }

        private void InitializeHelpMenu()
        {
            this.HelpMenu = new List<AdminMenuViewModel>();
            this.ParseMenuFunctionsFile("Help", this.HelpMenu);
        }

        /// <summary>
        /// Lists that FinalInitialization binds to LbMenuItems according to the mode.
        /// </summary>
        private List<AdminMenuViewModel> AdminMenu
        {
            get;
            set;
        }

        private List<AdminMenuViewModel> HelpMenu
        {
            get;
            set;
        }

        #endregion

        /// <summary>
        /// The repository giving access to the service gateway
        /// </summary>
        public ColumnRepository Repository { get; set; }

        /// <summary>
        /// This method signals that the dialog is supposed to show up in
        /// administration mode.
        /// </summary>
        public void ShowAdminDialog()
        {
            // The change callback runs only when the value actually changes. Calling this while
            // already in Administration mode therefore does nothing.
            this.AdminDialogMode = DialogMode.Administration;
        }

        /// <summary>
        /// This method signals that the dialog is supposed to show up in
        /// help mode.
        /// </summary>
        public void ShowHelpDialog()
        {
            // Same as ShowAdminDialog: calling this while already in Help mode does nothing.
            this.AdminDialogMode = DialogMode.Help;
        }

        // Dialog display mode
        private DialogMode AdminDialogMode
        {
            // Only the ShowAdminDialog and ShowHelpDialog methods set this value, and each set can
            // start OnDialogModeChanged.
            get { return (DialogMode)GetValue(AdminDialogModeProperty); }
            set { SetValue(AdminDialogModeProperty, value); }
        }

        // Dialog mode change event handler
        private static void OnDialogModeChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {
            var adminDialog = obj as CALBETOAdminDialog;

            // The full load runs the first time, and again after any load that did not reach the
            // end.
            if (!adminDialog._isLoaded)
            {
                // Only the dictionary fetch runs off the UI thread; everything that touches
                // controls runs later on the dispatcher.
                BackgroundWorker worker = new BackgroundWorker();
                worker.DoWork += (sender, args) =>
                {
                    // A NavigatorException from the fetch is swallowed. The dictionary keeps its
                    // previous value, so menus are built from the XML alone.
                    try
                    {
                        // Get the cached command list
                        adminDialog._adminDictionary = QuariNex.Services.Navigator.Wpf.Commands.Commands.GetAdminItems(adminDialog.Repository.ServiceGateway);
                        Trace.WriteLine("*NAVIGATOR - ADMIN*Is Admin Dictionary null: " + (adminDialog._adminDictionary == null).ToString());
                    }
                    catch (NavigatorException)
                    {
                    }
                };

                worker.RunWorkerCompleted += (sender, args) =>
                {
                    Action action = () =>
                    {
                        // The culture is applied to the dispatcher thread before localized
                        // resources are read for captions and headers.
                        QuariNex.Platform.Common.Helper.SetCurrentThreadCultureInfo();

                        try
                        {
                            // Each stage has its own try block, so a NavigatorException in one
                            // stage still lets the later stages run. Other exception types are not
                            // caught.
                            adminDialog.InitializeProductInfo();

                            adminDialog.TxbLicense.Text = CALBETOAdminDialog.CustomerName;
                            adminDialog.TxbService.Text = CALBETOAdminDialog.ServiceNumber;
                            adminDialog.TxbProductTitle.Text = CALBETOAdminDialog.ProductTitle;
                            adminDialog.TxbProductVersion.Text = CALBETOAdminDialog.ProductVersion;
                            if (!string.IsNullOrEmpty(CALBETOAdminDialog.ProductUpdateVersion))
                            {
                                adminDialog.TxbProductUpdateVersion.Text = CALBETOAdminDialog.ProductUpdateVersion;
                                adminDialog.TxbProductUpdateVersion.Visibility = Visibility.Visible;
                                adminDialog.TxbProductUpdateVersionText.Visibility = Visibility.Visible;
                            }
                        }
                        catch (NavigatorException)
                        {
                        }

                        try
                        {
                            adminDialog.InitializeAdminMenu();
                        }
                        catch (NavigatorException)
                        {
                        }

                        try
                        {
                            adminDialog.InitializeHelpMenu();
                        }
                        catch (NavigatorException)
                        {
                        }

                        try
                        {
                            // This last stage controls _isLoaded. If it throws a
                            // NavigatorException, the flag stays false and FinalInitialization is
                            // skipped, so no menu is bound and the next mode change loads again.
                            adminDialog.GenerateDocumentationTree();

                            // retrieve the help path - using only one call to the host context
                            adminDialog._helpFile = adminDialog.Repository.ServiceGateway.GetSetHelpPath((string)null);
                            adminDialog._isLoaded = true;
                            adminDialog.FinalInitialization();
                        }
                        catch (NavigatorException)
                        {
                        }
                    };

                    // The UI work is queued on this control's dispatcher at Normal priority.
                    adminDialog.Dispatcher.BeginInvoke(DispatcherPriority.Normal, action);
                };

                worker.RunWorkerAsync();
            }
            else
            {
                // Already loaded: only the binding for the new mode is redone.
                adminDialog.FinalInitialization();
            }
        }

        /// <summary>
        /// Binds the menu for the current mode, sets the icon and header, and selects the first top
        /// item. With mode None, neither branch runs and the previous binding stays.
        /// </summary>
        private void FinalInitialization()
        {
            if (this.AdminDialogMode == DialogMode.Administration)
            {
                this.LbMenuItems.ItemsSource = this.AdminMenu;
                this.Icon = "/QuariNex.Services.Navigator.Wpf;Component/Resources/btnAdminWhite.png";
                this.TxbHeader.Text = QuariNex.Services.Navigator.Localization.Properties.Resources.AdminMenu_TXT_Configuration;
            }
            else if (this.AdminDialogMode == DialogMode.Help)
            {
                this.LbMenuItems.ItemsSource = this.HelpMenu;
                this.Icon = "/QuariNex.Services.Navigator.Wpf;Component/Resources/btnHelpWhite.png";
                this.TxbHeader.Text = QuariNex.Services.Navigator.Localization.Properties.Resources.AdminMenu_TXT_Help;
            }

            // Setting index 0 can raise LbMenuItems_SelectionChanged, which fills the sub-item
            // list. The lines below record and flag the item directly. With an empty menu,
            // SelectedItem is null and nothing is flagged.
            this.LbMenuItems.SelectedIndex = 0;
            this._previousMenuItem = (AdminMenuViewModel)this.LbMenuItems.SelectedItem;

            if ((AdminMenuViewModel)this.LbMenuItems.SelectedItem != null)
            {
                ((AdminMenuViewModel)this.LbMenuItems.SelectedItem).Selected = true;
            }
        }

        #region Dialogs

        /// <summary>
        /// Passing null reads the flag from the gateway; passing a value stores it.
        /// </summary>
        public bool IsProfileShown
        {
            get { return this.Repository.ServiceGateway.GetSetIsProfileDialogShown(null); }
            set { this.Repository.ServiceGateway.GetSetIsProfileDialogShown(value); }
        }

        /// <summary>
        /// Raises PropertyChanged so bindings pick up the pack URI of the icon for the current
        /// mode.
        /// </summary>
        public string Icon
        {
            get { return this._icon; }
            set
            {
                this._icon = value;
                this.OnPropertyChanged("Icon");
            }
        }

        /// <summary>
        /// Window handle passed to ExecuteMenuItem and the launch commands.
        /// </summary>
        public IntPtr Handle { get; set; }

        /// <summary>
        /// Owner assigned to the profile and user-profile dialogs when it is set.
        /// </summary>
        public System.Windows.Window ParentWindow { get; set; }

        /// <summary>
        /// This function is called whenever a submenu item has been called
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void LbSubMenuItems_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // The sender is the sub-item ListBox; a cleared selection gives null here.
            var adminMenuMenuItem = ((ListBox)sender).SelectedItem as AdminMenuViewModel;

            if (adminMenuMenuItem != null)
            {
                // Sub-items are dispatched by Id. The fixed numeric Id opens the help file read
                // during loading, and any failure appears in an error dialog.
                if (adminMenuMenuItem.Id == "57667")
                {
                    try
                    {
                        HelpProvider.ShowHelp(this._helpFile, "");
                    }
                    catch (Exception exception)
                    {
                        var calbetoErrorDialog = new QuariNex.Controls.Wpf.CALBETOErrorDialog(exception);
                        calbetoErrorDialog.Show();
                    }
                }
                else if (adminMenuMenuItem.Id == "hidden_internal_desktop_options")
                {
                    // Client profile dialog opened with the ClientApp and Hidden profile flags.
                    this._clientConfDialog = new ProfileConfigurationDialog(EProfileType.ClientApp | EProfileType.Hidden)
                    {
                        Title = QuariNex.Services.Navigator.Localization.Properties.Resources.AdminDialog_TXT_ClientTitle
                    };

                    if (null != ParentWindow)
                    {
                        this._clientConfDialog.Owner = ParentWindow;
                    }

                    // The apply callback and Closed handler are attached before the modal
                    // ShowDialog. ConfDialog_Closed detaches both and clears the field.
                    this._clientConfDialog.ApplySettingEvent += new ApplyEvent(this.ConfDialog_ApplySettingEvent);
                    this._clientConfDialog.IsEnabled = true;
                    this._clientConfDialog.Closed += this.ConfDialog_Closed;
                    this._clientConfDialog.ShowDialog();
                    // Closed is raised before ShowDialog returns. The field is then already null,
                    // and Activate is skipped.
                    if (this._clientConfDialog != null)
                    {
                        this._clientConfDialog.Activate();
                    }
                }
                else if (adminMenuMenuItem.Id == "AdminMenu_TXT_UpdateUserProfileDialog")
                {
                    try
                    {
                        // The user-profile dialog lives in an assembly loaded by name at runtime.
                        // Any exception while loading, creating or showing it is shown in an error
                        // dialog instead of propagating.
                        Assembly assembly = System.Reflection.Assembly.Load("QuariNex.Act.UserManagement.Client.Wpf");
                        if (assembly == null)
                        {
                            return;
                        }

                        // The type is found by its full name and created through its parameterless
                        // constructor. If it is missing or is not a Window, the handler returns
                        // early without raising the close event.
                        Type windowType = assembly.GetType("QuariNex.Act.UserManagement.Client.Wpf.UpdateUserProfileDialog");
                        if (windowType == null)
                        {
                            return;
                        }

                        Window dialog = Activator.CreateInstance(windowType) as Window;
                        if (dialog == null)
                        {
                            return;
                        }

                        dialog.IsEnabled = true;
                        dialog.Owner = this.ParentWindow;
                        dialog.ShowDialog();
                        dialog.Activate();
                    }
                    catch (Exception error)
                    {
                        var calbetoErrorDialog = new QuariNex.Controls.Wpf.CALBETOErrorDialog(error);
                        calbetoErrorDialog.Show();
                    }
                }
                else if (adminMenuMenuItem.Id == "AdminMenu_TXT_ServerOptions")
                {
                    // Server profile dialog, wired the same way as the client one but cleared by
                    // ServDialog_Closed.
                    this._serverConfDialog = new ProfileConfigurationDialog(EProfileType.SvrWindow)
                    {
                        Title = QuariNex.Services.Navigator.Localization.Properties.Resources.AdminDialog_TXT_ServerTitle
                    };

                    if (null != ParentWindow)
                    {
                        this._serverConfDialog.Owner = ParentWindow;
                    }

                    this._serverConfDialog.ApplySettingEvent += new ApplyEvent(this.ConfDialog_ApplySettingEvent);
                    this._serverConfDialog.IsEnabled = true;
                    this._serverConfDialog.Closed += this.ServDialog_Closed;
                    this._serverConfDialog.ShowDialog();
                    if (this._serverConfDialog != null)
                    {
                        this._serverConfDialog.Activate();
                    }
                }
                else
                {
                    // Any other Id goes to ExecuteMenuItem with the item's Url, FrameUrl and Cmd
                    // and this control's Handle.
                    Commands.Commands.ExecuteMenuItem(Repository.ServiceGateway, adminMenuMenuItem.Url, adminMenuMenuItem.FrameUrl, adminMenuMenuItem.Cmd, this.Handle);
                }
            }

            // Reached after every branch except the early returns in the user-profile branch. The
            // owner is asked to close the dialog even after an error dialog was shown.
            if (adminMenuMenuItem != null && this.OnAdminDialogClose != null)
            {
                this.OnAdminDialogClose(sender, e);
            }

            // Clearing the selection lets the same sub-item be picked again. It re-enters this
            // handler with no selected item, which does nothing and raises no close event.
            this.LbSubMenuItems.SelectedItem = null;
        }

        private void ConfDialog_Closed(object sender, EventArgs e)
        {
            // Detaching both handlers means the closed dialog no longer refers to this control.
            this._clientConfDialog.Closed -= this.ConfDialog_Closed;
            this._clientConfDialog.ApplySettingEvent -= this.ConfDialog_ApplySettingEvent;
            this._clientConfDialog = null;
        }

        private void ServDialog_Closed(object sender, EventArgs e)
        {
            // Same cleanup as ConfDialog_Closed, for the server dialog.
            this._serverConfDialog.Closed -= this.ServDialog_Closed;
            this._serverConfDialog.ApplySettingEvent -= this.ConfDialog_ApplySettingEvent;
            this._serverConfDialog = null;
        }

        /// <summary>
        /// Callback when profile has been changed
        /// </summary>
        /// 
        private void ConfDialog_ApplySettingEvent(QuariNex.Platform.Client.Core.IModel profileModel)
        {
            // The apply event may pass null, in which case nothing changes.
            if (null == profileModel)
            {
                return;
            }

            // "N" formats the GUID as 32 hex digits without hyphens; this is the key used to read
            // the user app profile.
            string appGuid = Constants.AppGuid.ToString("N");

            // Settings are applied only when the user app profile for this GUID loads.
            if ((profileModel as ProfileModel).LoadUserAppProfile(appGuid))
            {
                string strShowInTaskBar = (profileModel as ProfileModel).GetUserAppValue(appGuid, "ShowInTaskBarKey");
                // bool.Parse accepts "True" or "False" in any letter case and throws on other
                // text; a missing value leaves the gateway setting alone.
                if (strShowInTaskBar != null)
                {
                    this.Repository.ServiceGateway.GetSetShownInTaskbar(bool.Parse(strShowInTaskBar));
                }

                string strAutoFittedColumn = (profileModel as ProfileModel).GetUserAppValue(appGuid, "AutoFittedColumnsKey");

                if (strAutoFittedColumn != null)
                {
                    this.Repository.ServiceGateway.GetSetAutoFittedNavigatorColumns(bool.Parse(strAutoFittedColumn));
                }

                string taskDeskGridSize = (profileModel as ProfileModel).GetUserAppValue(appGuid, QuariNex.Services.Navigator.Wpf.Common.Constants.DesktopGridSize);

                if (!string.IsNullOrEmpty(taskDeskGridSize))
                {
                    // A value such as "300|200" publishes "300" and "200" with the grid size
                    // event. A value without exactly one '|' is ignored.
                    var sizes = taskDeskGridSize.Split('|');
                    if (sizes.Length == 2)
                    {
                        this.Repository.ServiceGateway.PublishEvent(ServiceDomain.NavigatorEventArgs.EventType.DesktopGridSizeChanged, sizes[0], sizes[1]);
                    }
                }
            }
        }

        #endregion

        #region Documentation

        /// <summary>
        /// This function is used to generate the documentation thingie.
        /// </summary>
        private void GenerateDocumentationTree()
        {
            try
            {
                // Null asks the gateway for the documentation path. A missing or empty path leaves
                // the tree empty.
                var basePath = Repository.ServiceGateway.GetSetDocumentationPath(null);

                // Valdidate the Documenation Path. If not valid then ignore the process.
                if (!string.IsNullOrEmpty(basePath) && Directory.Exists(basePath))
                {
                    var baseDirectory = new DirectoryInfo(basePath);
                    if (null != baseDirectory)
                    {
                        // Only non-empty top-level folders become tree roots.
                        foreach (DirectoryInfo directoryInfo in baseDirectory.GetDirectories())
                        {
                            if (directoryInfo.GetFileSystemInfos().Length != 0)
                            {
                                TreeViewItem treeItem = new TreeViewItem();

                                var folderNames = directoryInfo.Name.Split(' ');
                                // Names containing spaces lose their first word, and each
                                // remaining word gets a trailing space, so "01 User Guide" shows
                                // as "User Guide ". One-word names are shown whole.
                                if (folderNames.Length > 1)
                                {
                                    for (int fNameCount = 1; fNameCount < folderNames.Length; fNameCount++)
                                    {
                                        treeItem.Header += folderNames[fNameCount] + ' ';
                                    }
                                }
                                else
                                {
                                    treeItem.Header = directoryInfo.Name;
                                }

                                // Subfolders are added first and files second, so under each node
                                // files follow folders.
                                AddSubFolderTreeItem(treeItem, directoryInfo.GetDirectories());
                                AddSubTreeItem(treeItem, directoryInfo.GetFiles());

                                // A root is kept only if it has children. AddSubFolderTreeItem
                                // adds every subfolder, so a root with any subfolder is kept even
                                // when no file passes the filter.
                                if (treeItem.Items.Count > 0)
                                {
                                    this.Treeview_Documentation.Items.Add(treeItem);
                                }
                            }
                        }
                    }
                }
            }
            catch (NavigatorException)
            {
            }
        }

        /// <summary>
        /// Recurses through the whole subtree. Every subfolder is added under its plain name, even
        /// when it is empty.
        /// </summary>
        private void AddSubFolderTreeItem(TreeViewItem treeItem, DirectoryInfo[] directoryInfo)
        {
            foreach (DirectoryInfo subDirectoryInfo in directoryInfo)
            {
                TreeViewItem subFolderTreeItem = new TreeViewItem();
                subFolderTreeItem.Header = subDirectoryInfo.Name;
                AddSubFolderTreeItem(subFolderTreeItem, subDirectoryInfo.GetDirectories());
                AddSubTreeItem(subFolderTreeItem, subDirectoryInfo.GetFiles());
                treeItem.Items.Add(subFolderTreeItem);
            }
        }

        private void AddSubTreeItem(TreeViewItem subFolderTreeItem, FileInfo[] fileInfo)
        {
            // tview.ini is read again from the base directory for every folder processed. Its
            // filter and exclude patterns decide which files appear.
            IniHelper iniHelper = new IniHelper(AppDomain.CurrentDomain.BaseDirectory + "tview.ini");
            string filter = iniHelper.IniReadValue("settings", "filter");
            string exclude = iniHelper.IniReadValue("settings", "exclude");

            foreach (FileInfo subFileInfo in fileInfo)
            {
                // A file is listed when its full path matches filter and not exclude, it is
                // neither hidden nor a system file, and its extension is not ".db".
                if (subFileInfo.FullName.CompareWildcards(filter, true, true) &&
                    !subFileInfo.FullName.CompareWildcards(exclude, true, false) &&
                    ((subFileInfo.Attributes & FileAttributes.Hidden) == 0) &&
                    ((subFileInfo.Attributes & FileAttributes.System) == 0) &&
                    (subFileInfo.Extension != ".db"))
                {
                    TreeViewItem subTreeItem = new TreeViewItem();
                    subTreeItem.Header = subFileInfo.Name;
                    // The FileInfo is kept as DataContext so the double-click handler can open the
                    // file.
                    subTreeItem.DataContext = subFileInfo;
                    subTreeItem.MouseDoubleClick += subTreeItem_MouseDoubleClick;
                    subFolderTreeItem.Items.Add(subTreeItem);
                }
            }
        }

        /// <summary>
        /// Call open event on the selected subtrree
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void subTreeItem_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            var subTreeItem = sender as TreeViewItem;

            if (subTreeItem != null)
            {
                var file = subTreeItem.DataContext as FileInfo;

                // The file is opened only if it exists. Process.Start passes the path to the
                // shell, which uses the associated program; failures appear in an error dialog.
                if (file != null && file.Exists)
                {
                    try
                    {
                        System.Diagnostics.Process.Start(file.FullName);
                    }
                    catch (Exception exception)
                    {
                        var calbetoErrorDialog = new QuariNex.Controls.Wpf.CALBETOErrorDialog(exception);
                        calbetoErrorDialog.Show();
                    }
                }
            }
        }

        #endregion

        #region Event Handlers

        /// <summary>
        /// Launch FVW Event Handler (version 2.0)
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BdVersion2_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // The launch entry is looked up in the admin dictionary, so nothing happens before the
            // background load fills it or when the entry is absent. Its ID is sent as the command
            // with the default URL.
            var launchItem = GetAdminItem("ID_LAUNCH_FVW2");
            if (launchItem != null)
            {
                Commands.Commands.ExecuteMenuItem(Repository.ServiceGateway, QuariNex.Services.Navigator.Wpf.Common.Constants.DEFAULT_URL, null, launchItem.ID, this.Handle);
            }
        }

        /// <summary>
        /// Launch FVW Event Handler (version 3.0)
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BdVersion3_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Same as the handler above, for the other launch entry.
            var launchItem = GetAdminItem("ID_LAUNCH_FVW3");
            if (launchItem != null)
            {
                Commands.Commands.ExecuteMenuItem(Repository.ServiceGateway, QuariNex.Services.Navigator.Wpf.Common.Constants.DEFAULT_URL, null, launchItem.ID, this.Handle);
            }
        }

        private void Bd_MouseEnter(object sender, MouseEventArgs e)
        {
            // Hovering over a top item's border selects it, which runs
            // LbMenuItems_SelectionChanged.
            var item = ((FrameworkElement)sender).DataContext as AdminMenuViewModel;
            if (item != null)
            {
                this.LbMenuItems.SelectedItem = item;
            }
        }

        private void BdVersion_MouseEnter(object sender, MouseEventArgs e)
        {
            // Hovering over the version area clears the top selection and its flag, then shows the
            // version panel in place of the sub-items and the tree. _previousMenuItem is also
            // cleared, so the next selection does not touch an item that is no longer selected.
            var selectedItem = LbMenuItems.SelectedItem as AdminMenuViewModel;
            if (selectedItem != null)
            {
                selectedItem.Selected = false;
            }

            this._previousMenuItem = null;
            LbMenuItems.SelectedItem = null;
            GrdVersion.Visibility = Visibility.Visible;
            LbSubMenuItems.Visibility = Visibility.Collapsed;
            Treeview_Documentation.Visibility = Visibility.Collapsed;
        }

        private void TxbClose_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // The close button only notifies the owner, which is responsible for closing.
            if (this.OnAdminDialogClose != null)
            {
                this.OnAdminDialogClose(sender, e);
            }
        }
        #endregion

        #region INotifyPropertyChanged

        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged(string propertyName)
        {
            // The local copy ensures that the handler checked for null is the same one that gets
            // invoked.
            PropertyChangedEventHandler handler = this.PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #endregion
    }
}
