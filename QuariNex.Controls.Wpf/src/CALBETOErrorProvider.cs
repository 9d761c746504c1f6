/*
 * Validates the content of another control and reports failures through IsValid, Error, its own
 * tooltip and the OnErrorThrown event. Assigning ControlToValidate hooks that control's LostFocus,
 * so Validate runs each time focus leaves it; Validate can also be called directly. Each run
 * starts from a passing state and skips disabled controls. It then checks empty content against
 * AllowNull, or checks non-empty text against the pattern, the maximum length and the minimum
 * length in that order, joining messages with a newline.
 */
using System;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using QuariNex.Controls.Wpf.Interfaces;
using QuariNex.Controls.Localization.Properties;

namespace QuariNex.Controls.Wpf
{
	/// <summary>
	///  Custom Control CALBETOErrorProvider
	/// </summary>
	public class CALBETOErrorProvider : Control, IDataDictionary
	{
		//换行符
		private const string _newLine = "\n";
		private RoutedEventHandler _lostFocusHandler;
		#region DependencyProperties

		public static readonly DependencyProperty DataTypeProperty =
            DependencyProperty.Register("DataType", typeof(TypeCode), typeof(CALBETOErrorProvider), new UIPropertyMetadata(default(TypeCode)));

		/// <summary>
		/// A value of 0 turns the length check off, for MinLength here and for MaxLength below.
		/// </summary>
		public static readonly DependencyProperty MinLengthProperty =
            DependencyProperty.Register("MinLength", typeof(int), typeof(CALBETOErrorProvider), new UIPropertyMetadata(0));

		public static readonly DependencyProperty MaxLengthProperty =
            DependencyProperty.Register("MaxLength", typeof(int), typeof(CALBETOErrorProvider), new UIPropertyMetadata(0));

		/// <summary>
		/// Null or an empty string turns the pattern check off.
		/// </summary>
		public static readonly DependencyProperty RegularExpressionProperty =
            DependencyProperty.Register("RegularExpression", typeof(string), typeof(CALBETOErrorProvider), new UIPropertyMetadata(string.Empty));

		public static readonly DependencyProperty IsValidProperty =
            DependencyProperty.Register("IsValid", typeof(bool), typeof(CALBETOErrorProvider), new UIPropertyMetadata(true));

		/// <summary>
		/// With the default true, empty content passes; when false, empty content fails with the
		/// not-null message.
		/// </summary>
		public static readonly DependencyProperty AllowNullProperty =
            DependencyProperty.Register("AllowNull", typeof(bool), typeof(CALBETOErrorProvider), new UIPropertyMetadata(true));

		public static readonly DependencyProperty ControlToValidateProperty =
            DependencyProperty.Register("ControlToValidate", typeof(IRIBControl), typeof(CALBETOErrorProvider), new UIPropertyMetadata(null, OnControlToValidateChanged));

		public static readonly DependencyProperty ErrorProperty =
            DependencyProperty.Register("Error", typeof(string), typeof(CALBETOErrorProvider), new UIPropertyMetadata(string.Empty));

		static CALBETOErrorProvider()
		{
			FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(CALBETOErrorProvider), new FrameworkPropertyMetadata(typeof(CALBETOErrorProvider)));
		}

		#endregion DependencyProperties

		#region DependencyProperties functions

		public TypeCode DataType
		{
			get { return (TypeCode)GetValue(DataTypeProperty); }
			set { SetValue(DataTypeProperty, value); }
		}

        public int MinLength
        {
            get { return (int)GetValue(MinLengthProperty); }
            set { SetValue(MinLengthProperty, value); }
        }

        public int MaxLength
        {
            get { return (int)GetValue(MaxLengthProperty); }
            set { SetValue(MaxLengthProperty, value); }
        }

        /// <summary>
        /// 正则表达式验证规则集合
        /// </summary>
        public string RegularExpression
        {
            get { return (string)GetValue(RegularExpressionProperty); }
            set { SetValue(RegularExpressionProperty, value); }
        }

        public bool IsValid
        {
            get { return (bool)GetValue(IsValidProperty); }
            set { SetValue(IsValidProperty, value); }
        }

        public bool AllowNull
        {
            get { return (bool)GetValue(AllowNullProperty); }
            set { SetValue(AllowNullProperty, value); }
        }

        public bool IsManualControl
        {
            get { return _isManualControl; }
            set { _isManualControl = value; }
        }

        /// <summary>
        /// 设置资料验证方法
        /// </summary>
        public bool Validate()
        {
            // Each call starts valid with no message, so results from earlier calls never carry
            // over.
            IsValid = true;//默认验证通过
            Error = string.Empty;
            this.ToolTip = null;
                // ControlToValidate must be set before this runs, because it is used without a
                // null check. A disabled control always passes.
                if (!ControlToValidate.CALBETOControl.IsEnabled)
                {
                    return this.IsValid;
                }

                // Null content, as from the progress bar or menu, and text made only of whitespace
                // both count as empty, and the pattern and length checks then never run.
                if (ControlToValidate.ControlContent == null ||
                    (ControlToValidate.ControlContent != null && ControlToValidate.ControlContent.ToString().Trim() == string.Empty))
                {
                    if (!AllowNull)
                    {
                        Error += QuariNex.Controls.Localization.Properties.Resources.Client_ERR_ValueNotNull;
					    IsValid = false;
                    }
                }
                else
                {
                    string strValue = ControlToValidate.ControlContent.ToString();

                    //正则表达式验证规则集合
                    if (RegularExpression != null && RegularExpression != string.Empty)
                    {
                        // IsMatch looks for a match anywhere in the text, so a pattern without ^
                        // and $ accepts text that merely contains a match; for example, \d+
                        // accepts "a1".
                        Regex r = new Regex(RegularExpression);
                        if (!r.IsMatch(strValue))
                        {
                            // Error is still empty at this point, so the pattern message needs no
                            // separator.
                            Error += RegularExpressionError;
                            IsValid = false;
                        }
                    }

                    if (MaxLength != 0 && strValue.Length > MaxLength)
                    {
                        // For example, MaxLength 5 and the text "abcdefg" (length 7) fail; this
                        // adds the max-length message followed by 5, after a newline if the
                        // pattern check already failed.
                        Error = Error + (string.IsNullOrEmpty(Error) ? string.Empty : _newLine) + QuariNex.Controls.Localization.Properties.Resources.Client_ERR_ValueGreaterMaxLength + MaxLength;
                        IsValid = false;
                    }

                    if (MinLength != 0 && strValue.Length < MinLength)
                    {
                        // Both length checks can fail together only when MinLength is larger than
                        // MaxLength.
                        Error = Error + (string.IsNullOrEmpty(Error) ? string.Empty : _newLine) + QuariNex.Controls.Localization.Properties.Resources.Client_ERR_ValueLesserMinLength + MinLength;
                        IsValid = false;
                    }
                }

            if (!IsValid)
            {
                // The tooltip shows every collected message, one per line.
                this.ToolTip = Error;
				// The event is raised only on failure, after IsValid and Error hold their final
				// values.
				if (OnErrorThrown != null){ this.OnErrorThrown(this, new RoutedEventArgs());}
            }

            return IsValid;
        }

        public IRIBControl ControlToValidate
        {
            get { return (IRIBControl)GetValue(ControlToValidateProperty); }
            set { SetValue(ControlToValidateProperty, value); }
        }

        private static void OnControlToValidateChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {
            CALBETOErrorProvider errorProvider = obj as CALBETOErrorProvider;
			///限定类型 按照VB的写法验证数据
            IRIBControl oldControl = e.OldValue as IRIBControl;
            if (oldControl != null && errorProvider._lostFocusHandler != null && oldControl.CALBETOControl != null)
            {
                oldControl.CALBETOControl.LostFocus -= errorProvider._lostFocusHandler;
            }
            if (e.NewValue != null)
            {
                // Each control assigned here gets its own LostFocus handler, which calls Validate
                // on this provider.
                IRIBControl newControl = e.NewValue as IRIBControl;
                if (newControl != null)
                {
                    // CALBETOControl supplies the WPF control whose focus is watched; for the
                    // controls shown here, that is the control itself.
                    Control control = newControl.CALBETOControl;
                    if (errorProvider._lostFocusHandler == null)
                    {
                        errorProvider._lostFocusHandler = (sender, args) => { errorProvider.Validate(); };
                    }
                    control.LostFocus += errorProvider._lostFocusHandler;
                }
            }
        }
        #endregion DependencyProperties functions

		#region Public
		public delegate void OnErrorThrownHandler(object sender, RoutedEventArgs e);
		public event OnErrorThrownHandler OnErrorThrown;

		#region 私有变量-是否手动控制

		private bool _isManualControl = false;

		#endregion 私有变量-是否手动控制

		#region IDataDictionary Members

		/// <summary>
		/// Message appended to Error when the pattern check fails.
		/// </summary>
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		public string RegularExpressionError { get; set; }

		#endregion IDataDictionary Members

		#region 数据验证（新增属性）
		/// <summary>
		/// 错误信息（当IsValid为false时必须填写）
		/// </summary>
		public string Error
		{
			get { return (string)GetValue(ErrorProperty); }
			set { SetValue(ErrorProperty, value); }
		}
		#endregion

		#region ValidateOnLostFocus

		/// <summary>
		/// ValidateOnLostFocus
        /// </summary>
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		public bool ValidateOnLostFocus { get; set; }

        #endregion Public

        #endregion
	}
}
