using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

namespace QuariNex.Controls.WpfEditors {
    /// <summary>
    /// Interaction logic for CALBETOFormulaEditor.
    /// </summary>
    public partial class CALBETOFormulaEditor : UserControl {
        /// <summary>
        /// Defines a delegate that represents the method that will handle the <see cref="FormulaChecked"/> event.
        /// </summary>
        public delegate void CheckFormulaEventHandler(object sender, FormulaEditorEventArgs e);

        /// <summary>
        /// Defines a delegate that represents the method that will handle the <see cref="InsertText"/> event.
        /// </summary>
        public delegate void InsertTextEventHandler(object sender, InsertTextEventArgs e);

        /// <summary>
        /// Identifies the <see cref="IsExpand"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty IsExpandProperty = DependencyProperty.Register(
            "IsExpand", typeof(bool), typeof(CALBETOFormulaEditor), new UIPropertyMetadata(false));

        /// <summary>
        /// Identifies the <see cref="Header"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty HeaderProperty = DependencyProperty.Register(
            "Header", typeof(string), typeof(CALBETOFormulaEditor), new UIPropertyMetadata("Formula"));

        /// <summary>
        /// Identifies the <see cref="ValueType"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty ValueTypeProperty = DependencyProperty.Register(
            "ValueType", typeof(System.Type), typeof(CALBETOFormulaEditor), new UIPropertyMetadata(null, ValueTypeChanged));

        /// <summary>
        /// Identifies the <see cref="SelectedBackground"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty SelectedBackgroundProperty = DependencyProperty.Register(
            "SelectedBackground", typeof(System.Windows.Media.SolidColorBrush), typeof(CALBETOFormulaEditor), new UIPropertyMetadata(System.Windows.Media.Brushes.Transparent));

        /// <summary>
        /// Identifies the <see cref="SelectedForeground"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty SelectedForegroundProperty = DependencyProperty.Register(
            "SelectedForeground", typeof(System.Windows.Media.SolidColorBrush), typeof(CALBETOFormulaEditor), new UIPropertyMetadata(System.Windows.Media.Brushes.Black));

        /// <summary>
        /// Identifies the <see cref="FormulaCondition"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty FormulaConditionProperty = DependencyProperty.Register(
            "FormulaCondition", typeof(Condition), typeof(CALBETOFormulaEditor), new UIPropertyMetadata(null, FormulaConditionChanged));

        /// <summary>
        /// Identifies the <see cref="InvalidInfo"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty InvalidInfoProperty = DependencyProperty.Register(
            "InvalidInfo", typeof(string), typeof(CALBETOFormulaEditor), new UIPropertyMetadata(string.Empty));

        /// <summary>
        /// Identifies the <see cref="IsContentEnabled"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty IsContentEnabledProperty = DependencyProperty.Register(
            "IsContentEnabled", typeof(bool), typeof(CALBETOFormulaEditor), new UIPropertyMetadata(true));

        /// <summary>
        /// Identifies the <see cref="IsFormulaValid"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty IsFormulaValidProperty = DependencyProperty.Register(
            "IsFormulaValid", typeof(bool?), typeof(CALBETOFormulaEditor), new UIPropertyMetadata(null, IsFormulaValidChanged));

        /// <summary>
        /// Identifies the <see cref="FormulaText"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty FormulaTextProperty = DependencyProperty.Register(
            "FormulaText", typeof(string), typeof(CALBETOFormulaEditor), new UIPropertyMetadata(string.Empty));

        private bool _isSetBackground;
        private CheckFormulaEventHandler _FormulaChecked;
        private InsertTextEventHandler _InsertText;

        /// <summary>
        /// Initializes a new instance of the <see cref="CALBETOFormulaEditor"/> class.
        /// </summary>
        public CALBETOFormulaEditor() {
            this.InitializeComponent();
            InitializeData();
            DataContext = this;
            InsertText += new InsertTextEventHandler(CALBETOFormulaEditor_InsertText);
        }

        /// <summary>
        /// initializedata
        /// </summary>
        private void InitializeData() {
            OperatorList = new List<string>();

            OperatorList.Add("==");
            OperatorList.Add("!=");
            OperatorList.Add(">");
            OperatorList.Add(">=");
            OperatorList.Add("<");
            OperatorList.Add("<=");
            OperatorList.Add("&&");
            OperatorList.Add("||");
            OperatorList.Add("(  )");
        }

        /// <summary>
        /// Gets or sets a value indicating whether <see cref="CALBETOFormulaEditor"/> is expand.
        /// </summary>
        public bool IsExpand {
            get { return (bool)this.GetValue(IsExpandProperty); }
            set { this.SetValue(IsExpandProperty, value); }
        }

        /// <summary>
        /// Gets or sets header of <see cref="CALBETOFormulaEditor"/>.
        /// </summary>
        public string Header {
            get { return (string)this.GetValue(HeaderProperty); }
            set { this.SetValue(HeaderProperty, value); }
        }

        /// <summary>
        /// Gets or sets value type of <see cref="CALBETOFormulaEditor"/>.
        /// </summary>
        public System.Type ValueType {
            get { return (System.Type)this.GetValue(ValueTypeProperty); }
            set { this.SetValue(ValueTypeProperty, value); }
        }

        /// <summary>
        /// Handles the ValueType changed event.
        /// </summary>
        /// <param name="d">
        /// The d.
        /// </param>
        /// <param name="e">
        /// The e.
        /// </param>
        private static void ValueTypeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) {
            CALBETOFormulaEditor ctrl = d as CALBETOFormulaEditor;
            System.Windows.Data.CollectionViewSource cvs = ctrl.FindResource("listingDataView") as System.Windows.Data.CollectionViewSource;

            if (typeof(bool).Equals(e.NewValue)) {
                cvs.Filter += collectionViewSource_Filter;
            } else {
                cvs.Filter -= collectionViewSource_Filter;
            }
        }

        /// <summary>
        /// Handles the CollectionViewSource filtered event.
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="e">
        /// The e.
        /// </param>
        private static void collectionViewSource_Filter(object sender, System.Windows.Data.FilterEventArgs e) {
            if (e.Item.ToString() == "==" || e.Item.ToString() == "!=" || e.Item.ToString() == "&&" || e.Item.ToString() == "||"
                || e.Item.ToString() == "(  )") {
                e.Accepted = true;
            } else {
                e.Accepted = false;
            }
        }

        /// <summary>
        /// Gets or sets selected background color of <see cref="CALBETOFormulaEditor"/>.
        /// </summary>
        public System.Windows.Media.SolidColorBrush SelectedBackground {
            get { return (System.Windows.Media.SolidColorBrush)this.GetValue(SelectedBackgroundProperty); }
            set { this.SetValue(SelectedBackgroundProperty, value); }
        }

        /// <summary>
        /// Gets or sets selected foreground color of <see cref="CALBETOFormulaEditor"/>.
        /// </summary>
        public System.Windows.Media.SolidColorBrush SelectedForeground {
            get { return (System.Windows.Media.SolidColorBrush)this.GetValue(SelectedForegroundProperty); }
            set { this.SetValue(SelectedForegroundProperty, value); }
        }

        /// <summary>
        /// Gets or sets formula condition of <see cref="CALBETOFormulaEditor"/>.
        /// </summary>
        public Condition FormulaCondition {
            get { return (Condition)this.GetValue(FormulaConditionProperty); }
            set { this.SetValue(FormulaConditionProperty, value); }
        }

        /// <summary>
        /// Gets or sets invalid information of <see cref="CALBETOFormulaEditor"/>.
        /// </summary>
        public string InvalidInfo {
            get { return (string)this.GetValue(InvalidInfoProperty); }
            set { this.SetValue(InvalidInfoProperty, value); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether <see cref="CALBETOFormulaEditor"/> has enabled function of check formula. if true is support, false is not.
        /// </summary>
        public bool IsContentEnabled {
            get { return (bool)this.GetValue(IsContentEnabledProperty); }
            set { this.SetValue(IsContentEnabledProperty, value); }
        }

        /// <summary>
        /// Handles the FormulaCondition changed event.
        /// </summary>
        /// <param name="d">
        /// The d.
        /// </param>
        /// <param name="e">
        /// The e.
        /// </param>
        private static void FormulaConditionChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) {
            CALBETOFormulaEditor ctrl = d as CALBETOFormulaEditor;
            if (!ctrl.IsFormulaValid.HasValue || ctrl.IsFormulaValid.Value) {
                if (e.NewValue == null) {
                    ctrl.FormulaText = null;
                } else {
                    ctrl.FormulaText = e.NewValue.ToString();
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether <see cref="CALBETOFormulaEditor"/> is valid.
        /// </summary>
        public bool? IsFormulaValid {
            get { return (bool?)this.GetValue(IsFormulaValidProperty); }
            set { this.SetValue(IsFormulaValidProperty, value); }
        }

        /// <summary>
        /// Handles the IsFormulaValid changed event.
        /// </summary>
        /// <param name="d">
        /// The d.
        /// </param>
        /// <param name="e">
        /// The e.
        /// </param>
        private static void IsFormulaValidChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) {
            CALBETOFormulaEditor ctrl = d as CALBETOFormulaEditor;
            ctrl.imgCheck.Visibility = Visibility.Visible;
            if (e.NewValue == null) {
                ctrl.imgCheck.Visibility = Visibility.Hidden;
            } else {
                if ((bool)e.NewValue) {
                    ctrl.imgCheck.Source = Wpf.Utils.BitmapUtil.loadBitmap(QuariNex.Controls.WpfEditors.Properties.Resources.formula_check);
                } else {
                    ctrl.imgCheck.Source = Wpf.Utils.BitmapUtil.loadBitmap(QuariNex.Controls.WpfEditors.Properties.Resources.formula_warning);
                }
            }
        }

        /// <summary>
        /// Gets or sets formula text of <see cref="CALBETOFormulaEditor"/>.
        /// </summary>
        public string FormulaText {
            get { return (string)this.GetValue(FormulaTextProperty); }
            set { this.SetValue(FormulaTextProperty, value); }
        }

        /// <summary>
        /// Gets or sets the operator list.
        /// </summary>
        /// <value>The operator list.</value>
        public List<string> OperatorList { get; set; }

        /// <summary>
        /// Occurs when the FormulaChecked event.
        /// </summary>
        public event CheckFormulaEventHandler FormulaChecked {
            add {
                _FormulaChecked = (CheckFormulaEventHandler)Delegate.Combine(_FormulaChecked, value);
            }

            remove {
                _FormulaChecked = (CheckFormulaEventHandler)Delegate.Remove(_FormulaChecked, value);
            }
        }

        /// <summary>
        /// Occurs when the InsertText event.
        /// </summary>
        public event InsertTextEventHandler InsertText {
            add {
                _InsertText = (InsertTextEventHandler)Delegate.Combine(_InsertText, value);
            }

            remove {
                _InsertText = (InsertTextEventHandler)Delegate.Remove(_InsertText, value);
            }
        }

        /// <summary>
        /// Handles the background btn click event.
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="e">
        /// The e.
        /// </param>
        private void btnBackground_Click(object sender, RoutedEventArgs e) {
            _isSetBackground = true;
            Wpf.Controls.ColorSelectorDialog colorPickDialog = new Wpf.Controls.ColorSelectorDialog();
            colorPickDialog.WindowStartupLocation = WindowStartupLocation.CenterOwner;
            colorPickDialog.ColorSelected += new Wpf.Controls.ColorSelectorDialog.ColorSelectedEventHandler(colorPickDialog_ColorSelected);
            colorPickDialog.ShowDialog();
        }

        /// <summary>
        /// Handles the foreground btn click event.
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="e">
        /// The e.
        /// </param>
        private void btn_Foreground_Click(object sender, RoutedEventArgs e) {
            _isSetBackground = false;
            Wpf.Controls.ColorSelectorDialog colorPickDialog = new Wpf.Controls.ColorSelectorDialog();
            colorPickDialog.WindowStartupLocation = WindowStartupLocation.CenterOwner;
            colorPickDialog.ColorSelected += new Wpf.Controls.ColorSelectorDialog.ColorSelectedEventHandler(colorPickDialog_ColorSelected);
            colorPickDialog.ShowDialog();
        }

        /// <summary>
        /// Handles the checkFormula btn click event.
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="e">
        /// The e.
        /// </param>
        private void btnCheckFormula_Click(object sender, RoutedEventArgs e) {
            CheckFormula();
        }

        /// <summary>
        /// Handles the FormulaText changed event.
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="e">
        /// The e.
        /// </param>
        private void txtFormula_TextChanged(object sender, TextChangedEventArgs e) {
            IsFormulaValid = null;
        }

        /// <summary>
        /// Handles the ColorSelected event.
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="e">
        /// The e.
        /// </param>
        private void colorPickDialog_ColorSelected(object sender, Wpf.Controls.ColorSelectedEventArgs e) {
            if (_isSetBackground) {
                SelectedBackground = FormulaHelper.ConvertString2SolidColorBrush(e.SelectedColor);
            } else {
                SelectedForeground = FormulaHelper.ConvertString2SolidColorBrush(e.SelectedColor);
            }
        }

        /// <summary>
        /// Checks the formula.
        /// </summary>
        /// <returns>
        /// Whether valid or not.
        /// </returns>
        public bool? CheckFormula() {
            Condition condition = null;

            try {
                condition = FormulaHelper.GetCondition(FormulaText, ValueType);

                if (!string.IsNullOrEmpty(FormulaText) && condition == null) {
                    IsFormulaValid = false;
                    InvalidInfo = QuariNex.Controls.Localization.Properties.Resources.WpfEditor_CALBETOFormulaEditor_MSG_FieldNameInvalid;
                    FormulaCondition = null;
                } else {
                    FormulaCondition = condition;
                    FormulaEditorEventArgs args = new FormulaEditorEventArgs();
                    OnFireCheckFormula(args);
                    IsFormulaValid = args.CheckResult;
                    if (IsFormulaValid == false) {
                        InvalidInfo = QuariNex.Controls.Localization.Properties.Resources.WpfEditor_CALBETOFormulaEditor_MSG_PropertyNameInvalid;
                    } else {
                        if (IsFormulaValid == true) {
                            InvalidInfo = QuariNex.Controls.Localization.Properties.Resources.WpfEditor_CALBETOFormulaEditor_MSG_FormulaIsCorrect;
                        }
                    }
                }
            } catch (ApplicationException) {
                IsFormulaValid = false;
                if (ValueType == null) {
                    InvalidInfo = QuariNex.Controls.Localization.Properties.Resources.WpfEditor_CALBETOFormulaEditor_MSG_ConvertFormulaError;
                } else {
                    InvalidInfo = QuariNex.Controls.Localization.Properties.Resources.WpfGrid_PropertyDialog_MSG_FormulaIsInvalid;
                }
            }

            return IsFormulaValid;
        }

        /// <summary>
        /// Called when [fire check formula event].
        /// </summary>
        /// <param name="e">The <see cref="Visual.Controls.WpfEditors.FormulaEditorEventArgs"/> instance containing the event data.</param>
        private void OnFireCheckFormula(FormulaEditorEventArgs e) {
            CheckFormulaEventHandler handler = _FormulaChecked;
            if (handler != null) {
                handler(this, e);
            }
        }

        /// <summary>
        /// Clears the formula text.
        /// </summary>
        public void ClearText() {
            FormulaText = string.Empty;
        }

        /// <summary>
        /// Handles the MouseDoubleClick event of the CALBETOListBox control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Input.MouseButtonEventArgs"/> instance containing the event data.</param>
        private void CALBETOListBox_MouseDoubleClick(object sender, System.Windows.Input.MouseButtonEventArgs e) {
            DependencyObject parent = (DependencyObject)e.OriginalSource;
            while (parent != null && (!(parent is ListBoxItem))) {
                if (parent is System.Windows.Media.Visual || parent is System.Windows.Media.Media3D.Visual3D) {
                    parent = System.Windows.Media.VisualTreeHelper.GetParent(parent);
                } else {
                    return;
                }
            }

            if (parent != null) {
                InsertTextEventArgs insertTextEventArgs = new InsertTextEventArgs(lstCompareSymbol.SelectedItem.ToString());
                OnFireInsertText(insertTextEventArgs);
            }
        }

        /// <summary>
        /// Called when [fire insert text event].
        /// </summary>
        /// <param name="e">The <see cref="Visual.Controls.WpfEditors.InsertTextEventArgs"/> instance containing the event data.</param>
        public void OnFireInsertText(InsertTextEventArgs e) {
            _InsertText(this, e);
        }

        /// <summary>
        /// Handles the CALBETOFormulaEditor_InsertText event.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="Visual.Controls.WpfEditors.InsertTextEventArgs"/> instance containing the event data.</param>
        private void CALBETOFormulaEditor_InsertText(object sender, InsertTextEventArgs e) {
            string litBoxStart = "(  )";
            string symbol = e.InsertText;
            string text = string.Empty;
            int index = txtFormula.SelectionStart;

            if (!string.IsNullOrEmpty(FormulaText)) {
                text = FormulaText;
            }

            if (symbol != txtFormula.SelectedText) {
                if (txtFormula.SelectedText.Length > 0 && OperatorList.Contains(symbol) && OperatorList.Contains(txtFormula.SelectedText)) {
                    text = text.Remove(index, txtFormula.SelectedText.Length);
                } else if (symbol != litBoxStart) {
                    index = text.Length;
                }

                FormulaText = text.Insert(index, symbol);
                if (symbol == litBoxStart) {
                    txtFormula.SelectionStart = index + litBoxStart.Length - 2;
                } else {
                    txtFormula.Select(index, symbol.Length);
                }

                txtFormula.Focus();
            }
        }

        /// <summary>
        /// Handles the btnHelp btn click event.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.Windows.RoutedEventArgs"/> instance containing the event data.</param>
        private void btnHelp_Click(object sender, RoutedEventArgs e) {
            CALBETOFormulaHelpDialog helpDialog = new CALBETOFormulaHelpDialog();
            helpDialog.WindowStartupLocation = WindowStartupLocation.CenterOwner;
            helpDialog.Show();
        }
    }
}
