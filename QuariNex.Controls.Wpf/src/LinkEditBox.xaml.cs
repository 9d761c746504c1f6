/*
 * Binds a text box's numeric value to one spreadsheet cell, with a header icon whose double-click
 * and context menu open a preview dialog or re-read the cell. The Sheet, Cell and FullPath
 * properties copy their values into one private ExcelLinkModel. That model is also the preview
 * dialog's data context and the source GetDataFromLinkedFile reads through Aspose.Cells. LinkState
 * decides what the icon and menu do. The lost-focus handler compares the current text with a
 * baseline recorded on focus, on load or after a read, and asks before a hand-edited connected
 * value drops the link. _isAssign and EnableDirtyCheck are switched around dialog calls and
 * restored afterwards.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using LocalizationResources = QuariNex.Controls.Localization.Properties.Resources;

namespace QuariNex.Controls.Wpf
{
    public partial class LinkEditBox
    {
        /// <summary>
        /// Hiding the icon collapses the icon column to zero width and forces a connected box into
        /// eDisconnected. Making it visible again restores the 20-pixel column.
        /// </summary>
        public static readonly DependencyProperty IconVisibilityProperty = DependencyProperty.Register("IconVisibility", typeof (Visibility), typeof (LinkEditBox), new UIPropertyMetadata(Visibility.Visible, OnIconVisibilityChanged));
        /// <summary>
        /// The TBox* properties and the two alignment properties are bound by the XAML onto the
        /// inner text box, so they restyle the text without touching the link state.
        /// </summary>
        public static readonly DependencyProperty TBoxFontFamilyProperty = DependencyProperty.Register("TBoxFontFamily", typeof (string), typeof (LinkEditBox), new UIPropertyMetadata("Microsoft Sans Serif"));
        public static readonly DependencyProperty TBoxForegroundProperty = DependencyProperty.Register("TBoxForeground", typeof (Brush), typeof (LinkEditBox), new UIPropertyMetadata(Brushes.Black));
        public static readonly DependencyProperty TBoxBackgroundProperty = DependencyProperty.Register("TBoxBackground", typeof (Brush), typeof (LinkEditBox), new UIPropertyMetadata(Brushes.White));
        public static readonly DependencyProperty TBoxFontSizeProperty = DependencyProperty.Register("TBoxFontSize", typeof (double), typeof (LinkEditBox), new UIPropertyMetadata(Convert.ToDouble(12)));
        public static readonly DependencyProperty TBoxFontWeightProperty = DependencyProperty.Register("TBoxFontWeight", typeof (FontWeight), typeof (LinkEditBox), new UIPropertyMetadata());
        public static readonly DependencyProperty TBoxFontStyleProperty = DependencyProperty.Register("TBoxFontStyle", typeof (FontStyle), typeof (LinkEditBox), new UIPropertyMetadata());
        public static readonly DependencyProperty HContentAlignmentProperty = DependencyProperty.Register("HContentAlignment", typeof (HorizontalAlignment), typeof (LinkEditBox), new UIPropertyMetadata(HorizontalAlignment.Right));
        public static readonly DependencyProperty VContentAlignmentProperty = DependencyProperty.Register("VContentAlignment", typeof (VerticalAlignment), typeof (LinkEditBox), new UIPropertyMetadata(VerticalAlignment.Center));
        /// <summary>
        /// Sheet, Cell and FullPath push each change into _previewModel through their callbacks,
        /// and a null value is stored there as an empty string.
        /// </summary>
        public static readonly DependencyProperty SheetProperty = DependencyProperty.Register("Sheet", typeof (string), typeof (LinkEditBox), new UIPropertyMetadata(string.Empty, OnSheetPropertyChanged));
        public static readonly DependencyProperty CellProperty = DependencyProperty.Register("Cell", typeof (string), typeof (LinkEditBox), new UIPropertyMetadata(string.Empty, OnCellPropertyChanged));
        public static readonly DependencyProperty FullPathProperty = DependencyProperty.Register("FullPath", typeof (string), typeof (LinkEditBox), new UIPropertyMetadata(string.Empty, OnFullPathPropertyChanged));
        /// <summary>
        /// FileName and Path are filled from the model whenever FullPath gets a non-empty value,
        /// and the tooltip shows FileName, Sheet and Cell.
        /// </summary>
        public static readonly DependencyProperty FileNameProperty = DependencyProperty.Register("FileName", typeof (string), typeof (LinkEditBox), new UIPropertyMetadata(string.Empty));
        public static readonly DependencyProperty PathProperty = DependencyProperty.Register("Path", typeof (string), typeof (LinkEditBox), new UIPropertyMetadata(string.Empty));
        public static readonly DependencyProperty IconTypeProperty = DependencyProperty.Register("IconType", typeof (string), typeof (LinkEditBox), new UIPropertyMetadata());
        public static readonly DependencyProperty SetupEnableProperty = DependencyProperty.Register("SetupEnable", typeof (bool), typeof (LinkEditBox), new UIPropertyMetadata(true));
        public static readonly DependencyProperty Connect2EnableProperty = DependencyProperty.Register("Connect2Enable", typeof (bool), typeof (LinkEditBox), new UIPropertyMetadata(true));
        public static readonly DependencyProperty AssignEnableProperty = DependencyProperty.Register("AssignEnable", typeof (bool), typeof (LinkEditBox), new UIPropertyMetadata(true));
        public static readonly DependencyProperty ReSetUpEnableProperty = DependencyProperty.Register("ReSetUpEnable", typeof (bool), typeof (LinkEditBox), new UIPropertyMetadata(true));
        /// <summary>
        /// Bound two-way to the inner text box's Text. It has no default, so it stays null until
        /// InitializeValue, a read or the user sets it.
        /// </summary>
        public static readonly DependencyProperty LinkValueProperty = DependencyProperty.Register("LinkValue", typeof (string), typeof (LinkEditBox), new UIPropertyMetadata());
        /// <summary>
        /// Starts at eInitial, and every change is also copied into the static
        /// Common.LinkeEditCommon.State.
        /// </summary>
        public static readonly DependencyProperty LinkStateProperty = DependencyProperty.Register("LinkState", typeof (ELinkState), typeof (LinkEditBox), new UIPropertyMetadata(ELinkState.eInitial, OnLinkStatePropertyChanged));
        public static readonly DependencyProperty UnlinkedImageProperty = DependencyProperty.Register("UnlinkedImage", typeof (System.Drawing.Bitmap), typeof (LinkEditBox), new UIPropertyMetadata(Properties.Resources.X));
        /// <summary>
        /// When true, the context menu is collapsed and ShowExcelDialog and the icon double-click
        /// return without doing anything.
        /// </summary>
        public static readonly DependencyProperty IsReadOnlyProperty = DependencyProperty.Register("IsReadOnly", typeof (bool), typeof (LinkEditBox), new UIPropertyMetadata(false, OnIsReadOnlyPropertyChanged));
        public static readonly DependencyProperty IsModifiedProperty = DependencyProperty.Register("IsModified", typeof (bool), typeof (LinkEditBox), new UIPropertyMetadata(false, null));
        
        /// <summary>
        /// Raised with the dialog's arguments each time the preview dialog reports a cell address
        /// change. A handler that sets Cancel makes the box restore its earlier text.
        /// </summary>
        public event PreviewConfirmHandler PreviewConfirmed;      
        /// <summary>
        /// Raised only when the user agrees to lose the link after editing a connected value, just
        /// before LinkState returns to eInitial.
        /// </summary>
        public event EventHandler<EventArgs> StateReset;
        /// <summary>
        /// OpenFile raises this only while _isAssign is true. With no subscriber, that path shows
        /// no dialog at all, and a subscriber can stop the dialog by setting Cancel.
        /// </summary>
        public event EventHandler<OpenLinkConfirmArgs> OpenFileDialogHandler;      

        /// <summary>
        /// When true, the lost-focus handler raises _bBlockingLostFocus for the length of its run,
        /// so a lost-focus event raised again during that run, such as while its prompt is open,
        /// returns at once.
        /// </summary>
        public bool EnableSuppressLostFocus;

        private bool _bBlockingLostFocus;
        /// <summary>
        /// Turned off while the preview dialog is open, so changes made through the dialog are not
        /// met with the unlink prompt.
        /// </summary>
        private bool _enableDirtyCheck = true;
        private Key _previewKey = Key.F3;
        /// <summary>
        /// True by default. Open and a double-click on a connected icon set it false for one call,
        /// which makes OpenFile skip OpenFileDialogHandler and passes IsAssign false to the dialog.
        /// </summary>
        private bool _isAssign = true;
        /// <summary>
        /// Baseline text for the dirty check. It is set on keyboard focus, by InitializeValue,
        /// after a successful read, and when a dialog change is cancelled.
        /// </summary>
        private string _oldTextValue = string.Empty;
        /// <summary>
        /// One model per control, shared by the property callbacks, the preview dialog and the cell
        /// reader. It is typed as the interface, but the Sheet and Cell code casts it to
        /// ExcelLinkModel.
        /// </summary>
        private ILinkDataModel _previewModel = new ExcelLinkModel();

        #region 构造函数

        /// <summary>
        /// The license is activated before any workbook can be opened. InitializeCommands must run
        /// after InitializeComponent because it uses the contextMenu field.
        /// </summary>
        public LinkEditBox()
        {
            CALBETOAsposeCellsLicenseManager.ActivateLicense();
            InitializeComponent();
            InitializeCommands();
            // The tooltip grid and the context menu get this control as their DataContext, so
            // their plain {Binding} paths resolve to its FileName, Sheet and Cell.
            tooltipGrid.DataContext = this;
            contextMenu.DataContext = this;
        }

        #endregion

        /// <summary>
        /// Both sides are normalized with CheckLinkValue before comparing. For example, old "12.5"
        /// and new "12.50" both become "12.50", so there is no prompt, while "12.5" against "13"
        /// prompts.
        /// </summary>
        public void textCtrl_LostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            if (_bBlockingLostFocus)
            {
                return;
            }

            //阻塞原默认操作
            if (EnableSuppressLostFocus)
            {
                _bBlockingLostFocus = true;
            }

            //连接状态时离开焦点提示断开连接
            if (LinkState == ELinkState.eConnected)
            {
                string textCurValue = textCtrl.Text;
                if (CheckLinkValue(_oldTextValue).ToLower() != CheckLinkValue(textCurValue).ToLower() && EnableDirtyCheck)
                {
                    string oldValue = _oldTextValue;
                    // A true result is taken as consent to drop the link. Any other result puts
                    // the saved value back.
                    bool bRet =
                        UIService.ShowInfoMessage(LocalizationResources.LinkEdit_Txt_Lose_Link, LocalizationResources.LinkEdit_Txt_Warning);
                    if (bRet)
                    {
                        if (StateReset != null)
                        {
                            StateReset(this, new EventArgs());
                        }
                        LinkState = ELinkState.eInitial;
                    }
                    else
                    {
                        LinkValue = oldValue;
                    }
                    // The baseline moves to whatever value now stands, so the same edit is not
                    // questioned again on the next focus loss.
                    _oldTextValue = LinkValue;
                }
                else if ((e.RoutedEvent != null))
                {
                    e.Handled = true;
                }
            }
            else if (LinkState == ELinkState.eDisconnected && !EnableDirtyCheck && (e.RoutedEvent != null))
            {
                e.Handled = true;
            }
            if (EnableSuppressLostFocus)
            {
                _bBlockingLostFocus = false;
            }
        }

        /// <summary>
        /// The bindings sit on the context menu, so the five commands run when invoked from its
        /// menu items. Each call adds another full set of bindings.
        /// </summary>
        public void InitializeCommands()
        {
            //重置
            contextMenu.CommandBindings.Add(new CommandBinding(LinkEditCommands.ResetUpCommand, ((sender, e) => OnReSetUpClicked(sender, e))));
            //连接
            contextMenu.CommandBindings.Add(new CommandBinding(LinkEditCommands.SetUpCommand, ((sender, e) => OnSetupClicked(sender, e))));
            //打开
            contextMenu.CommandBindings.Add(new CommandBinding(LinkEditCommands.OpenCommand, ((sender, e) => OnOpenClicked(sender, e))));
            //更新
            contextMenu.CommandBindings.Add(new CommandBinding(LinkEditCommands.UpdateCommand, ((sender, e) => OnUpdateClicked(sender, e))));
            //指派
            contextMenu.CommandBindings.Add(new CommandBinding(LinkEditCommands.AssignCommand, ((sender, e) => OnAssignClicked(sender, e))));
        }

        /// <summary>
        /// Records the value on entry, so the lost-focus check can tell whether the user changed
        /// it.
        /// </summary>
        private void textCtrl_GotKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            _oldTextValue = LinkValue;
        }

        /// <summary>
        /// In eInitial this goes through OpenFile. Otherwise it re-reads the linked cell and falls
        /// back to the preview dialog when the path, sheet or cell is empty or the read throws.
        /// </summary>
        private void OnSetupClicked(object sender, RoutedEventArgs e)
        {
            if (LinkState == ELinkState.eInitial)
            {
                OpenFile();
                return;
            }
            bool bRet = GetDataFromLinkedFile();
            if (!bRet)
            {
                ShowExcelDialog();
            }
            else
            {
                LinkState = ELinkState.eConnected;
                textCtrl.Focus();
            }
        }

        /// <summary>
        /// Same as setup except that it never goes through OpenFile, even in eInitial.
        /// </summary>
        private void OnUpdateClicked(object sender, RoutedEventArgs e)
        {
            bool bRet = GetDataFromLinkedFile();
            if (!bRet)
            {
                ShowExcelDialog();
            }
            else
            {
                LinkState = ELinkState.eConnected;
                Keyboard.Focus(textCtrl);
            }
        }

        /// <summary>
        /// Shows the dialog only in eConnected or eDisconnected. In eInitial, or when read-only, it
        /// returns without showing anything.
        /// </summary>
        public void ShowExcelDialog()
        {
            if (IsReadOnly)
            {
                return;
            }
            if (LinkState == ELinkState.eConnected || LinkState == ELinkState.eDisconnected)
            {
                // The model must already know both a file name and a folder, otherwise only a
                // message is shown.
                if (string.IsNullOrEmpty(_previewModel.FileName) || string.IsNullOrEmpty(_previewModel.FilePath))
                {
                    UIService.ShowMessage(LocalizationResources.LinkEdit_Txt_Open_File);
                    return;
                }
                // While the modal dialog runs, the text box is disabled and the dirty check is
                // off. ShowDialog blocks, so both are restored only after the dialog closes.
                textCtrl.IsEnabled = false;
                EnableDirtyCheck = false;
                var excelDlg = new ExcelPreviewDialog();
                excelDlg.DataContext = _previewModel;
                excelDlg.IsAssign = _isAssign;
                excelDlg.CellAddressChanged -= ExcelDlg_CellAddressChanged;
                excelDlg.CellAddressChanged += ExcelDlg_CellAddressChanged;
                excelDlg.ShowDialog();
                textCtrl.IsEnabled = true;
                EnableDirtyCheck = true;
                textCtrl.Focus();
            }
        }

        /// <summary>
        /// _isAssign is false for this one call, so OpenFile goes straight to the dialog and the
        /// dialog gets IsAssign false. The field is then set back to true.
        /// </summary>
        private void OnOpenClicked(object sender, RoutedEventArgs e)
        {
            _isAssign = false;
            OpenFile();
            _isAssign = true;//打开窗口只读
        }

        /// <summary>
        /// Does nothing while the icon is hidden, the same rule the preview key follows.
        /// </summary>
        private void OnAssignClicked(object sender, RoutedEventArgs e)
        {
            if (IconVisibility != Visibility.Visible)
            {
                return;
            }
            ShowExcelDialog();
        }

        /// <summary>
        /// Uses the current _isAssign, which is normally true, so it depends on
        /// OpenFileDialogHandler having a subscriber.
        /// </summary>
        private void OnReSetUpClicked(object sender, RoutedEventArgs e)
        {
            OpenFile();
        }

        /// <summary>
        /// Only a double-click counts: ClickCount 1 returns, and 2 or more proceeds. The state then
        /// chooses between file selection, the dialog with IsAssign false, or the plain dialog.
        /// </summary>
        private void HeaderIconMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (IsReadOnly)
            {
                return;
            }
            if (e.ClickCount <= 1)
            {
                return;
            }
            if (LinkState == ELinkState.eInitial)
            {
                OpenFile();
            }
            else if (LinkState == ELinkState.eConnected)
            {
                _isAssign = false;
                ShowExcelDialog();
                _isAssign = true;//默认打开连接弹窗时只读
            }
            else
            {
                ShowExcelDialog();
            }            
        }

        /// <summary>
        /// Pressing PreviewKey, F3 unless changed, opens the dialog, but only while the icon is
        /// visible.
        /// </summary>
        private void textCtrl_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == PreviewKey)
            {
                if (IconVisibility != Visibility.Visible)
                {
                    return;
                }
                ShowExcelDialog();
            }
        }

        /// <summary>
        /// Subscribers see the change first. If one sets Cancel, the text reverts to the saved
        /// baseline. With an empty baseline, the current value is adopted as the baseline instead.
        /// </summary>
        private void ExcelDlg_CellAddressChanged(object sender, PreviewConfirmArgs args)
        {
            if (PreviewConfirmed != null)
            {
                PreviewConfirmed(this, args);
            }
            if (!args.Cancel) return;
            if(!string.IsNullOrEmpty(_oldTextValue))
                LinkValue = _oldTextValue;
            else
                _oldTextValue = LinkValue;
        }

        /// <summary>
        /// Protected, so only this class and subclasses can suspend the unlink prompt.
        /// </summary>
        protected bool EnableDirtyCheck
        {
            get { return _enableDirtyCheck; }
            set { _enableDirtyCheck = value; }
        }

        /// <summary>获取或设置快捷键值,默认：F3.</summary>
        /// <value>快捷键值.</value>
        public Key PreviewKey
        {
            get { return _previewKey; }
            set { _previewKey = value; }
        }

        /// <summary>
        ///     选择文件
        /// </summary>
        private void OpenFile()
        {
            // Assign mode needs a subscriber that leaves Cancel false before the dialog opens.
            // Non-assign mode opens the dialog directly.
            if (_isAssign)
            {
                if (OpenFileDialogHandler != null)
                {
                    // The arguments carry null. A subscriber answers only through Cancel.
                    var linkConfirm = new OpenLinkConfirmArgs(null);
                    OpenFileDialogHandler(this, linkConfirm);//联动操作
                    if (!linkConfirm.Cancel)
                    {
                        ShowExcelDialog();
                    }
                }
            }
            else
            {
                ShowExcelDialog();
            }
        }

        /// <summary>
        ///     获取最新数据
        /// </summary>
        private bool GetDataFromLinkedFile()
        {
            // Returns true only when the path, sheet and cell are all non-empty and the read
            // completes. Otherwise the caller falls back to the preview dialog.
            var bRet = false;
            try
            {
                var sheet = (_previewModel as ExcelLinkModel).Sheet;
                var cell = (_previewModel as ExcelLinkModel).Cell;
                if (!string.IsNullOrEmpty(_previewModel.FullFilePath) && !string.IsNullOrEmpty(sheet) && !string.IsNullOrEmpty(cell))
                {
                    var workBook = new Aspose.Cells.Workbook(_previewModel.FullFilePath);
                    var workSheet = workBook.Worksheets[sheet];
                    var curCell = workSheet.Cells[cell];
                    // A missing or blank cell is shown as "0.00" rather than left empty.
                    if (curCell.Value == null || string.IsNullOrEmpty(curCell.Value.ToString()))
                    {
                        LinkValue = "0.00";
                    }
                    else
                    {
                        LinkValue = curCell.Value.ToString();
                    }
                    // The raw cell text is reduced to two decimals for both the baseline and the
                    // box. For example, cell value 3.14159 gives "3.14", which the two-way binding
                    // carries back into LinkValue.
                    _oldTextValue = CheckLinkValue(LinkValue);
                    textCtrl.Text = _oldTextValue;
                    bRet = true;
                }
            }
            catch (Exception)
            {
                // Any failure to open the file or read the sheet or cell also leaves "0.00" and
                // returns false.
                LinkValue = "0.00";
            }
            return bRet;
        }

        /// <summary>
        /// 初始化文本框值
        /// </summary>
        public void InitializeValue(string strValue)
        {
            // Setting the baseline together with the value means a programmatic load never
            // triggers the unlink prompt.
            LinkValue = strValue;
            _oldTextValue = strValue;
        }

        /// <summary>
        /// Text that does not parse as a number, including an empty string, becomes "0.00". For
        /// example, "1234.567" becomes "1234.57". Parsing and formatting both use the current
        /// culture.
        /// </summary>
        public string CheckLinkValue(string linkValue)
        {
            double d = 0;
            double.TryParse(linkValue, out d);
            return d.ToString("f2");
        }

        #region 属性

        /// <summary>
        /// 外部显示链接按钮
        /// </summary>
        public Visibility IconVisibility
        {
            get { return (Visibility) GetValue(IconVisibilityProperty); }
            set { SetValue(IconVisibilityProperty, value); }
        }

        /// <summary>
        /// Only a change from eConnected forces eDisconnected. Initial and disconnected states are
        /// kept when the icon is hidden.
        /// </summary>
        private static void OnIconVisibilityChanged(DependencyObject obj,
                                                    DependencyPropertyChangedEventArgs e)
        {
            var item = obj as LinkEditBox;

            if (e.NewValue != null)
            {
                Visibility v = (Visibility)e.NewValue;
                if(v != Visibility.Visible)
                {
                    if (item.LinkState == ELinkState.eConnected)
                    {
                        //说明之前是连接状态，修改类型后一定是断开状态
                        item.IconColumn.Width = new GridLength(0);
                        item.LinkState = ELinkState.eDisconnected;                        
                    }
                    else
                        item.IconColumn.Width = new GridLength(0);
                }
                else
                    item.IconColumn.Width = new GridLength(20);
            }
        }

        public String TBoxFontFamily
        {
            get { return (String) GetValue(TBoxFontFamilyProperty); }
            set { SetValue(TBoxFontFamilyProperty, value); }
        }

        public Brush TBoxForeground
        {
            get { return (Brush) GetValue(TBoxForegroundProperty); }
            set { SetValue(TBoxForegroundProperty, value); }
        }

        public Brush TBoxBackground
        {
            get { return (Brush) GetValue(TBoxBackgroundProperty); }
            set { SetValue(TBoxBackgroundProperty, value); }
        }

        public Double TBoxFontSize
        {
            get { return (double) GetValue(TBoxFontSizeProperty); }
            set { SetValue(TBoxFontSizeProperty, value); }
        }

        public FontWeight TBoxFontWeight
        {
            get { return (FontWeight) GetValue(TBoxFontWeightProperty); }
            set { SetValue(TBoxFontWeightProperty, value); }
        }

        public FontStyle TBoxFontStyle
        {
            get { return (FontStyle) GetValue(TBoxFontStyleProperty); }
            set { SetValue(TBoxFontStyleProperty, value); }
        }

        public HorizontalAlignment HContentAlignment
        {
            get { return (HorizontalAlignment) GetValue(HContentAlignmentProperty); }
            set { SetValue(HContentAlignmentProperty, value); }
        }

        public VerticalAlignment VContentAlignment
        {
            get { return (VerticalAlignment) GetValue(VContentAlignmentProperty); }
            set { SetValue(VContentAlignmentProperty, value); }
        }

        public string Sheet
        {
            get { return (string) GetValue(SheetProperty); }
            set { SetValue(SheetProperty, value); }
        }

        /// <summary>
        /// Updates the model only. The box does not re-read the cell until Setup or Update runs.
        /// </summary>
        private static void OnSheetPropertyChanged(DependencyObject obj,
                                                   DependencyPropertyChangedEventArgs e)
        {
            var item = obj as LinkEditBox;
            var excelmodel = item._previewModel as ExcelLinkModel;
            if (excelmodel != null)
            {
                if (e.NewValue != null)
                {
                    excelmodel.Sheet = e.NewValue as string;
                }
                else
                {
                    excelmodel.Sheet = string.Empty;
                }
            }
        }

        public string Cell
        {
            get { return (string) GetValue(CellProperty); }
            set { SetValue(CellProperty, value); }
        }

        private static void OnCellPropertyChanged(DependencyObject obj,
                                                  DependencyPropertyChangedEventArgs e)
        {
            var item = obj as LinkEditBox;
            var excelmodel = item._previewModel as ExcelLinkModel;
            if (excelmodel != null)
            {
                if (e.NewValue != null)
                {
                    excelmodel.Cell = e.NewValue as string;
                }
                else
                {
                    excelmodel.Cell = string.Empty;
                }
            }
        }

        public string FullPath
        {
            get { return (string) GetValue(FullPathProperty); }
            set { SetValue(FullPathProperty, value); }
        }

        /// <summary>
        /// A non-empty path refreshes FileName and Path from the model's derived values. An empty
        /// string clears the model path but keeps the previous FileName and Path, while null clears
        /// all three.
        /// </summary>
        private static void OnFullPathPropertyChanged(DependencyObject obj,
                                                      DependencyPropertyChangedEventArgs e)
        {
            var item = obj as LinkEditBox;
            var excelmodel = item._previewModel as ExcelLinkModel;
            if (excelmodel != null)
            {
                if (e.NewValue != null)
                {
                    excelmodel.FullFilePath = e.NewValue as string;
                    if (!string.IsNullOrEmpty(excelmodel.FullFilePath))
                    {
                        item.FileName = excelmodel.FileName;
                        item.Path = excelmodel.FilePath;
                    }
                }
                else
                {
                    excelmodel.FullFilePath = string.Empty;
                    item.FileName = string.Empty;
                    item.Path = string.Empty;
                }
            }
        }

        public string FileName
        {
            get { return (string) GetValue(FileNameProperty); }
            set { SetValue(FileNameProperty, value); }
        }

        public string Path
        {
            get { return (string) GetValue(PathProperty); }
            set { SetValue(PathProperty, value); }
        }

        public string IconType
        {
            get { return (string) GetValue(IconTypeProperty); }
            set { SetValue(IconTypeProperty, value); }
        }

        public bool SetupEnable
        {
            get { return (bool) GetValue(SetupEnableProperty); }
            set { SetValue(SetupEnableProperty, value); }
        }

        public bool Connect2Enable
        {
            get { return (bool) GetValue(Connect2EnableProperty); }
            set { SetValue(Connect2EnableProperty, value); }
        }

        public bool AssignEnable
        {
            get { return (bool) GetValue(AssignEnableProperty); }
            set { SetValue(AssignEnableProperty, value); }
        }

        public bool ReSetUpEnable
        {
            get { return (bool) GetValue(ReSetUpEnableProperty); }
            set { SetValue(ReSetUpEnableProperty, value); }
        }

        public string LinkValue
        {
            get { return (string) GetValue(LinkValueProperty); }
            set { SetValue(LinkValueProperty, value); }
        }

        public ELinkState LinkState
        {
            get { return (ELinkState) GetValue(LinkStateProperty); }
            set { SetValue(LinkStateProperty, value); }
        }

        /// <summary>
        /// The static copy is shared by every instance, so it holds the state of whichever control
        /// changed last.
        /// </summary>
        private static void OnLinkStatePropertyChanged(DependencyObject obj,
                                                       DependencyPropertyChangedEventArgs e)
        {
            if (e.NewValue != null)
            {
                Common.LinkeEditCommon.State = (ELinkState) e.NewValue;
            }
        }

        public System.Drawing.Bitmap UnlinkedImage
        {
            get { return (System.Drawing.Bitmap) GetValue(UnlinkedImageProperty); }
            set { SetValue(UnlinkedImageProperty, value); }
        }

        public bool IsReadOnly
        {
            get { return (bool) GetValue(IsReadOnlyProperty); }
            set { SetValue(IsReadOnlyProperty, value); }
        }

        /// <summary>
        /// Only the context menu's visibility changes here. The other read-only checks read
        /// IsReadOnly when they run.
        /// </summary>
        private static void OnIsReadOnlyPropertyChanged(DependencyObject obj,
                                                        DependencyPropertyChangedEventArgs e)
        {
            var item = obj as LinkEditBox;
            if (e.NewValue != null)
            {
                var v = (bool) e.NewValue;
                if (v)
                {
                    item.contextMenu.Visibility = Visibility.Collapsed;
                }
                else
                {
                    item.contextMenu.Visibility = Visibility.Visible;
                }
            }
        }

        /// <summary>
        /// 只读框展示控件
        /// </summary>
        public UIElement TexBox
        {
            // Exposes the inner text box, for example to focus it or to show it on its own.
            get
            {
                return this.textCtrl;
            }
        }

        public bool IsModified
        {
            get { return (bool)base.GetValue(IsModifiedProperty); }
            set { base.SetValue(IsModifiedProperty, value); }
        }
        #endregion

    }

}
