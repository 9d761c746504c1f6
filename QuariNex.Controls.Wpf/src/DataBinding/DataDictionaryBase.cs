/*
 * Validates the content of one IRIBControl set through ControlToValidate and marks the result on
 * its CALBETOControl. When the content is empty and AllowNull is false, or when it fails
 * RegularExpression, the border turns red and two pixels wide, and a new tooltip shows the
 * collected Error text. Otherwise the border brush, thickness and tooltip captured when
 * ControlToValidate was set are put back. Validate runs on demand or, when ValidateOnLostFocus is
 * true, each time the linked control loses keyboard focus. Each instance keeps its own captured
 * originals, and the latest ControlToValidate change decides what is restored.
 */
using System;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows;
using System.Windows.Input;
using System.Text.RegularExpressions;
using QuariNex.Controls.Wpf.Interfaces;
using QuariNex.Controls.Localization.Properties;
namespace QuariNex.Controls.Wpf.DataBinding
{
    /// <summary>
    /// Class for data dictionary
    /// </summary>
    public class DataDictionaryBase : UIElement, IDataDictionary
    {
        #region Members
        /// <summary>
        /// Control to data dictionary
        /// </summary>
        public readonly static DependencyProperty ControlToValidateProperty =
        DependencyProperty.Register("ControlToValidate", //name
                                    typeof(IRIBControl),
                                    typeof(DataDictionaryBase),
                                    new FrameworkPropertyMetadata(null,
                                                                  //defines the name of the method to be called, when the value is changed
                                                                  new PropertyChangedCallback(onControlToValidatePropertyChanged)));


        /// <summary>
        /// data type
        /// </summary>
        private TypeCode _dataType;

        /// <summary>
        /// original tool tip
        /// </summary>
        private ToolTip _originalToolTip;

        /// <summary>
        /// original border thickness
        /// </summary>
        private Thickness _originalThickness;

        /// <summary>
        /// original backbround
        /// </summary>
        private System.Windows.Media.Brush _originalBrush;

        /// <summary>
        /// regular expression
        /// </summary>
        private string _regularExpression;

        /// <summary>
        /// allow null value or not
        /// </summary>
        private bool _allowNull = true;

        /// <summary>
        /// validation
        /// </summary>
        private bool _isValid = true;

        /// <summary>
        /// error string
        /// </summary>
        private string _error = string.Empty;

        /// <summary>
        /// regular expression error
        /// </summary>
        private string _regExpError = string.Empty;

        /// <summary>
        /// do validation on lost focus
        /// </summary>
        private bool _validationOnLostFocus = true;
        #endregion
        #region Constructors
        /// <summary>
        /// Constructor
        /// </summary>
        public DataDictionaryBase()
         : base()
        {

        }
        #endregion

        #region Properties
        /// <summary>
        /// DataType
        /// </summary>
        public TypeCode DataType
        {
            set
            {
                _dataType = value;
            }
            get
            {
                return _dataType;
            }
        }

        /// <summary>
        /// Processes Control to validate
        /// </summary>
        /// <param name="depObj"></param>
        /// <param name="e"></param>
        private static void onControlToValidatePropertyChanged(DependencyObject depObj, DependencyPropertyChangedEventArgs e)
        {
            // Runs on every change of ControlToValidate, including changes made through bindings,
            // and takes a snapshot of the new control's look before any error styling is applied.
            // A null new value keeps the old snapshot.
            IRIBControl ctrl = e.NewValue as IRIBControl;
            if (ctrl != null && ctrl.CALBETOControl != null)
            {
                //Extract original attributes
                ((DataDictionaryBase)depObj).ExtractOriginalAttributes(ctrl.CALBETOControl);
            }
        }

        /// <summary>
        /// Lost keyboard focus event
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Event attributes</param>
        private void CALBETOControl_LostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            // ValidateOnLostFocus is read on each event, so switching it off later stops
            // validation without removing the subscription.
            if (ValidateOnLostFocus)
            {
                this.Validate();
            }
        }

        /// <summary>
        /// Regular expression
        /// </summary>
        public string RegularExpression
        {
            set { this._regularExpression = value; }
            get { return _regularExpression; }

        }

        /// <summary>
        /// Property for validation valid
        /// </summary>
        public bool IsValid
        {
            get { return _isValid; }
            set { _isValid = value; }
        }

        /// <summary>
        /// Proeprty for allow null value
        /// </summary>
        public bool AllowNull
        {
            get { return _allowNull; }
            set { _allowNull = value; }
        }
        #endregion
        #region Methodes
        /// <summary>
        /// Data validation
        /// </summary>
        public virtual bool Validate()
        {
            // Resets the control to its captured look first, so styling from an earlier failed run
            // is cleared before the new checks.
            if (ControlToValidate.CALBETOControl != null)
                SetError(true);
            IsValid = true;
            Error = string.Empty;
            // Content counts as empty when it is null or its ToString() is empty. Empty content
            // skips the regular expression entirely, so with AllowNull true an empty field passes.
            if (ControlToValidate.ControlContent == null || (ControlToValidate.ControlContent != null &&ControlToValidate.ControlContent.ToString() == string.Empty))
            {
                if (!AllowNull)
                {
                    Error += Resources.Client_ERR_ValueNotNull;
                    IsValid = false;
                }
            }
            else if (RegularExpression != null && RegularExpression != string.Empty)
            {
                    // IsMatch succeeds when the pattern matches anywhere in the text, so a pattern
                    // such as \d+ accepts "ab1"; the anchors ^ and $ are needed to check the whole
                    // value. A malformed pattern throws ArgumentException here.
                    Regex regEx = new Regex(RegularExpression);
                    if (!regEx.IsMatch(ControlToValidate.ControlContent.ToString()))
                    {
                        Error += RegularExpressionError;
                        IsValid = false;
                    }
            }
            // IsValid is read after both checks and decides whether the error styling or the
            // original look is applied.
            if (ControlToValidate.CALBETOControl != null)
                SetError(IsValid);
           
            return IsValid;
        }

        /// <summary>
        /// Sets the error status of the data dictionary.
        /// </summary>
        /// <param name="isValid">Is Data Dictionary valid or not</param>
        private void SetError(bool isValid)
        {
            if (!isValid)
            {
                ControlToValidate.CALBETOControl.BorderBrush = Brushes.Red;
                ControlToValidate.CALBETOControl.BorderThickness = new Thickness(2);
                // A new ToolTip is built on every failure and holds the Error text as it stands at
                // this point.
                ToolTip newToolTip = new ToolTip();
                newToolTip.Content = Error;
                ControlToValidate.CALBETOControl.ToolTip = newToolTip;
            }
            else
            {
                // Restores the snapshot taken by ExtractOriginalAttributes.
                ControlToValidate.CALBETOControl.BorderBrush = _originalBrush;
                ControlToValidate.CALBETOControl.BorderThickness = _originalThickness;
                ControlToValidate.CALBETOControl.ToolTip = _originalToolTip;
            }
        }

        /// <summary>
        /// Extract original attributes of the linked control.
        /// </summary>
        /// <param name="control"></param>
        private void ExtractOriginalAttributes(Control control)
        {
            _originalBrush = control.BorderBrush;
            _originalThickness = control.BorderThickness;
            // The as cast keeps only ToolTip instances; a tooltip given as plain text or another
            // object is saved as null and later restored as no tooltip.
            _originalToolTip = control.ToolTip as ToolTip;
        }
        #endregion

        #region Validation properties
        /// <summary>
        /// Control to validate
        /// </summary>
        public IRIBControl ControlToValidate
        {
            get { return (IRIBControl)GetValue(ControlToValidateProperty); }
            set
            {
                // SetValue runs onControlToValidatePropertyChanged before the subscription below.
                // Bindings set the dependency property without passing through this setter, so
                // they get the snapshot but no lost-focus hook.
                IRIBControl oldControl = ControlToValidate;
                if (oldControl != null && oldControl.CALBETOControl != null)
                    oldControl.CALBETOControl.LostKeyboardFocus -= new KeyboardFocusChangedEventHandler(CALBETOControl_LostKeyboardFocus);
                SetValue(ControlToValidateProperty, value);
                if (ControlToValidate != null && ControlToValidate.CALBETOControl != null)
                {
                    //register lost focus event
                    ControlToValidate.CALBETOControl.LostKeyboardFocus += new KeyboardFocusChangedEventHandler(CALBETOControl_LostKeyboardFocus);
                }
            }

        }

        /// <summary>
        /// Error string
        /// </summary>
        public string Error
        {
            set { _error = value; }
            get
            {
                // Each read of a non-empty error returns the text with a line break added. Because
                // Error += first reads through this getter, each new message starts on its own
                // line: a stored "A" plus "B" becomes "A", a line break, then "B".
                if (_error != string.Empty)
                {
                    return _error + "\r\n";
                }
                return _error;
            }

        }

        /// <summary>
        /// Regular expression error
        /// </summary>
        public string RegularExpressionError
        {
            set { _regExpError = value; }
            get { return _regExpError; }

        }

        /// <summary>
        /// do validation on lost focus
        /// </summary>
        public bool ValidateOnLostFocus
        {
            set { _validationOnLostFocus = value; }
            get { return _validationOnLostFocus; }

        }

        #endregion
    }
}
