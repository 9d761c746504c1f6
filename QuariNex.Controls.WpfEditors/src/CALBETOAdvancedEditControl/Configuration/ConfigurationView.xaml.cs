/*
 * Backs a window where the user edits how token types are shown: colour, font family, size, bold,
 * italic, underline and an icon. Selecting entries in lbTokenList copies their shared values into
 * the editing controls, and each editing control writes its value back into every selected
 * TokenTypeSettingEntry at once. The OK, Cancel and reset buttons only raise events, and reset
 * also refreshes the controls. The model constructor hands this view and the model to a
 * ConfigurationPresenter. Closing hides the window, and the IConfigurationView members forward to
 * the inherited Window members.
 */
namespace QuariNex.Controls.WpfEditors.CALBETOAdvancedEditControl.Configuration
{
    #region using

    using System;
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    using System.IO;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Media;
    using System.Windows.Media.Imaging;

    using Microsoft.Win32;

    using QuariNex.Controls.Core;
    using QuariNex.Controls.Localization.Properties;
    #endregion

    /// <summary>
    /// Interaction logic for ConfigurationView.xaml
    /// </summary>
    public partial class ConfigurationView : Window, IConfigurationView, INotifyPropertyChanged
    {
        #region Fields
        /// <summary>
        /// Sample text put into paraPreview whenever the token selection changes; it is removed
        /// again when the selected entries differ.
        /// </summary>
        private readonly string PreviewText = "ABC abc 123";
        /// <summary>
        /// Open-dialog filter made of label and pattern pairs separated by '|', giving four
        /// choices, the first covering all three image kinds.
        /// </summary>
        private readonly string ImageFilter = "Image Files (*.bmp; *.jpeg; *.jpg; *.png)|*.bmp;*.jpeg; *.jpg;*.png|BMP Files (*.bmp)|*.bmp|JPEG Files (*.jpeg; *.jpg)|*.jpeg; *.jpg|PNG Files (*.png)|*.png";
        private readonly string BMPExtension = "bmp";
        private readonly string PNGExtension = "png";
        /// <summary>
        /// Passed to NotifyPropertyChanged by the ErrorWaveColor setter, so it must match that
        /// property's name for bindings to refresh.
        /// </summary>
        private readonly string ErrorWaveColorName = "ErrorWaveColor";

        private ObservableCollection<TokenTypeSettingEntry> _tokenTypes;
        private Brush _errorWaveColor;
        private ObservableCollection<FontFamily> _systemFontFamilies;
        private ObservableCollection<FontStyle> _fontSytles;
        private bool _hideIconSelection;
        #endregion

        #region Constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="ConfigurationView"/> class.
        /// </summary>
        public ConfigurationView()
        {
            InitializeComponent();

            // 移动光标时文本框内容发生变化（该问题是因为 ComboBox.SelectionChanged 事件早发造成的，形成重复显示）
            cbFontSize.Loaded += (d, e) =>
            {
                // The editable text part exists only once the template is applied, which is why it
                // is looked up in Loaded; a template without it yields null and is skipped.
                TextBox editableTextBox = cbFontSize.Template.FindName("PART_EditableTextBox", cbFontSize) as TextBox;

                if (editableTextBox != null)
                {
                    // Loaded can fire more than once, for example when the control is added to the
                    // visual tree again, so removing first keeps exactly one handler attached.
                    editableTextBox.TextChanged -= this.cbFontSizeTextBox_TextChanged; // 防止重复订阅事件
                    editableTextBox.TextChanged += this.cbFontSizeTextBox_TextChanged;
                    // Limits typed sizes to four characters, so the largest size
                    // cbFontSizeTextBox_TextChanged can parse is 9999.
                    editableTextBox.MaxLength = 4;
                }
            };
        }

        public ConfigurationView(IConfigurationModel model)
            : this()
        {
            // The view keeps no reference to the presenter it creates here.
            new ConfigurationPresenter(this, model);
        }
        #endregion

        #region Properties


        /// <summary>
        /// 获取或设置当前配置的Token类型列表
        /// </summary>
        public ObservableCollection<TokenTypeSettingEntry> TokenTypes
        {
            get
            {
                // Created on first read, so the getter never returns null; assigning null only
                // makes the next read create a new empty collection.
                if (_tokenTypes == null)
                {
                    _tokenTypes = new ObservableCollection<TokenTypeSettingEntry>();
                }

                return _tokenTypes;
            }

            set
            {
                _tokenTypes = value;
            }
        }

        /// <summary>
        /// Only this property and HideIconSelection raise PropertyChanged; replacing one of the
        /// collections notifies no binding.
        /// </summary>
        public Brush ErrorWaveColor
        {
            get
            {
                return _errorWaveColor;
            }

            set
            {
                _errorWaveColor = value;
                this.NotifyPropertyChanged(ErrorWaveColorName);
            }
        }

        /// <summary>
        /// 获取或设置当前系统的字体列表
        /// </summary>
        public ObservableCollection<FontFamily> SystemFontFamilies
        {
            get
            {
                if (_systemFontFamilies == null)
                {
                    _systemFontFamilies = new ObservableCollection<FontFamily>();
                }

                return _systemFontFamilies;
            }

            set
            {
                _systemFontFamilies = value;
            }
        }

        /// <summary>
        /// 获取或设置字体风格列表
        /// </summary>
        public ObservableCollection<FontStyle> FontSytles
        {
            get
            {
                if (_fontSytles == null)
                {
                    _fontSytles = new ObservableCollection<FontStyle>();
                }

                return _fontSytles;
            }

            set
            {
                _fontSytles = value;
            }
        }

        /// <summary>
        /// When true, the multi-selection comparison in lbTokenList_SelectionChanged leaves icons
        /// out.
        /// </summary>
        public bool HideIconSelection
        {
            get
            {
                return _hideIconSelection;
            }

            set
            {
                _hideIconSelection = value;
                this.NotifyPropertyChanged("HideIconSelection");
            }
        }
        #endregion

        #region Events
        /// <summary>
        /// 保存配置时激发的事件
        /// </summary>
        public event EventHandler Save;

        /// <summary>
        /// 取消配置时激发的事件
        /// </summary>
        public event EventHandler Cancel;

        public event EventHandler ConfigurationReset;
        #endregion

        #region INotifyPropertyChanged Members
        public event PropertyChangedEventHandler PropertyChanged;
        #endregion

        #region Methods

        #region Private Methods

        #region 通知属性变化
        /// <summary>
        /// 通知属性变化
        /// </summary>
        /// <param name="name">属性名称</param>
        private void NotifyPropertyChanged(string name)
        {
            if (PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(name));
            }
        }
        #endregion
        #endregion

        #region Protected Methods
        /// <summary>
        /// 关闭时发生
        /// </summary>
        /// <param name="e"></param>
        protected override void OnClosing(CancelEventArgs e)
        {
            // base.OnClosing raises Closing, so handlers added through IConfigurationView.Closing
            // run before the window is hidden; the window is collapsed even when a handler set
            // e.Cancel, leaving it open but invisible.
            base.OnClosing(e);
            this.Visibility = Visibility.Collapsed;
        }
        #endregion

        #region Event Handlers
        /// <summary>
        /// 装载图标按钮单击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnLoadImage_Click(object sender, RoutedEventArgs e)
        {
            // The file dialog can change the process's current directory, so it is captured here
            // and restored at the end, whether or not a file was chosen or loaded.
            string fileNamePath = Environment.CurrentDirectory;

            OpenFileDialog dialog = new OpenFileDialog();
            dialog.Filter = this.ImageFilter;
            bool? result = dialog.ShowDialog();

            if (result.HasValue && result.Value)
            {
                MemoryStream iconStream = new MemoryStream();

                try
                {
                    // System.Drawing decodes the file and re-encodes it as PNG, so stored icons
                    // are PNG bytes whatever format was picked; a file it cannot read throws into
                    // the outer catch before any entry is changed.
                    using (System.Drawing.Image sourceImage = System.Drawing.Image.FromFile(dialog.FileName))
                    {
                        sourceImage.Save(iconStream, System.Drawing.Imaging.ImageFormat.Png);
                    }

                    foreach (TokenTypeSettingEntry tokenEntry in lbTokenList.SelectedItems)
                    {
                        // ToArray gives each selected entry its own copy of the bytes; with no
                        // selection the image is only previewed.
                        tokenEntry.TokenType.Icon = iconStream.ToArray();
                    }

                    try
                    {
                        // Save leaves the stream positioned at its end, so it is rewound for
                        // BitmapImage to read from the start.
                        iconStream.Position = 0;

                        BitmapImage image = new BitmapImage();
                        image.BeginInit();
                        image.StreamSource = iconStream;
                        image.EndInit();

                        imageIcon.Source = image;
                    }
                    catch (Exception)
                    {
                        // A preview that cannot be decoded shows an empty image, while the bytes
                        // already stored on the entries are kept.
                        imageIcon.Source = new DrawingImage();
                    }
                }
                catch
                {
                    // Only failures from reading the file, encoding it or storing the bytes reach
                    // here, reported in a localized error box.
                    MessageBox.Show(
                        QuariNex.Controls.Localization.Properties.Resources.WpfEditor_CALBETOAdvancedEditControl_TXT_LoadPictureErrorInfo,
                        QuariNex.Controls.Localization.Properties.Resources.WpfEditor_CALBETOAdvancedEditControl_TXT_LoadPictureErrorInfoTitle,
                        MessageBoxButton.OK,
                        MessageBoxImage.Error);
                }
            }

            Environment.CurrentDirectory = fileNamePath;
        }

        /// <summary>
        /// 保存配置按钮单击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnOK_Click(object sender, RoutedEventArgs e)
        {
            // The view neither closes nor stores anything itself; subscribers to Save decide what
            // happens.
            if (Save != null)
            {
                Save(this, new EventArgs());
            }
        }

        /// <summary>
        /// 取消配置按钮单击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            if (this.Cancel != null)
            {
                this.Cancel(this, new EventArgs());
            }
        }

        private void OnConfigurationReset(object sender, RoutedEventArgs e)
        {
            if (this.ConfigurationReset != null)
            {
                this.ConfigurationReset(this, new EventArgs());
            }

            // Re-runs the selection logic so the controls show what the reset left on the selected
            // entries; passing nulls works because that handler never reads its arguments.
            this.lbTokenList_SelectionChanged(null, null);
        }

        /// <summary>
        /// 文字颜色变化事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnTextColorChanged(object sender, QuariNex.Controls.Wpf.EventArguments.ColorChangedEventArgs e)
        {
            // The picker's current Color is read instead of the event arguments, and each selected
            // entry gets a new SolidColorBrush, so no two entries share one brush object.
            foreach (TokenTypeSettingEntry entry in this.lbTokenList.SelectedItems)
            {
                entry.TextColor = new SolidColorBrush(this.ddcpTextColor.Color);
            }
        }

        /// <summary>
        /// 字体变化事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cbFontFamily_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // SelectedItem becomes null when the selection handler clears this combo for mixed
            // fonts; returning here keeps null from being written into every selected entry.
            if (this.cbFontFamily.SelectedItem == null)
            {
                return;
            }

            foreach (TokenTypeSettingEntry entry in this.lbTokenList.SelectedItems)
            {
                entry.FontFamily = this.cbFontFamily.SelectedItem as FontFamily;
            }
        }

        /// <summary>
        /// 字体大小变化事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cbFontSize_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Null when the selection handler sets SelectedIndex to -1 for mixed sizes, so entries
            // keep their own sizes.
            if (cbFontSize.SelectedItem == null)
            {
                return;
            }

            foreach (TokenTypeSettingEntry entry in this.lbTokenList.SelectedItems)
            {
                int fontSize = 0;
                // Items are read as content controls whose Content is the size text; text that is
                // not a whole number, such as "10.5", leaves entries unchanged.
                if (int.TryParse(((ContentControl)this.cbFontSize.SelectedItem).Content as string, out fontSize))
                {
                    entry.FontSize = fontSize;
                }
            }
        }

        /// <summary>
        /// 字体大小文本框光标移动或者文本变化事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cbFontSizeTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            foreach (TokenTypeSettingEntry entry in this.lbTokenList.SelectedItems)
            {
                int fontSize = 0;
                // Reads the combo's Text rather than the TextBox argument; empty text, set for
                // mixed sizes, fails to parse, and setting Text from one entry's size fires this
                // handler, which writes that same size back.
                if (int.TryParse(this.cbFontSize.Text, out fontSize))
                {
                    entry.FontSize = fontSize;
                }
            }
        }

        /// <summary>
        /// 加粗按钮单击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnBold_Click(object sender, RoutedEventArgs e)
        {
            // Unchecked means Normal, so an entry with any other weight, such as SemiBold, becomes
            // Normal after a click.
            FontWeight fontWeight = this.btnBold.IsChecked.Value ? FontWeights.Bold : FontWeights.Normal;

            foreach (TokenTypeSettingEntry entry in this.lbTokenList.SelectedItems)
            {
                entry.FontWeight = fontWeight;
            }
        }

        /// <summary>
        /// 斜体按钮单击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnItalic_Click(object sender, RoutedEventArgs e)
        {
            // Italic when checked, otherwise Normal, which also replaces an Oblique style.
            FontStyle fontStyle = this.btnItalic.IsChecked.Value ? FontStyles.Italic : FontStyles.Normal;

            foreach (TokenTypeSettingEntry entry in this.lbTokenList.SelectedItems)
            {
                entry.FontStyle = fontStyle;
            }
        }

        /// <summary>
        /// 下划线按钮单击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnUnderline_Click(object sender, RoutedEventArgs e)
        {
            // Every selected entry gets the button's state, so one click makes a mixed selection
            // uniform.
            foreach (TokenTypeSettingEntry entry in this.lbTokenList.SelectedItems)
            {
                entry.IsUnderLine = this.btnUnderline.IsChecked.Value;
            }
        }

        /// <summary>
        /// 类型列表选定事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void lbTokenList_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // With nothing selected the controls keep showing the last values.
            if (this.lbTokenList.SelectedItems.Count == 0)
            {
                return;
            }

            // The preview is rebuilt each time: sample text plus the tdUnderline decoration, with
            // the text cleared again below when entries differ.
            this.paraPreview.Inlines.Clear();
            this.paraPreview.Inlines.Add(this.PreviewText);
            this.paraPreview.TextDecorations.Clear();
            this.paraPreview.TextDecorations.Add(this.tdUnderline);

            if (this.lbTokenList.SelectedItems.Count == 1)
            {
                // With exactly one entry, every control is filled straight from it.
                TokenTypeSettingEntry entry = this.lbTokenList.SelectedItem as TokenTypeSettingEntry;
                if (entry == null)
                {
                    return;
                }

                this.ddcpTextColor.ColorBrush = (SolidColorBrush)entry.TextColor;
                this.cbFontFamily.SelectedItem = entry.FontFamily;
                this.cbFontSize.Text = entry.FontSize.ToString();

                try
                {
                    BitmapImage image = new BitmapImage();

                    // An entry without an icon gets an uninitialised BitmapImage that shows
                    // nothing; bytes that fail to decode throw and fall back to an empty
                    // DrawingImage.
                    if (entry.TokenType.Icon != null)
                    {
                        image.BeginInit();
                        image.StreamSource = new MemoryStream(entry.TokenType.Icon);
                        image.EndInit();
                    }

                    imageIcon.Source = image;
                }
                catch (Exception)
                {
                    imageIcon.Source = new DrawingImage();
                }

                this.btnBold.IsChecked = entry.FontWeight.Equals(FontWeights.Bold);
                this.btnItalic.IsChecked = entry.FontStyle.Equals(FontStyles.Italic);
                this.btnUnderline.IsChecked = entry.IsUnderLine;
            }
            else
            {
                bool isRecoverParagraphPreview = false;
                // Every pair is compared, each entry with itself included, so three selected
                // entries give nine comparisons; any property that differs in some pair clears its
                // control and marks the selection as mixed.
                foreach (TokenTypeSettingEntry entryA in this.lbTokenList.SelectedItems)
                {
                    foreach (TokenTypeSettingEntry entryB in this.lbTokenList.SelectedItems)
                    {
                        // 判断是否需要预览
                        if (!entryA.TextColor.ToString().Equals(entryB.TextColor.ToString()))
                        {
                            // Colours are compared by their string form, so two distinct brushes
                            // of the same colour count as equal.
                            this.ddcpTextColor.ColorBrush = null;
                            this.paraPreview.Inlines.Clear();
                            isRecoverParagraphPreview = true;
                        }

                        if (!entryA.FontFamily.Equals(entryB.FontFamily))
                        {
                            // Clearing the selection fires cbFontFamily_SelectionChanged with a
                            // null item, which that handler ignores.
                            this.cbFontFamily.SelectedIndex = -1;
                            this.paraPreview.Inlines.Clear();
                            isRecoverParagraphPreview = true;
                        }

                        int entryAsFontSize = entryA.FontSize;
                        if (!entryAsFontSize.Equals(entryB.FontSize))
                        {
                            this.cbFontSize.SelectedIndex = -1;
                            // Empty text does not parse, so the TextChanged handler leaves each
                            // entry's size alone.
                            this.cbFontSize.Text = string.Empty;
                            this.paraPreview.Inlines.Clear();
                            isRecoverParagraphPreview = true;
                        }

                        if (!this.HideIconSelection)
                        {
                            // Icons are compared only by byte length and only when both entries
                            // have one: two different icons of equal length, or an icon beside no
                            // icon, do not count as different.
                            if (entryA.TokenType.Icon != null && entryB.TokenType.Icon != null)
                            {
                                int entryAIconLength = entryA.TokenType.Icon.Length;
                                if (!entryAIconLength.Equals(entryB.TokenType.Icon.Length))
                                {
                                    this.imageIcon.Source = null;
                                    isRecoverParagraphPreview = true;
                                }
                            }
                        }

                        FontWeight entryAsFontWeight = entryA.FontWeight;
                        if (!entryAsFontWeight.Equals(entryB.FontWeight))
                        {
                            // Setting IsChecked in code raises no Click, so clearing the button
                            // here does not change any entry's weight.
                            this.btnBold.IsChecked = false;
                            isRecoverParagraphPreview = true;
                        }

                        FontStyle entryAsFontStyle = entryA.FontStyle;
                        if (!entryAsFontStyle.Equals(entryB.FontStyle))
                        {
                            this.btnItalic.IsChecked = false;
                            isRecoverParagraphPreview = true;
                        }

                        if (!entryA.IsUnderLine.Equals(entryB.IsUnderLine))
                        {
                            this.btnUnderline.IsChecked = false;
                            isRecoverParagraphPreview = true;
                        }
                    }
                }

                // When all selected entries match, the controls are filled from the first one as
                // in the single case; when some property differs, only the differing controls were
                // cleared and the matching ones keep what they showed before.
                if (!isRecoverParagraphPreview)
                {
                    if (this.lbTokenList.SelectedItems.Count < 1)
                    {
                        return;
                    }

                    TokenTypeSettingEntry entry = this.lbTokenList.SelectedItems[0] as TokenTypeSettingEntry;
                    if (entry == null)
                    {
                        return;
                    }

                    this.ddcpTextColor.ColorBrush = (SolidColorBrush)entry.TextColor;
                    this.cbFontFamily.SelectedItem = entry.FontFamily;
                    this.cbFontSize.Text = entry.FontSize.ToString();

                    try
                    {
                        BitmapImage image = new BitmapImage();

                        if (entry.TokenType.Icon != null)
                        {
                            image.BeginInit();
                            image.StreamSource = new MemoryStream(entry.TokenType.Icon);
                            image.EndInit();
                        }

                        this.imageIcon.Source = image;
                    }
                    catch (Exception)
                    {
                        imageIcon.Source = new DrawingImage();
                    }

                    this.btnBold.IsChecked = entry.FontWeight.Equals(FontWeights.Bold);
                    this.btnItalic.IsChecked = entry.FontStyle.Equals(FontStyles.Italic);
                    this.btnUnderline.IsChecked = entry.IsUnderLine;
                }
            }
        }
        #endregion

        #endregion

        #region IConfigurationView Members
        /// <summary>
        /// These explicit members forward to the inherited Window events and method; the
        /// interface's KeyDown is met by the inherited UIElement.KeyDown without forwarding.
        /// </summary>
        event RoutedEventHandler IConfigurationView.Loaded
        {
            add { this.Loaded += value; }
            remove { this.Loaded -= value; }
        }

        void IConfigurationView.Close()
        {
            this.Close();
        }

        event CancelEventHandler IConfigurationView.Closing
        {
            add
            {
                this.Closing += value;
            }

            remove
            {
                this.Closing -= value;
            }
        }
        #endregion
    }
}
