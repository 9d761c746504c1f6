namespace QuariNex.Platform.Client.Controls {
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using System.Threading;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Windows.Media;

    using DevExpress.Xpf.Bars;
    using DevExpress.Xpf.Core;
    using DevExpress.Xpf.Editors;
    using DevExpress.Xpf.Office.UI;
    using DevExpress.Xpf.Ribbon;

    using QuariNex.Platform.Client.Common;
    using QuariNex.Platform.Client.Core;
    using System.Xml.Linq;

    public class RibbonGenerator : IRibbonGenerator {
        #region fields
        private RibbonControl _ribbon;
        private BarManager _barManager;
        private string _language = string.Empty;
        private string _rootDirectory = string.Empty;
        private string _ribbonFileDirectory = string.Empty;
        private string _cmdRootDirectory = string.Empty;
        private static string _currentLanguage;
        private int _currentCount = 0;
        private Dictionary<string, IRibbonCommand> _commands = new Dictionary<string, IRibbonCommand>();
        private List<string> _bbItemLookup = new List<string>();
        private static Dictionary<string, IRibbonCmdCommand> _cmdDict = new Dictionary<string, IRibbonCmdCommand>();
        private static Dictionary<string, IDictionary<string, string>> _stringDict = new Dictionary<string, IDictionary<string, string>>();
        #endregion
        #region ctor
        public RibbonGenerator(RibbonControl ribbon, BarManager barManager) {
            if (ribbon == null) {
                this._ribbon = new RibbonControl();
            } else {
                this._ribbon = ribbon;
            }
            this._barManager = barManager;
            this._ribbon.ApplicationButtonLargeIcon = null;
            this._ribbon.ApplicationButtonSmallIcon = null;
        }
        #endregion
        #region props
        public string XMLFile { get; protected set; }

        public IDictionary<string, IRibbonCommand> RibbonCommands {
            get { return this._commands; }
        }

        private static IDictionary<string, IRibbonCmdCommand> RibbonCmdCommands {
            get { return _cmdDict; }
        }

        private static IDictionary<string, IDictionary<string, string>> RibbonStrings {
            get { return _stringDict; }
        }

        public string RootDirectory {
            get {
                if (string.IsNullOrEmpty(this._rootDirectory)) {
                    this._rootDirectory = this.GetXMLRibbonPath();
                }
                return this._rootDirectory;
            }
        }
        public string RibbonFileDirectory {
            get {
                return this._ribbonFileDirectory;
            }
        }
        public string Language {
            get {
                if (string.IsNullOrEmpty(this._language)) {
                    this._language = this.GetCurrentLanguage();
                }
                return this._language;
            }
        }

        public string CmdRootDirectory {
            get {
                if (string.IsNullOrEmpty(this._cmdRootDirectory)) {
                    DirectoryInfo dirInfo = new DirectoryInfo(Path.Combine(this.RootDirectory, "cmd\\", this.Language));
                    if (!dirInfo.Exists) {
                        CultureInfo culInfo = new CultureInfo(this._language);
                        this._language = culInfo.TwoLetterISOLanguageName;
                        dirInfo = new DirectoryInfo(Path.Combine(this.RootDirectory, "cmd\\", this.Language));
                        if (!dirInfo.Exists) {
                            this._language = "en";
                            dirInfo = new DirectoryInfo(Path.Combine(this.RootDirectory, "cmd\\", this.Language + "\\"));
                            if (!dirInfo.Exists) {
                                dirInfo = new DirectoryInfo(Path.Combine(this.RootDirectory, "cmd"));
                                if (dirInfo.Exists) {
                                    this._cmdRootDirectory = Path.Combine(this.RootDirectory, "cmd\\");
                                    return this._cmdRootDirectory;
                                }
                            }
                        }
                        this._cmdRootDirectory = Path.Combine(this.RootDirectory, "cmd\\", this.Language + "\\");

                    } else {
                        this._cmdRootDirectory = Path.Combine(this.RootDirectory, "cmd\\", this.Language + "\\");
                    }
                }
                return this._cmdRootDirectory;
            }
        }
        #endregion
        #region events
        /// <summary>
        /// OnBeforRibbonLoad
        /// </summary>
        public event EventHandler<RibbonBeforeLoadEventArgs> OnBeforRibbonLoad;
        /// <summary>
        /// OnAfterRibbonLoad
        /// </summary>
        public event EventHandler<RibbonAfterLoadEventArgs> OnAfterRibbonLoad;

        /// <summary>
        /// OnExecute
        /// </summary>
        public event EventHandler<RibbonCommandExecuteArgs> OnExecute;
        /// <summary>
        /// OnCanExecute
        /// </summary>
        public event EventHandler<RibbonCommandCanExecuteArgs> OnCanExecute;

        /// <summary>
        /// OnBeforPopupOpen
        /// </summary>
        public event EventHandler<RibbonBeforePopupOpenEventArgs> OnBeforPopupOpen;

        /// <summary>
        /// OnComboBoxSelectionChanged
        /// </summary>
        public event EventHandler<RibbonComboBoxSelectionChangedEventArgs> OnComboBoxSelectionChanged;
        /// <summary>
        /// OnComboBoxTextChanged
        /// </summary>
        public event EventHandler<RibbonComboBoxTextChangedEventArgs> OnComboBoxTextChanged;

        /// <summary>
        /// OnCalendarDateChanged
        /// </summary>
        public event EventHandler<RibbonCalendarDateChangedEventArgs> OnCalendarDateChanged;
        #endregion
        #region methods  

        /// <summary>
        /// ReadRibbonFromXML
        /// </summary>
        /// <param name="xmlPath">
        /// xmlPath is the Path for Ribbon File. 
        /// </param>
        public RibbonControl ReadRibbonFromXML(string xmlPath) {

            try {
                if (this.Language != _currentLanguage) {
                    RibbonCmdCommands.Clear();
                    RibbonStrings.Clear();
                    _currentLanguage = this.Language;
                }
                this.XMLFile = Path.Combine(this.RootDirectory, xmlPath);
                if (OnBeforRibbonLoad != null) {
                    RibbonBeforeLoadEventArgs args = new RibbonBeforeLoadEventArgs(this._ribbon, this.XMLFile);
                    OnBeforRibbonLoad(this, args);
                    this.XMLFile = args.XMLFile;
                    if (args.Cancel) {
                        return null;
                    }
                }

                if (File.Exists(this.XMLFile)) {
                    this.LoadStrings(Path.Combine(CmdRootDirectory, "string.xml"));
                    this.LoadCmdCommands();
                    FileInfo fi = new FileInfo(this.XMLFile);
                    this._ribbonFileDirectory = fi.DirectoryName + "\\";
                    XDocument xmlDoc = XDocument.Load(this.XMLFile);
                    IEnumerable<XElement> elements = from ribbonItem in xmlDoc.Descendants("Ribbon") select ribbonItem;
                    foreach (XElement xmlTop in elements) {
                        foreach (XElement child in xmlTop.Elements()) {
                            this.TransformXMLToRibbon(child);
                        }
                    }
                    this._ribbon.SetTheme();
                    if (OnAfterRibbonLoad != null) {
                        RibbonAfterLoadEventArgs args = new RibbonAfterLoadEventArgs(this._ribbon, this.XMLFile);
                        OnAfterRibbonLoad(this, args);
                    }
                }
            }
            catch (Exception) {
            }
            return this._ribbon;
        }

        /// <summary>
        /// ReadRibbonTabFromXML
        /// </summary>
        /// <param name="xmlPath">
        /// xmlPath is the Path for Ribbon File. 
        /// </param>
        public void ReadRibbonTabFromXML(string xmlPath) {
            string filePath = Path.Combine(this.RootDirectory, xmlPath);
            if (File.Exists(filePath)) {
                FileInfo fi = new FileInfo(filePath);
                XDocument xmlDoc = XDocument.Load(filePath);
                IEnumerable<XElement> elements = from ribbonItem in xmlDoc.Descendants("Ribbon") select ribbonItem;
                foreach (XElement xmlTop in elements) {
                    foreach (XElement child in xmlTop.Elements()) {
                        this.TransformXMLToRibbon(child);
                    }
                }
            }
        }


        private void LoadCmdCommands() {
            if (RibbonCmdCommands.Count == 0) {
                XDocument xmlDoc = XDocument.Load(Path.Combine(this.CmdRootDirectory, "cmd.xml"));
                this.LoadCmdCommands(xmlDoc);
            }
        }

        private void LoadCmdCommands(XDocument cmdXmlDoc) {
            int count = 0;
            if (RibbonCmdCommands.Count == 0) {
                IEnumerable<XElement> elements = from el in cmdXmlDoc.Root.Descendants()
                                                 where el.AncestorsAndSelf("RibbonCommand").Any()
                                                 select el;
                foreach (XElement child in elements) {
                    RibbonCmdCommand cmd = this.ReadCmdCommand(child);
                    if (cmd != null) {
                        if (!_cmdDict.ContainsKey(cmd.CommandId)) {
                            _cmdDict.Add(cmd.CommandId, cmd);
                            count++;
                        }
                    }
                }
            }
        }
        private void LoadStrings(string file) {
            if (!RibbonStrings.ContainsKey(file)) {
                FileInfo fi = new FileInfo(file);
                if (fi.Exists) {
                    XDocument xmlDoc = XDocument.Load(file);
                    this.LoadStrings(xmlDoc, file);
                }
            }
        }
        private void LoadStrings(XDocument stringXmlDoc, string file) {
            int count = 0;
            IEnumerable<KeyValuePair<string, string>> dataCollections = from str in stringXmlDoc.Descendants("string")
                                                                          select new KeyValuePair<string, string>((string)str.Attribute("name"), str.Value);
            Dictionary<string, string> cmds = new Dictionary<string, string>();
            foreach (KeyValuePair<string, string> item in dataCollections) {
                if (!cmds.ContainsKey(item.Key)) {
                    cmds.Add(item.Key, item.Value);
                    count++;
                }
            }
            RibbonStrings.Add(file, cmds);
        }

        private string GetCurrentLanguage() {
            string lang = "en";
            string libfInLanguage = Environment.GetEnvironmentVariable("CALBETO_LANGUAGE");
            if (!string.IsNullOrEmpty(libfInLanguage)) {
                lang = libfInLanguage;
            } else {
                lang = Thread.CurrentThread.CurrentUICulture.Name;
            }
            return lang;
        }
        private string GetXMLRibbonPath() {
            IApplication app = System.Windows.Application.Current as IApplication;
            var currentDirectory = AppDomain.CurrentDomain.BaseDirectory;
            var ribbonDirectory = Path.Combine(currentDirectory, @"..\Ribbons\");
            IConfigurationsItemProvider provider = ClientEnvironment.Instance.CompositionContainer.GetExportedValueOrDefault<IConfigurationsItemProvider>();
            IConfigurationsItem confItem = provider != null ? provider.ConfigurationsItem : null;
            if (app != null && app.UpdateModuleItem != null) {
                currentDirectory = Path.Combine(app.UpdateModuleItem.Path, @"bin\");
                ribbonDirectory = Path.Combine(app.UpdateModuleItem.Path, @"Components\Ribbons\");
            } else if (confItem != null && !string.IsNullOrEmpty(confItem.RibbonRootDirectory)) {
                ribbonDirectory = confItem.RibbonRootDirectory;
            }
            if (!Directory.Exists(ribbonDirectory)) {

                ribbonDirectory = Path.Combine(currentDirectory, @"Ribbons\");
                if (!Directory.Exists(ribbonDirectory)) {
                    ribbonDirectory = Path.Combine(Environment.CurrentDirectory, @"Ribbons\");
                    if (!Directory.Exists(ribbonDirectory)) {
                        ribbonDirectory = Path.Combine(Environment.CurrentDirectory, @"iTWO\Bin\Ribbons\");
                        if (!Directory.Exists(ribbonDirectory)) {
                            return string.Empty;
                        }
                    }
                }
            }
            return ribbonDirectory;
        }

        /// <summary>
        /// Parse Ribbon Xml File and transform to DXRibbon
        /// </summary>
        /// <param name="child"> child is parent element (Example: Ribbon.RightTabs, Ribbon.QuickAccessToolBar, RibbonTab,...)</param>
        private void TransformXMLToRibbon(XElement child) {
            switch (child.Name.LocalName) {
                case "Ribbon.ApplicationMenu":
                    if (_ribbon.ApplicationMenu == null) {
                        _ribbon.ApplicationMenu = new ApplicationMenu();
                    }
                    this.ReadApplicationMenu(child.Elements(), _ribbon.ApplicationMenu as ApplicationMenu);
                    break;
                case "Ribbon.QuickAccessToolBar":
                    this.ReadQuickAccessToolBar(child);
                    break;
                case "RibbonTab":
                    this.ReadRibbonTab(child);
                    break;
                case "Ribbon.RightTabs":
                    this.ReadRibbonRightTabs(child);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Transform children of Ribbon.ApplicationMenu in Ribbon.xml to the application menu
        /// </summary>
        /// <param name="children">children of Ribbon.ApplicationMenu</param>
        /// <param name="appMenu">application menu</param>
        private void ReadApplicationMenu(IEnumerable<XElement> children, ApplicationMenu appMenu) {
            IRibbonCmdCommand cmdCommand;
            foreach (XElement child in children) {
                switch (child.Name.LocalName) {
                    case "RibbonApplicationMenu.Command":
                        if (RibbonCmdCommands.TryGetValue(this.GetCommandFromAttribute(this.GetAttribute(child, "Command")), out cmdCommand)) {
                            this._ribbon.ApplicationButtonLargeIcon = cmdCommand.LargeImageSource;
                            this._ribbon.ApplicationButtonSmallIcon = cmdCommand.SmallImageSource;
                            this._ribbon.ApplicationButtonText = cmdCommand.LabelTitle;
                            continue;
                        }
                        break;
                    case "RibbonApplicationMenuItem":
                        if (string.IsNullOrEmpty(this.GetCommandFromAttribute(this.GetAttribute(child, "Command")))) {
                            continue;
                        }
                        string colorButton = this.GetAttribute(child, "ColorButton");
                        if (!string.IsNullOrEmpty(colorButton)) {
                            appMenu.ItemLinks.Add(this.CreateRibbonColorButton(child));
                        } else if (child.HasElements) {
                            appMenu.ItemLinks.Add(this.CreateRibbonSplitButton(child));
                        } else {
                            appMenu.ItemLinks.Add(this.CreateCalbetoRibbonButton(child));
                        }
                        break;
                    case "RibbonApplicationMenu.Footer":
                        foreach (var footerChild in child.Elements()) {
                            switch (footerChild.Name.LocalName) {
                                case "StackPanel":
                                    StackPanel panel = new StackPanel();
                                    string att = this.GetAttribute(footerChild, "Orientation");
                                    if (!string.IsNullOrEmpty(att)) {
                                        switch (att) {
                                            case "Horizontal":
                                                panel.Orientation = Orientation.Horizontal;
                                                break;
                                            case "Vertical":
                                                panel.Orientation = Orientation.Vertical;
                                                break;
                                            default:
                                                panel.Orientation = Orientation.Horizontal;
                                                break;
                                        }
                                    } 
                                    att = this.GetAttribute(footerChild, "HorizontalAlignment");
                                    if (!string.IsNullOrEmpty(att)) {
                                        switch (att) {
                                            case "Right":
                                                panel.HorizontalAlignment = HorizontalAlignment.Right;
                                                break;
                                            case "Left":
                                                panel.HorizontalAlignment = HorizontalAlignment.Left;
                                                break;
                                            case "Center":
                                                panel.HorizontalAlignment = HorizontalAlignment.Center;
                                                break;
                                            case "Stretch":
                                                panel.HorizontalAlignment = HorizontalAlignment.Stretch;
                                                break;
                                            default:
                                                panel.HorizontalAlignment = HorizontalAlignment.Right;
                                                break;
                                        }
                                    } else {
                                        panel.HorizontalAlignment = HorizontalAlignment.Right;
                                    }
                                    this.ReadApplicationMenuFooter(panel, footerChild.Elements());
                                    appMenu.BottomPane = panel;
                                    break;
                            }
                        }
                        break;
                    default:
                        break;
                }
            }
        }
        private void ReadApplicationMenuFooter(Panel parent, IEnumerable<XElement> children) {
            IRibbonCmdCommand cmd;
            foreach (XElement child in children) {
                switch (child.Name.LocalName) {
                    case "RibbonButton":
                        if (RibbonCmdCommands.TryGetValue(this.GetCommandFromAttribute(this.GetAttribute(child, "Command")), out cmd)) {
                            RibbonFooterButton button = new RibbonFooterButton(cmd.CommandId);
                            button.Margin = new System.Windows.Thickness(2);
                            button.Content = cmd.LabelTitle;
                            parent.Children.Add(button);
                            button.Click += this.FooterButton_Click;
                        }
                        break;
                }
            }
        }
        /// <summary>
        /// Transform child in QuickAccessToolBar of Ribbon.xml to Ribbon.QuickAccessToolBar
        /// </summary>
        /// <param name="xmlElement">child in QuickAccessToolBar of Ribbon.xml</param>
        private void ReadQuickAccessToolBar(XElement xmlElement) {
            foreach (XElement child in xmlElement.Elements()) {
                switch (child.Name.LocalName) {
                    case "RibbonQuickAccessToolBar":
                        this.ReadQuickAccessToolBar(child);
                        break;
                    default:
                        string placementAttribute = this.GetAttribute(child, "RibbonQuickAccessToolBar.Placement");
                        BarItemLinkCollection items = new BarItemLinkCollection();
                        this.TransformDefaultElement(child, items);
                        switch (placementAttribute) {
                            case "InCustomizeMenuAndToolBar":
                                foreach (var item in items) {
                                    this._ribbon.ToolbarItemLinks.Add(item);
                                    this._ribbon.QuickAccessToolbarMenuItems.Add(item);
                                }
                                break;
                            case "InCustomizeMenu":
                                foreach (BarItemLinkBase item in items) {
                                    item.IsVisible = false;
                                    this._ribbon.ToolbarItemLinks.Add(item);
                                    this._ribbon.QuickAccessToolbarMenuItems.Add(item);
                                }
                                break;
                            case "InToolBar":
                                foreach (BarItemLinkBase item in items) {
                                    this._ribbon.ToolbarItemLinks.Add(item);
                                }
                                break;
                            default:
                                foreach (var item in items) {
                                    this._ribbon.ToolbarItemLinks.Add(item);
                                    this._ribbon.QuickAccessToolbarMenuItems.Add(item);
                                }
                                break;
                        }
                        break;
                }
            }
        }
        /// <summary>
        /// Transform child in RightTabs of Ribbon.xml to Ribbon.RightTabs
        /// </summary>
        /// <param name="xmlElement">child in RightTabs of Ribbon.xml</param>
        private void ReadRibbonRightTabs(XElement xmlElement) {
            foreach (XElement child in xmlElement.Elements()) {
                switch (child.Name.LocalName) {
                    default:
                        this.TransformDefaultElement(child, this._ribbon.PageHeaderItemLinks);
                        break;
                }
            }
        }
        /// <summary>
        /// Transform RibbonTab XML to DXRibbonTab
        /// </summary>
        /// <param name="xmlElement">RibbonTab XML</param>
        private void ReadRibbonTab(XElement xmlElement) {
            XElement contextCmdInfoElement = xmlElement.Elements("ContextTabCommand").FirstOrDefault();
            if (contextCmdInfoElement != null) {
                string mfcResID = this.GetAttribute(contextCmdInfoElement, "MfcResID");
                string symName = this.GetAttribute(contextCmdInfoElement, "MfcSymName");
                string label = this.GetString(this.GetAttribute(contextCmdInfoElement, "Label"));
                string color = this.GetAttribute(contextCmdInfoElement, "Color");
                RibbonEditingContext category = this._ribbon.Categories.FirstOrDefault(c => c.Name == symName)  as RibbonEditingContext;
                if (category == null) {
                    category = new RibbonEditingContext();
                    category.XMLItem.Color = color;
                    category.XMLItem.Label = label;
                    category.XMLItem.MfcResID = mfcResID;
                    category.XMLItem.MfcSymName = symName;
                    category.Init();
                    this._ribbon.Categories.Add(category);
                }
                RibbonTab ribbonTab = new RibbonTab();
                ribbonTab.XMLItem.XKey = this.GetAttribute(xmlElement, "XKey");
                ribbonTab.XMLItem.IsTabVisible = this.GetAttribute(xmlElement, "IsTabVisible");
                ribbonTab.XMLItem.Label = this.GetString(this.GetAttribute(xmlElement, "Label"));
                ribbonTab.Init();
                this.TransformRibbonTab(xmlElement.Elements(), ribbonTab);
                category.Pages.Add(ribbonTab);
                if (category.Pages.Count > 1) {
                    RibbonPage firstPage = category.Pages.FirstOrDefault(ribbonTabItem => ribbonTabItem.IsVisible);
                    if (firstPage != null) {
                        category.IsVisible = true;
                    } else {
                        category.IsVisible = false;
                    }
                } else {
                    category.IsVisible = ribbonTab.IsVisible;
                }
            } else {
                //normal Tab
                RibbonTab ribbonTab = new RibbonTab();
                ribbonTab.XMLItem.XKey = this.GetAttribute(xmlElement, "XKey");
                ribbonTab.XMLItem.IsTabVisible = this.GetAttribute(xmlElement, "IsTabVisible");
                ribbonTab.XMLItem.Label = this.GetString(this.GetAttribute(xmlElement, "Label"));
                ribbonTab.Init();
                this.TransformRibbonTab(xmlElement.Elements(), ribbonTab);
                this._ribbon.AddRibbonTab(ribbonTab);

            }
        }
        /// <summary>
        /// transform ribbontab to dxribbon 
        /// </summary>
        /// <param name="children">children.Name={RibbonTab.Groups, RibbonGroup}</param>
        /// <param name="parent">parent</param>
        private void TransformRibbonTab(IEnumerable<XElement> children, FrameworkContentElement parent) {
            foreach (XElement child in children) {
                switch (child.Name.LocalName) {
                    case "RibbonTab.Groups":
                        this.TransformRibbonTab(child.Elements(), parent);
                        break;
                    case "RibbonGroup":
                        RibbonGroup ribbonGroup = new RibbonGroup();
                        ribbonGroup.XMLItem.XKey = this.GetAttribute(child, "XKey");
                        ribbonGroup.XMLItem.HasDialogLauncher = this.GetAttribute(child, "HasDialogLauncher");
                        ribbonGroup.XMLItem.AltLabelTitle = this.GetString(this.GetAttribute(child, "AltLabelTitle"));
                        ribbonGroup.Init();
                        RibbonPage ribbonPage = parent as RibbonPage;
                        if (ribbonPage != null) {
                            ribbonPage.Groups.Add(ribbonGroup);
                        }
                        this.TransformRibbonGroup(child.Elements(), ribbonGroup);
                        break;
                    default:
                        break;
                }
            }
        }
        /// <summary>
        /// Transform Ribbon Group  XML to DXRibbonGroup
        /// </summary>
        /// <param name="children">child in Ribbon.Group.XML</param>
        /// <param name="group">DXRibbonGroup</param>    
        private void TransformRibbonGroup(IEnumerable<XElement> children, RibbonGroup group) {
			foreach (XElement child in children) {
				switch (child.Name.LocalName) {
					case "RibbonGroup.Command":
						this.TransformRibbonGroup(child.Elements(), group);
						break;
					case "RibbonCommand":
						string commandId = this.GetCommandFromAttribute(this.GetAttribute(child, "Command"));
						IRibbonCmdCommand cmdCommand;
						if (string.IsNullOrEmpty(commandId)) {
							RibbonCmdCommand command = this.ReadCmdCommand(child);
							group.Command = this.CreateRibbonCommand(command);
						} else {
							if (RibbonCmdCommands.TryGetValue(commandId, out cmdCommand)) {
								group.Command = this.CreateRibbonCommand(cmdCommand);
							}
						}
						if (group.IsCaptionButtonEnabled && group.Command != null) {
							group.CaptionButtonClick += this.OnLaunchDialog;
						}
						break;
					default:
						this.TransformDefaultElement(child, group.ItemLinks);
						break;
				}
			}
        }

        private IRibbonCommand CreateRibbonCommand(IRibbonCmdCommand cmdCommand) {
            IRibbonCommand command = null;
            if (string.IsNullOrEmpty(cmdCommand.CommandId)) {
                command = new RibbonCommand(cmdCommand);
            } else if (!this._commands.TryGetValue(cmdCommand.CommandId, out command)) {
                command = new RibbonCommand(cmdCommand);
                this._barManager.CommandBindings.Add(new CommandBinding(command, this.CommandExecute, this.CommandCanExecute));
                this._commands.Add(cmdCommand.CommandId, command);
            }
            return command;
        }

        private void TransformDefaultElement(XElement child, BarItemLinkCollection itemCollection) {
            IRibbonCmdCommand cmdCommand = null;
            switch (child.Name.LocalName) {
                case "RibbonButton":
                    string colorButton = this.GetAttribute(child, "ColorButton");
                    if (!string.IsNullOrEmpty(colorButton)) {
                        itemCollection.Add(this.CreateRibbonColorButton(child));
                    } else if (child.HasElements) {
                        itemCollection.Add(this.CreateRibbonSplitButton(child));
                    } else {
                        itemCollection.Add(this.CreateCalbetoRibbonButton(child));
                    }
                    break;
                case "RibbonControlGroup":
                    BarButtonGroup btnGroup = new BarButtonGroup();
                    this.TransformBarButtonGroup(child, btnGroup);
                    btnGroup.Name = "RibbonControlGroup" + this._currentCount;
                    this._currentCount++;
                    this._barManager.Items.Add(btnGroup);
                    BarItemLink barButtomItemLink = new BarItemLink();
                    barButtomItemLink.BarItemName = btnGroup.Name;
                    itemCollection.Add(barButtomItemLink);
                    return;
                case "RibbonSeperator":
                    BarItemLinkSeparator itemLinkSeparator = new BarItemLinkSeparator();
                    itemCollection.Add(itemLinkSeparator);
                    break;
                case "RibbonCheckBox":
                    RibbonCheckBox cbbitem = new RibbonCheckBox();
                    if (RibbonCmdCommands.TryGetValue(this.GetCommandFromAttribute(this.GetAttribute(child, "Command")), out cmdCommand)) {
                        cbbitem.Command = this.CreateRibbonCommand(cmdCommand);
                        if (!string.IsNullOrEmpty(cmdCommand.ToolTipTitle)) {
                            ToolTipService.SetShowOnDisabled(cbbitem, true);
                            cbbitem.SuperTip = new SuperTip();
                            cbbitem.SuperTip.Items.Add(new SuperTipHeaderItem{Content = cmdCommand.ToolTipTitle});
                            if (!string.IsNullOrEmpty(cmdCommand.ToolTipDescription)) {
                                cbbitem.SuperTip.Items.Add(new SuperTipItem { Content = cmdCommand.ToolTipDescription });
                            }
                        }
                        cbbitem.EditValueChanged += CheckBox_EditValueChanged;
                    }
                    itemCollection.Add(this.CreateEditControl(cbbitem));
                    break;
                case "RibbonComboBox":
                    RibbonComboBox cobbitem = new RibbonComboBox();
                    this.SetEditWidth(cobbitem, child);
                    cobbitem.XMLItem.IsLabelVisible = this.GetAttribute(child, "IsLabelVisible");
                    cobbitem.XMLItem.IsImageVisible = this.GetAttribute(child, "IsImageVisible");
                    if (child.HasElements) {
                        this.ReadComboBoxItems(cobbitem, child);
                    }
                    if (RibbonCmdCommands.TryGetValue(this.GetCommandFromAttribute(this.GetAttribute(child, "Command")), out cmdCommand)) {
                        cobbitem.Command = this.CreateRibbonCommand(cmdCommand);
                        cobbitem.EditValueChanged += ComboBox_EditValueChanged;
                    }
                    itemCollection.Add(this.CreateEditControl(cobbitem));
                    break;
                case "RibbonFontComboBox":
                    RibbonFontComboBox btxtCobbitem = new RibbonFontComboBox();
                    this.SetEditWidth(btxtCobbitem, child);

                    if (RibbonCmdCommands.TryGetValue(this.GetCommandFromAttribute(this.GetAttribute(child, "Command")), out cmdCommand)) {
                        btxtCobbitem.Name = cmdCommand.CommandId;
                        btxtCobbitem.Command = this.CreateRibbonCommand(cmdCommand);
                        btxtCobbitem.EditValueChanged += ComboBox_EditValueChanged;
                        if (!string.IsNullOrEmpty(cmdCommand.ToolTipTitle)) {
                            btxtCobbitem.SuperTip = new SuperTip();
                            btxtCobbitem.SuperTip.Items.Add(new SuperTipHeaderItem { Content = cmdCommand.ToolTipTitle });
                            if (!string.IsNullOrEmpty(cmdCommand.ToolTipDescription)) {
                                btxtCobbitem.SuperTip.Items.Add(new SuperTipItem { Content = cmdCommand.ToolTipDescription});
                            }
                        }
                    }
                    itemCollection.Add(this.CreateEditControl(btxtCobbitem));
                    break;
                case "RibbonFontSizeComboBox":
                    RibbonFontSizeComboBox btxtFontSizeCobbitem = new RibbonFontSizeComboBox();
                    this.SetEditWidth(btxtFontSizeCobbitem, child);

                    if (RibbonCmdCommands.TryGetValue(this.GetCommandFromAttribute(this.GetAttribute(child, "Command")), out cmdCommand)) {
                        btxtFontSizeCobbitem.Name = cmdCommand.CommandId;
                        btxtFontSizeCobbitem.Command = this.CreateRibbonCommand(cmdCommand);
                    }
                    itemCollection.Add(this.CreateEditControl(btxtFontSizeCobbitem));
                    break;
                case "RibbonLabel":
                    string label = this.GetAttribute(child, "Content");
                    RibbonLabel dxLabel = new RibbonLabel();
                    dxLabel.Content = this.GetString(label);
                    itemCollection.Add(dxLabel.CreateLink());
                    break;
            }
        }
        private void CheckBox_EditValueChanged(object sender, RoutedEventArgs e) {
            RibbonCheckBox cb = sender as RibbonCheckBox;
            if (cb != null) {
                RibbonCommandExecuteArgs args = new RibbonCommandExecuteArgs();
                args.CommandId = cb.Name.ToUpper();
                args.Value = cb.EditValue;
                if (this.OnExecute != null) {
                    this.OnExecute(sender, args);
                }
            }
        }
        private void ComboBox_EditValueChanged(object sender, RoutedEventArgs e) {
            BarEditItem item = sender as BarEditItem;
            if (item != null) {
                RibbonComboBox ribbonCombobox = item as RibbonComboBox;
                if (ribbonCombobox != null) {
                    ribbonCombobox.Command.Execute(null);
                } else {
                    RibbonFontComboBox fontCobbox = item as RibbonFontComboBox;
                    if (fontCobbox != null) {
                        fontCobbox.Command.Execute(null);
                    }
                }
                if (this.OnComboBoxSelectionChanged != null) {
                    RibbonComboBoxSelectionChangedEventArgs args = new RibbonComboBoxSelectionChangedEventArgs();
                    args.CommandId = item.Name;
                    args.SelectedItem = item.EditValue;
                    this.OnComboBoxSelectionChanged(sender, args);
                }
            }
        }

        private void ColorButton_EditValueChanged(object sender, EditValueChangedEventArgs args) {
            BarSplitButtonColorEditItem bSplitBtn = sender as BarSplitButtonColorEditItem;
            if (bSplitBtn != null && this.OnComboBoxSelectionChanged != null) {
                RibbonComboBoxSelectionChangedEventArgs resultArgs = new RibbonComboBoxSelectionChangedEventArgs();
                resultArgs.CommandId = bSplitBtn.Name;
                resultArgs.SelectedItem = bSplitBtn.EditValue;
                this.OnComboBoxSelectionChanged(sender, resultArgs);
            }
        }

        private void ComboBox_TextChanged(object sender, RoutedEventArgs e) {
            BarEditItem item = sender as BarEditItem;
            if (item != null) {
                if (this.OnComboBoxTextChanged != null) {
                    RibbonComboBoxTextChangedEventArgs args = new RibbonComboBoxTextChangedEventArgs();
                    args.CommandId = item.Name;
                    args.Text = item.EditValue.ToString();
                    this.OnComboBoxTextChanged(sender, args);
                }
            }
        }


        private void ReadComboBoxItems(RibbonComboBox comboBox, XElement comboBoxNode) {
            IRibbonCmdCommand cmdCommand;
            foreach (XElement child in comboBoxNode.Elements()) {
                cmdCommand = null;
                string commandId = this.GetCommandFromAttribute(this.GetAttribute(child, "Command"));
                RibbonCmdCommands.TryGetValue(commandId, out cmdCommand);
                switch (child.Name.LocalName) {
                    case "RibbonButton":
                    case "RibbonDropDownButton":
                    case "RibbonMenuItem":
                    case "MenuItem":
                        if (cmdCommand == null) {
                            continue;
                        }
                        if (!string.IsNullOrEmpty(cmdCommand.SmallImage)) {
                            comboBox.Items.Add(new ComboBoxEditItem { Content = cmdCommand.LabelTitle });
                        } else {
                            comboBox.Items.Add(new ComboBoxEditItem { Content = cmdCommand.LabelTitle });
                        }
                        break;
                    case "RibbonLabel":
                        if (cmdCommand == null) {
                            continue;
                        }
                        comboBox.Items.Add(new ComboBoxEditItem { Content = cmdCommand.LabelTitle,IsEnabled = false});
                        break;
                    case "RibbonSeperator":
                        Border border = new Border();
                        border.HorizontalAlignment = HorizontalAlignment.Stretch;
                        border.BorderThickness = new Thickness(1);
                        border.Height = 1;
                        border.BorderBrush = new SolidColorBrush(SystemColors.ControlDarkDarkColor);
                        comboBox.Items.Add(new ComboBoxEditItem ()
                                               { Content = border, 
                                                   IsEnabled = false ,HorizontalAlignment = HorizontalAlignment.Stretch
                                                   ,HorizontalContentAlignment = HorizontalAlignment.Stretch});
                        break;
                }
            }
        }

        private void TransformBarButtonGroup(XElement element, BarButtonGroup barItem) {
            foreach (XElement child in element.Elements()) {
                this.TransformDefaultElement(child, barItem.ItemLinks);
            }
        }

        private BarItemLink CreateRibbonSplitButton(XElement element) {
            IRibbonCmdCommand cmdCommand;
            string commandId = this.GetCommandFromAttribute(this.GetAttribute(element, "Command"));
            string commandName = commandId + "_Split";
            BarItem existedBarItem =
                    this._barManager.Items
                        .FirstOrDefault(t => t.Name == commandName);
            RibbonSplitButton ribbonSplitButton = new RibbonSplitButton();
            RibbonXMLButton el = ribbonSplitButton.XMLItem;
            el.ImageSize = this.GetAttribute(element, "ImageSize");
            el.CommandName = this.GetCommandFromAttribute(this.GetAttribute(element, "Command"));
            el.IsLabelDescVisible = this.GetAttribute(element, "IsLabelDescVisible");
            el.IsLabelVisible = this.GetAttribute(element, "IsLabelVisible");
            el.IsImageVisible = this.GetAttribute(element, "IsImageVisible");
            el.UseShortLabelTitle = this.GetAttribute(element, "UseShortLabelTitle");
            el.AltLabelTitle = this.GetString(this.GetAttribute(element, "AltLabelTitle"));
            el.ColorButton = this.GetAttribute(element, "ColorButton");

            if (RibbonCmdCommands.TryGetValue(commandId, out cmdCommand)) {
                ribbonSplitButton.Init(cmdCommand);
            }
            RibbonPopup popupControl = new RibbonPopup();
            ribbonSplitButton.PopupControl = popupControl;
            popupControl.Name = commandId + "_POPUP";
            popupControl.Opening += this.popup_Opening;
            if (cmdCommand != null) {
                this.AddItemToBarManager(ribbonSplitButton, cmdCommand, commandName);
            }
            string att;
            foreach (XElement child in element.Elements()) {
                switch (child.Name.LocalName) {
                    case "RibbonButton":
                    case "RibbonApplicationMenuItem":
                        string colorButton = this.GetAttribute(child, "ColorButton");
                        if (!string.IsNullOrEmpty(colorButton)) {
                            popupControl.ItemLinks.Add(this.CreateRibbonColorButton(child));
                        } else if (child.HasElements) {
                            popupControl.ItemLinks.Add(this.CreateRibbonSplitButton(child));
                        } else {
                            popupControl.ItemLinks.Add(this.CreateCalbetoRibbonButton(child));
                        }
                        break;
                    case "RibbonLabel":
                        att = this.GetAttribute(child, "Content");
                        RibbonLabel dxLabel = new RibbonLabel();
                        dxLabel.Content = this.GetString(att);
                        popupControl.ItemLinks.Add(dxLabel.CreateLink());
                        break;
                    case "RibbonSeperator":
                        popupControl.ItemLinks.Add(new BarItemLinkSeparator());
                        break;
                }
            }
            BarItemLink resultbarItemLink = null;
            if (existedBarItem != null) {
                resultbarItemLink = existedBarItem.CreateLink();
            } else {
                resultbarItemLink = ribbonSplitButton.CreateLink();
            }
            resultbarItemLink.RibbonStyle = ribbonSplitButton.RibbonStyle;
            return resultbarItemLink;
        }

        private BarItemLink CreateEditControl(BarEditItem editItem) {
            BarItemLink barItemLink = editItem.CreateLink();
            if (this._bbItemLookup.Contains(editItem.Name)) {
                BarItem existingItem = this._barManager.Items.FirstOrDefault(t => t.Name == editItem.Name);
                if (existingItem != null) {
                    this._barManager.Items.Remove(existingItem);
                }
            } else {
                this._bbItemLookup.Add(editItem.Name);
            }
            this._barManager.Items.Add(editItem);
            barItemLink.BarItemName = editItem.Name;
            return barItemLink;
        }
        private string GetCommandFromAttribute(string cmd) {
            string str = cmd;
            var index = str.LastIndexOf("cmd.");
            if (index >= 0) {
                str = str.Substring(index + 4);
            }
            return str;
        }

        private BarItemLink CreateCalbetoRibbonButton(XElement child) {
            BarItemLink barItemLink = null;
            IRibbonCmdCommand cmdCommand = null;
            if (RibbonCmdCommands.TryGetValue(this.GetCommandFromAttribute(this.GetAttribute(child, "Command")), out cmdCommand)) {
                RibbonXMLButton xmlButton;
                if (cmdCommand.IsCheckCmd) {
                    RibbonCheckButton checkButton = new RibbonCheckButton();
                    xmlButton = checkButton.XMLItem;
                    xmlButton.ImageSize = this.GetAttribute(child, "ImageSize");
                    xmlButton.CommandName = this.GetCommandFromAttribute(this.GetAttribute(child, "Command"));
                    xmlButton.IsLabelDescVisible = this.GetAttribute(child, "IsLabelDescVisible");
                    xmlButton.IsLabelVisible = this.GetAttribute(child, "IsLabelVisible");
                    xmlButton.IsImageVisible = this.GetAttribute(child, "IsImageVisible");
                    xmlButton.UseShortLabelTitle = this.GetAttribute(child, "UseShortLabelTitle");
                    xmlButton.AltLabelTitle = this.GetString(this.GetAttribute(child, "AltLabelTitle"));
                    xmlButton.ColorButton = this.GetAttribute(child, "ColorButton");
                    checkButton.Init(cmdCommand);
                    BarItem btnItem = this.AddItemToBarManager(checkButton, cmdCommand);
                    if (btnItem != null) {
                        barItemLink = btnItem.CreateLink();
                        barItemLink.RibbonStyle = checkButton.RibbonStyle;
                    }
                } else {
                    RibbonButton button = new RibbonButton();
                    xmlButton = button.XMLItem;
                    xmlButton.ImageSize = this.GetAttribute(child, "ImageSize");
                    xmlButton.CommandName = this.GetCommandFromAttribute(this.GetAttribute(child, "Command"));
                    xmlButton.IsLabelDescVisible = this.GetAttribute(child, "IsLabelDescVisible");
                    xmlButton.IsLabelVisible = this.GetAttribute(child, "IsLabelVisible");
                    xmlButton.IsImageVisible = this.GetAttribute(child, "IsImageVisible");
                    xmlButton.UseShortLabelTitle = this.GetAttribute(child, "UseShortLabelTitle");
                    xmlButton.AltLabelTitle = this.GetString(this.GetAttribute(child, "AltLabelTitle"));
                    xmlButton.ColorButton = this.GetAttribute(child, "ColorButton");
                    button.Init(cmdCommand);
                    BarItem btnItem = this.AddItemToBarManager(button, cmdCommand);
                    if (btnItem != null) {
                        barItemLink = btnItem.CreateLink();
                        barItemLink.RibbonStyle = button.RibbonStyle;
                    }
                }
            }
            return barItemLink;
        }

        private BarItemLink CreateRibbonColorButton(XElement child) {
            BarItemLink barItemLink = null;
            IRibbonCmdCommand cmdCommand = null;
            string commandId = this.GetCommandFromAttribute(this.GetAttribute(child, "Command"));
            RibbonCmdCommands.TryGetValue(commandId, out cmdCommand);
            BarItem existedBarItem =
                this._barManager.Items
                    .FirstOrDefault(t => t.Name == commandId);
            if (existedBarItem != null) {
                this._barManager.Items.Remove(existedBarItem);
                this._bbItemLookup.Remove(commandId);
            }
            //parse hex values of ColorButton and ColorDef to colors
			string colorDef = this.GetAttribute(child, "ColorButton");
			string colorStr = this.GetAttribute(child, "ColorDef");
			string colorDefText = this.GetAttribute(child, "ColorDefText");

			int hValue = int.Parse(colorDef, NumberStyles.HexNumber);
			var darkColor = System.Windows.Media.Color.FromArgb(255, (byte)((hValue & 0xff0000) >> 16), (byte)((hValue & 0xff00) >> 8), (byte)(hValue & 0xff));

			System.Windows.Media.Color defaultColor;
			if (String.IsNullOrEmpty(colorStr)) {
				defaultColor = System.Windows.Media.Color.FromArgb(255, (byte)255, (byte)255, (byte)255);
			} else {
				hValue = int.Parse(colorStr, NumberStyles.HexNumber);
				defaultColor = System.Windows.Media.Color.FromArgb(255, (byte)((hValue & 0xff0000) >> 16), (byte)((hValue & 0xff00) >> 8), (byte)(hValue & 0xff));
			}
			
			if (cmdCommand != null) {
                BarSplitButtonColorEditItem colorBtn = new BarSplitButtonColorEditItem();
                RibbonXMLButton xmlButton = new RibbonXMLButton();
                xmlButton.ImageSize = this.GetAttribute(child, "ImageSize");
                xmlButton.CommandName = this.GetCommandFromAttribute(this.GetAttribute(child, "Command"));
                xmlButton.IsLabelDescVisible = this.GetAttribute(child, "IsLabelDescVisible");
                xmlButton.IsLabelVisible = this.GetAttribute(child, "IsLabelVisible");
                xmlButton.IsImageVisible = this.GetAttribute(child, "IsImageVisible");
                xmlButton.UseShortLabelTitle = this.GetAttribute(child, "UseShortLabelTitle");
                xmlButton.AltLabelTitle = this.GetString(this.GetAttribute(child, "AltLabelTitle"));
                xmlButton.ColorButton = this.GetAttribute(child, "ColorButton");
                xmlButton.Init(colorBtn, cmdCommand);
                BarItem btnItem = this.AddItemToBarManager(colorBtn, cmdCommand);
				ColorEdit colorEdit = ((colorBtn).PopupControl as PopupControlContainerInfo).Content as ColorEdit;
				colorEdit.DefaultColor = defaultColor;

				(colorBtn).EditValue = darkColor;
				if (!String.IsNullOrEmpty(colorDefText)) {
					colorEdit.DefaultColorButtonContent = this.GetString(colorDefText);
				}
                colorBtn.EditValueChanged += ColorButton_EditValueChanged;
                if (btnItem != null) {
                    barItemLink = btnItem.CreateLink();
                    barItemLink.BarItemName = commandId;
                    barItemLink.RibbonStyle = colorBtn.RibbonStyle;
                }
            }
            return barItemLink;
        }

        private BarItemLink CreateCalbetoRibbonDropDownButton(XElement child) {
            BarItemLink barItemLink = null;
            RibbonDropDownButton button = new RibbonDropDownButton();

            button.XMLItem.ImageSize = this.GetAttribute(child, "ImageSize");
            button.XMLItem.CommandName = this.GetCommandFromAttribute(this.GetAttribute(child, "Command"));
            button.XMLItem.IsLabelDescVisible = this.GetAttribute(child, "IsLabelDescVisible");
            button.XMLItem.IsLabelVisible = this.GetAttribute(child, "IsLabelVisible");
            button.XMLItem.IsImageVisible = this.GetAttribute(child, "IsImageVisible");
            button.XMLItem.UseShortLabelTitle = this.GetAttribute(child, "UseShortLabelTitle");
            button.XMLItem.AltLabelTitle = this.GetString(this.GetAttribute(child, "AltLabelTitle"));
            button.XMLItem.ColorButton = this.GetAttribute(child, "ColorButton");
            IRibbonCmdCommand cmdCommand = null;
            if (RibbonCmdCommands.TryGetValue(button.XMLItem.CommandName, out cmdCommand)) {
                button.Init(cmdCommand);
                BarItem btnItem = this.AddItemToBarManager(button, cmdCommand);
                if (btnItem != null) {
                    barItemLink = btnItem.CreateLink();
                    barItemLink.RibbonStyle = button.RibbonStyle;
                }
            }
            return barItemLink;
        }

        private BarItem AddItemToBarManager(BarItem barItem, IRibbonCmdCommand command, string commandName = null) {
            BarItem resultBarItem = barItem;
            if (string.IsNullOrEmpty(commandName)) {
                commandName = command.CommandId;
            }
            if (!this._bbItemLookup.Contains(commandName)) {
                this.InitBarItem(barItem, command, commandName);
                this._barManager.Items.Add(barItem);
                this._bbItemLookup.Add(commandName);
            } else if (barItem.Content as string != command.LabelTitle) {
                BarItem existingItemLink = this._barManager.Items.FirstOrDefault(biItem => biItem.Name == commandName);
                if (existingItemLink != null) {
                    resultBarItem = existingItemLink;
                }
                if (existingItemLink != null) {
                    if (!string.IsNullOrEmpty(barItem.Content as string)) {
                        existingItemLink.Content = barItem.Content;
                    }
                }
            } else {
                BarItem existingItemLink = this._barManager.Items.FirstOrDefault(biItem => biItem.Name == commandName);
                if (existingItemLink != null) {
                    resultBarItem = existingItemLink;
                }
            }
            return resultBarItem;
        }

        private void InitBarItem(BarItem barItem, IRibbonCmdCommand command, string commandName) {
            if (string.IsNullOrEmpty(barItem.Content as string)) {
                barItem.Content = command.LabelTitle;
            }
            barItem.LargeGlyph = command.LargeImageSource;
            if (!string.IsNullOrEmpty(command.AlternativeImage)) {
                barItem.Glyph = command.AlternativeImageSource;
            } else {
                barItem.Glyph = command.SmallImageSource;
            }
            barItem.Name = commandName;
            barItem.Command = this.CreateRibbonCommand(command);
            if (!string.IsNullOrEmpty(command.ToolTipDescription)) {
                ToolTipService.SetShowOnDisabled(barItem, true);
                SuperTip superTip = new SuperTip();
                SuperTipItem suppTipItem = new SuperTipItem();
                if (command.ToolTipTitle != null) {
                    SuperTipHeaderItem titleItem = new SuperTipHeaderItem();
                    titleItem.Content = command.ToolTipTitle;
                    superTip.Items.Add(titleItem);
                }
                if (command.ToolTipDescription != null) {
                    suppTipItem.Content = command.ToolTipDescription;
                    if (command.SmallImageSource != null) {
                        suppTipItem.Glyph = command.SmallImageSource;
                    }
                    superTip.Items.Add(suppTipItem);
                }
                barItem.SuperTip = superTip;
            }
        }
        private string ConcatToPath(string rootPath, string relativePath) {
            string path = relativePath;
            if (path.StartsWith("\\")) {
                path = path.Substring(1);
            }
            return Path.Combine(rootPath, path);
        }
        private RibbonCmdCommand ReadCmdCommand(XElement xmlElement) {
            string commandId = this.GetAttribute(xmlElement, "XKey");
            RibbonCmdCommand cmdCommand = new RibbonCmdCommand();
            cmdCommand.CommandId = commandId;
            cmdCommand.MfcResID = this.GetAttribute(xmlElement, "MfcResID");
            cmdCommand.LabelTitle = this.GetString(this.GetAttribute(xmlElement, "LabelTitle"));
            cmdCommand.ToolTipTitle = this.GetAttribute(xmlElement, "ToolTipTitle");
            cmdCommand.ToolTipDescription = this.GetAttribute(xmlElement, "ToolTipDescription");
            cmdCommand.ShortLabelTitle = this.GetAttribute(xmlElement, "ShortLabelTitle");
            string isCheckAtt = this.GetAttribute(xmlElement, "MfcIsCheckCommand");
            if (!string.IsNullOrEmpty(isCheckAtt)) {
                cmdCommand.IsCheckCmd = bool.Parse(isCheckAtt);
            }
            if (string.IsNullOrEmpty(cmdCommand.ToolTipTitle)) {
                cmdCommand.ToolTipTitle = cmdCommand.LabelTitle;
            }
            if (xmlElement.Attribute("SmallImageSource") != null && !string.IsNullOrEmpty(xmlElement.Attribute("SmallImageSource").Value)) {
                cmdCommand.SmallImage = this.ConcatToPath(this.CmdRootDirectory, xmlElement.Attribute("SmallImageSource").Value);
            }
            if (xmlElement.Attribute("AlternativeImageSource") != null && !string.IsNullOrEmpty(xmlElement.Attribute("AlternativeImageSource").Value)) {
                cmdCommand.AlternativeImage = this.ConcatToPath(this.CmdRootDirectory, xmlElement.Attribute("AlternativeImageSource").Value);
            }
            if (xmlElement.Attribute("LargeImageSource") != null && !string.IsNullOrEmpty(xmlElement.Attribute("LargeImageSource").Value)) {
                cmdCommand.LargeImage = this.ConcatToPath(this.CmdRootDirectory, xmlElement.Attribute("LargeImageSource").Value);
            }
            return cmdCommand;
        }
        private string GetAttribute(XElement element, string name) {
            if (element.Attribute(name) != null) {
                return element.Attribute(name).Value;
            }
            return string.Empty;
        }
        /// <summary>
        /// A combo box is 12 wider than its Width attribute, read culture-invariantly; without one
        /// it keeps its default width.
        /// </summary>
        private void SetEditWidth(BarEditItem item, XElement element) {
            XAttribute width = element.Attribute("Width");
            if (width != null) {
                item.EditWidth = 12 + Convert.ToDouble(width.Value, CultureInfo.InvariantCulture);
            }
        }
        private string GetString(string label) {
            if (!string.IsNullOrEmpty(label)) {
                string str = label;
                string fileName = string.Empty;
                var index = str.IndexOf("@");
                if (index >= 0) {
                    if (index > 0) {
                        fileName = label.Substring(0, index);
                    }
                    str = label.Substring(index);
                    IDictionary<string, string> keyValDic;
                    string fullPath = string.Empty;
                    if (!string.IsNullOrEmpty(fileName)) {
                        fileName = fileName.Replace("%LOC%", this._language) + "xml";
                        string file = Path.Combine(this.RibbonFileDirectory, fileName);
                        fullPath = Path.GetFullPath(file);
                        if (!RibbonStrings.ContainsKey(fullPath) && File.Exists(fullPath)) {
                            this.LoadStrings(fullPath);
                        }
                    }
                    if (!string.IsNullOrEmpty(fullPath)) {
                        if (!RibbonStrings.TryGetValue(fullPath, out keyValDic)) {
                            this.LoadStrings(fullPath);
                            RibbonStrings.TryGetValue(fullPath, out keyValDic);
                        }
                        if (keyValDic != null) {
                            string result = string.Empty;
                            keyValDic.TryGetValue(str, out result);
                            return result;
                        }
                    } else {
                        return label;
                    }
                } else {
                    return label;
                }
            }
            return label;
        }

        private void OnLaunchDialog(object sender, RibbonCaptionButtonClickEventArgs e) {
            if (this.OnExecute != null) {
                this.OnExecute(sender, new RibbonCommandExecuteArgs { CommandId = (sender as RibbonGroup).XMLItem.CommandName.ToUpper() });
            }
        }

        /// <summary>
        /// Before Popup open 
        /// </summary>
        private void popup_Opening(object sender, CancelEventArgs e) {
            string commandId = string.Empty;
            RibbonPopup popup = sender as RibbonPopup;
            if (this.OnBeforPopupOpen != null && popup != null) {
                commandId = popup.Name.Remove(popup.Name.LastIndexOf("_POPUP"));
                RibbonBeforePopupOpenEventArgs resultArgs = new RibbonBeforePopupOpenEventArgs(e, commandId.ToUpper(), popup);
                this.OnBeforPopupOpen(sender, resultArgs);
                e.Cancel = resultArgs.Cancel;
            }
        }

        private void CommandExecute(object sender, ExecutedRoutedEventArgs e) {
            RibbonCommandExecuteArgs args = new RibbonCommandExecuteArgs();
            if (e == null && sender is RibbonGroup) {
                RibbonGroup ribbonGroup = sender as RibbonGroup;
                if (ribbonGroup.Command != null) {
                    RibbonCommand ribbonCommand = ribbonGroup.Command as RibbonCommand;
                    if (ribbonCommand != null) {
                        args.CommandId = ribbonCommand.CmdCommand.CommandId.ToUpper();
                    }
                } else {
                    args.CommandId = ribbonGroup.Name;
                }
            } else if (e != null) {
                if (e != null && e.Command != null) {
                    RibbonCommand cmd = e.Command as RibbonCommand;
                    if (cmd != null) {
                        args.CommandId = cmd.CmdCommand.CommandId.ToUpper();
                        if (cmd.CmdCommand.IsCheckCmd) {
                            BarCheckItem item = this._barManager.Items.FirstOrDefault(t => t.Name == cmd.CmdCommand.CommandId) as BarCheckItem;
                            if (item != null) {
                                args.Value = item.IsChecked;
                            }
                        }
                    }
                }
                args.OriginalEvent = e;
                if (e.Command is BarEditItemLink) {
                    args.Value = ((BarEditItemLink)sender).EditItem.EditValue;
                }

            }
            if (this.OnExecute != null) {
                this.OnExecute(sender, args);
            }
        }

        private void CommandCanExecute(object sender, CanExecuteRoutedEventArgs e) {
            RibbonCommandCanExecuteArgs args = new RibbonCommandCanExecuteArgs();
            if (e != null && e.Command != null) {
                RibbonCommand cmd = e.Command as RibbonCommand;
                if (cmd != null) {
                    args.CommandId = cmd.CmdCommand.CommandId.ToUpper();
                }
            }
            args.OriginalEvent = e;
            if (this.OnCanExecute != null) {
                this.OnCanExecute(sender, args);
            }
            e.CanExecute = args.OriginalEvent.CanExecute;
        }
        private void FooterButton_Click(object sender, RoutedEventArgs e) {
            RibbonCommandExecuteArgs args = new RibbonCommandExecuteArgs();
            if (sender != null) {
                RibbonFooterButton footerButton = sender as RibbonFooterButton;
                if (footerButton != null) {
                    args.CommandId = footerButton.CommandId.ToUpper();
                }
            }
            if (this.OnExecute != null) {
                this.OnExecute(sender, args);
            }
        }

        public IRibbonCommand GetRibbonCommand(string ribbonID) {
            IRibbonCommand ret;
            if (!this.RibbonCommands.TryGetValue(ribbonID, out ret)) {
                IRibbonCmdCommand value;
                if (RibbonCmdCommands.TryGetValue(ribbonID, out value)) {
                    ret = this.CreateRibbonCommand(value);
                }
            }
            return ret;
        }
        #endregion
    }
}
