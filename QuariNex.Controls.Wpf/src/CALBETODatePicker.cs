using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Input;
using QuariNex.Controls.Wpf.Converters;

namespace QuariNex.Controls.Wpf
{
    /// <summary>
    /// Represents a control that allows user to select a date value from a visual calendar.
    /// </summary>
    [TemplatePart(Name = ElementRoot, Type = typeof(Grid))]
    [TemplatePart(Name = ElementTextBox, Type = typeof(MaskedDateTextBox))]
    [TemplatePart(Name = ElementButton, Type = typeof(Button))]
    [TemplatePart(Name = ElementPopup, Type = typeof(Popup))]
    [TemplatePart(Name = ElementTimePicker, Type = typeof(CALBETOTimePicker))]
    [TemplateVisualState(Name = VisualStates.StateNormal, GroupName = VisualStates.GroupCommon)]
    [TemplateVisualState(Name = VisualStates.StateDisabled, GroupName = VisualStates.GroupCommon)]
    public class CALBETODatePicker : Control
    {
        /// <summary>
        /// Gets the previous value of the CALBETODatePicker control.
        /// </summary>
        /// <value>
        /// The value that the CALBETODatePicker previously had into the control.
        /// </value>
        public DateTime? PreviousValue { get; private set; }
        public string errorInfo { get; set; }

        #region private properties

        /// <summary>
        /// The control template root.
        /// </summary>
        private const string ElementRoot = "PART_Root";

        /// <summary>
        /// The name of the date textbox part.
        /// </summary>
        private const string ElementTextBox = "PART_TextBox";

        /// <summary>
        /// The name of the drop down button part.
        /// </summary>
        private const string ElementButton = "PART_Button";

        /// <summary>
        /// The name of the popup part.
        /// </summary>
        private const string ElementPopup = "PART_Popup";

        /// <summary>
        /// The name of the time component popup 
        /// </summary>
        private const string ElementTimePicker = "PART_TimePicker";

        private const string ElementDateField = "PART_DateField";

        /// <summary>
        /// The list of keys that are valid for date separators.
        /// </summary>
        public static Key[] separators =
        {
            Key.Oem2, Key.OemPeriod, Key.OemMinus, Key.OemComma, Key.Divide, Key.Oem1, Key.Subtract, Key.Decimal
        };

        /// <summary>
        /// The interior calendar instance.
        /// </summary>
        private CALBETOCalendar _calendar;

        /// <summary>
        /// The default text to display.
        /// </summary>
        private string _defaultText;

        /// <summary>
        /// The dropdown button of the CALBETODatePicker control.
        /// </summary>
        private ButtonBase _dropDownButton;

        /// <summary>
        /// The popup of the CALBETODatePicker control.
        /// </summary>
        private Popup _popUp;

        /// <summary>
        /// Whether to disable the popup reopening.
        /// </summary>
        private bool _disablePopupReopen;

        /// <summary>
        /// Whether to coerce the text.
        /// </summary>
        private bool _shouldCoerceText;

        /// <summary>
        /// The coerced text value.
        /// </summary>
        private string _coercedTextValue;

        /// <summary>
        /// The textbox part.
        /// </summary>
        private MaskedDateTextBox _textBox;

        /// <summary>
        /// Whether the property is suspended.
        /// </summary>
        private IDictionary<DependencyProperty, bool> _isHandlerSuspended;

        /// <summary>
        /// The time picker part.
        /// </summary>
        private CALBETOTimePicker _timePicker;

        #endregion
        #region public properties

        #region FormatString

        /// <summary>
        /// Identifies the FormatString property.
        /// </summary>
        public static readonly DependencyProperty FormatStringProperty = DependencyProperty.Register(
            "FormatString",
            typeof(string),
            typeof(CALBETODatePicker),
            new UIPropertyMetadata(DateTimeHelper.GetCurrentDateFormat().ShortDatePattern.ToString(), FormatStringChangedCallback));

        /// <summary>
        /// Gets the date format used by the CALBETODatePicker with leading zeroes.
        /// </summary>
        public string LeadingZeroFormat
        {
            get
            {
                return AddLeadingZero(this.FormatString);
            }
        }

        /// <summary>
        /// Gets or sets a value to a string that represents the date format used by the CALBETODatePicker.
        /// </summary>       
        public string FormatString
        {
            get { return (string)this.GetValue(FormatStringProperty); }
            set { this.SetValue(FormatStringProperty, value); }
        }

        /// <summary>
        /// The callback for the format string change.
        /// </summary>
        /// <param name="d">The control.</param>
        /// <param name="e">The arguments.</param>
        protected static void FormatStringChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var ddp = d as CALBETODatePicker;

            ddp.OnFormatStringChanged(e);
        }

        /// <summary>
        /// Raises the <see cref="FormatStringChangedCallback"/> event.
        /// </summary>
        /// <param name="e">The arguments.</param>
        protected virtual void OnFormatStringChanged(DependencyPropertyChangedEventArgs e)
        {
            // Only change the format string if a format (all whitespace counts as a format) is set
            // if the format string that is passed is invalid, then it will automatically end up being the current culture's
            // standard short format

            var temp = new DateTimeFormatInfo();
            temp.ShortDatePattern = FormatString;

            string formatted;
            try
            {
                formatted = DateTime.Today.ToString(FormatString, temp);
            }
            catch (FormatException)
            {
                formatted = null;
            }
            DateTime result;


            // formatted will be null if format is an invalid date format
            if (!DateTime.TryParse(formatted, temp, DateTimeStyles.None, out result))
            {
                this.FormatString = DateTimeHelper.GetCurrentDateFormat().ShortDatePattern.ToString();
            }

            //date in calendar, and showed in mask
            if (_textBox != null)
            {
                try
                {
                    _textBox.Update(GetMask(), LeadingZeroFormat, GetFormattedTime());
                }
                catch
                {
                    this.FormatString = DateTimeHelper.GetCurrentDateFormat().ShortDatePattern.ToString();
                    _textBox.Update(GetMask(), LeadingZeroFormat, GetFormattedTime());
                }
            }
        }
        #endregion

        #region BlackoutDates

        public CalendarBlackoutDatesCollection BlackoutDates
        {
            get
            {
                return _calendar.BlackoutDates;
            }
        }
        #endregion

        #region CalendarStyle

        /// <summary>
        /// Identifies the CalendarStyle property.
        /// </summary>
        public static readonly DependencyProperty CalendarStyleProperty = DependencyProperty.Register(
            "CalendarStyle",
            typeof(Style),
            typeof(CALBETODatePicker));

        /// <summary>
        /// Gets or sets the Style that is applied to the Calendar that is contained within the DatePicker.
        /// </summary>
        /// <value>
        /// The Style that is applied to the Calendar that is contained
        /// within the DatePicker.
        /// </value>
        public Style CalendarStyle
        {
            get { return (Style)this.GetValue(CalendarStyleProperty); }
            set { this.SetValue(CalendarStyleProperty, value); }
        }
        #endregion

        #region DisplayDate

        /// <summary>
        /// Identifies the DisplayDate property.
        /// </summary>
        public static readonly DependencyProperty DisplayDateProperty = DependencyProperty.Register(
            "DisplayDate",
            typeof(DateTime),
            typeof(CALBETODatePicker),
            new FrameworkPropertyMetadata(DateTime.Now, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, null, CoerceDisplayDate));

        /// <summary>
        /// Gets or sets the time period that is currently displayed.
        /// </summary>
        /// <value>
        /// The date and time that describe a specific month and year
        /// that is currently displayed.
        /// </value>
        public DateTime DisplayDate
        {
            get
            {
                return (DateTime)this.GetValue(DisplayDateProperty);
            }
            set
            {
                this.SetValue(DisplayDateProperty, value);
            }
        }

        /// <summary>
        /// Coerces the value.
        /// </summary>
        /// <param name="d">The dependency object.</param>
        /// <param name="value">The value.</param>
        /// <returns>
        /// The object with the coerced value.
        /// </returns>
        private static object CoerceDisplayDate(DependencyObject d, object value)
        {
            var o = d as CALBETODatePicker;
            o._calendar.DisplayDate = (DateTime)value;
            return o._calendar.DisplayDate;
        }

        #endregion

        #region DisplayDateEnd

        /// <summary>
        /// Identifies the DisplayDateEnd property.
        /// </summary>
        public static readonly DependencyProperty DisplayDateEndProperty = DependencyProperty.Register(
            "DisplayDateEnd",
            typeof(DateTime?),
            typeof(CALBETODatePicker),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnDisplayDateEndChanged, CoerceDisplayDateEnd));

        /// <summary>
        /// Gets or sets the latest date to be displayed in a CALBETODatePicker control.
        /// </summary>
        /// <value>
        /// The latest date to be displayed in the calendar drop-down area
        /// of a DatePicker control.
        /// </value>
        public DateTime? DisplayDateEnd
        {
            get
            {
                return (DateTime?)GetValue(DisplayDateEndProperty);
            }
            set
            {
                SetValue(DisplayDateEndProperty, value);
            }
        }

        /// <summary>
        /// Called when display date end change.
        /// </summary>
        /// <param name="d">The control.</param>
        /// <param name="e">The arguments.</param>
        private static void OnDisplayDateEndChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var o = d as CALBETODatePicker;
            o.CoerceValue(DisplayDateProperty);
        }

        /// <summary>
        /// Coerces the value.
        /// </summary>
        /// <param name="d">The dependency object.</param>
        /// <param name="value">The value.</param>
        /// <returns>
        /// The object with the coerced value.
        /// </returns>
        private static object CoerceDisplayDateEnd(DependencyObject d, object value)
        {
            var o = d as CALBETODatePicker;
            o._calendar.DisplayDateEnd = (DateTime?)value;
            return o._calendar.DisplayDateEnd;
        }
        #endregion

        #region DisplayDateStart

        /// <summary>
        /// Identifies the DisplayDateStart property.
        /// </summary>
        public static readonly DependencyProperty DisplayDateStartProperty = DependencyProperty.Register(
            "DisplayDateStart",
            typeof(DateTime?),
            typeof(CALBETODatePicker),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnDisplayDateStartChanged, CoerceDisplayDateStart));

        /// <summary>
        /// Gets or sets the earliest date to be displayed in a DatePicker control.
        /// </summary>
        /// <value>
        /// The earliest date to be displayed in the calendar drop-down
        /// area of a DatePicker control.
        /// </value>
        public DateTime? DisplayDateStart
        {
            get
            {
                return (DateTime?)GetValue(DisplayDateStartProperty);
            }
            set
            {
                SetValue(DisplayDateStartProperty, value);
            }
        }

        /// <summary>
        /// Called when display date start change.
        /// </summary>
        /// <param name="d">The control.</param>
        /// <param name="e">The arguments.</param>
        private static void OnDisplayDateStartChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var o = d as CALBETODatePicker;
            o.CoerceValue(DisplayDateEndProperty);
            o.CoerceValue(DisplayDateProperty);
        }

        /// <summary>
        /// Coerces the value.
        /// </summary>
        /// <param name="d">The dependency object.</param>
        /// <param name="value">The value.</param>
        /// <returns>
        /// The object with the coerced value.
        /// </returns>
        private static object CoerceDisplayDateStart(DependencyObject d, object value)
        {
            var o = d as CALBETODatePicker;
            o._calendar.DisplayDateStart = (DateTime?)value;
            return o._calendar.DisplayDateStart;
        }
        #endregion

        #region FirstDayOfWeek

        /// <summary>
        /// Identifies the FirstDayOfWeek dependency property.
        /// </summary>
        public static readonly DependencyProperty FirstDayOfWeekProperty = DependencyProperty.Register(
            "FirstDayOfWeek",
            typeof(DayOfWeek),
            typeof(CALBETODatePicker),
            null,
            CALBETOCalendar.IsValidFirstDayOfWeek);

        /// <summary>
        /// Gets or sets a value that indicates the day that is considered the beginning of the week.
        /// </summary>
        /// <value>
        /// A <see cref="DayOfWeek"/> that represents the first day of the week.
        /// </value>
        public DayOfWeek FirstDayOfWeek
        {
            get { return (DayOfWeek)this.GetValue(FirstDayOfWeekProperty); }
            set { this.SetValue(FirstDayOfWeekProperty, value); }
        }
        #endregion

        #region IsDropDownOpen

        /// <summary>
        /// Identifies the IsDropDownOpenProperty dependency property.
        /// </summary>
        public static readonly DependencyProperty IsDropDownOpenProperty = DependencyProperty.Register(
            "IsDropDownOpen",
            typeof(bool),
            typeof(CALBETODatePicker),
            new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnIsDropDownOpenChanged));

        /// <summary>
        /// Gets or sets a value indicating whether the drop-down is currently open.
        /// </summary>
        public bool IsDropDownOpen
        {
            get { return (bool)this.GetValue(IsDropDownOpenProperty); }
            set { this.SetValue(IsDropDownOpenProperty, value); }
        }

        /// <summary>
        /// Called when is drop down open changed.
        /// </summary>
        /// <param name="d">The control.</param>
        /// <param name="e">The arguments.</param>
        private static void OnIsDropDownOpenChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var r = d as CALBETODatePicker;
            var b = (bool)e.NewValue;

            if (r._popUp != null && r._popUp.IsOpen != b)
            {
                r._popUp.IsOpen = b;
            }
        }

        /// <summary>
        /// Call when the IsEnabled property changed.
        /// </summary>
        /// <param name="sender">Event sender.</param>
        /// <param name="e">Event args.</param>
        private void OnDatePickerIsEnabledChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (!(bool)e.NewValue && this.IsDropDownOpen)
            {
                this.IsDropDownOpen = false;
            }
        }
        #endregion

        #region ShowTimeField

        /// <summary>
        /// DependencyProperty for ShowTimeField property.
        /// </summary>
        public static readonly DependencyProperty ShowTimeFieldProperty = DependencyProperty.Register(
            "ShowTimeField",
            typeof(bool),
            typeof(CALBETODatePicker),
            new UIPropertyMetadata(false));

        /// <summary>
        /// This property determine if show the time section for the date and time pick.
        /// </summary>
        public bool ShowTimeField
        {
            get
            {
                return (bool)GetValue(ShowTimeFieldProperty);
            }
            set
            {
                SetValue(ShowTimeFieldProperty, value);
            }
        }
        #endregion

        #region DefaultTime

        /// <summary>
        /// Identifies the DefaultTimeProperty dependency property.
        /// </summary>
        public static readonly DependencyProperty DefaultTimeProperty = DependencyProperty.Register(
            "DefaultTime",
            typeof(TimeSpan),
            typeof(CALBETODatePicker),
            new UIPropertyMetadata(new TimeSpan(9, 0, 0)));

        /// <summary>
        /// This property determine the default time for the time section.
        /// </summary>
        public TimeSpan DefaultTime
        {
            get
            {
                return (TimeSpan)GetValue(DefaultTimeProperty);
            }
            set
            {
                SetValue(DefaultTimeProperty, value);
            }
        }
        #endregion

        #region AlwaysUseDefaultTime

        /// <summary>
        /// Identifies the AlwaysUseDefaultTime dependency property.
        /// </summary>
        public static readonly DependencyProperty AlwaysUseDefaultTimeProperty =
            DependencyProperty.Register("AlwaysUseDefaultTime", typeof(bool), typeof(CALBETODatePicker), new PropertyMetadata(false));

        /// <summary>
        /// This property determine if always use default time.
        /// </summary>
        public bool AlwaysUseDefaultTime
        {
            get
            {
                return (bool)GetValue(AlwaysUseDefaultTimeProperty);
            }
            set
            {
                SetValue(AlwaysUseDefaultTimeProperty, value);
            }
        }
        #endregion

        #region CanDateFieldEmpty

        /// <summary>
        /// Identifies the CanDateFieldEmpty dependency property.
        /// </summary>
        public static readonly DependencyProperty CanDateFieldEmptyProperty =
            DependencyProperty.Register("CanDateFieldEmpty", typeof(bool), typeof(CALBETODatePicker), new PropertyMetadata(true));

        /// <summary>
        /// This property determine if the date field can be empty.
        /// </summary>
        public bool CanDateFieldEmpty
        {
            get
            {
                return (bool)GetValue(CanDateFieldEmptyProperty);
            }
            set
            {
                SetValue(CanDateFieldEmptyProperty, value);
            }
        }
        #endregion

        #region IsTodayHighlighted

        /// <summary>
        /// Identifies the IsTodayHighlighted dependency property.
        /// </summary>
        public static readonly DependencyProperty IsTodayHighlightedProperty = DependencyProperty.Register(
            "IsTodayHighlighted",
            typeof(bool),
            typeof(CALBETODatePicker));

        /// <summary>
        /// Gets or sets a value indicating whether today's date is highlighted.
        /// </summary>
        /// <value>
        /// <c>true</c> if today's date is highlighted; otherwise, <c>false</c>.
        /// </value>
        /// <remarks>
        /// <para>
        /// There is a hierarchy of properties that effect how a day is highlighted.
        /// </para>
        /// <para>
        /// Lower-level properties that deal with specific states override
        /// higher-level properties.  For example, if SelectedDates contains the
        /// current day and IsTodayHighlighted is set to <c>true</c>, the
        /// SelectedDates highlight is what will be shown.
        /// </para>
        /// </remarks>
        public bool IsTodayHighlighted
        {
            get { return (bool)this.GetValue(IsTodayHighlightedProperty); }
            set { this.SetValue(IsTodayHighlightedProperty, value); }
        }
        #endregion

        #region SelectedDate

        /// <summary>
        /// Identifies the SelectedDate property.
        /// </summary>
        public static readonly DependencyProperty SelectedDateProperty = DependencyProperty.Register(
            "SelectedDate",
            typeof(DateTime?),
            typeof(CALBETODatePicker),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnSelectedDateChanged, CoerceSelectedDate));

        /// <summary>
        /// Gets or sets the selected date.
        /// </summary>
        /// <value>The selected date.</value>
        public DateTime? SelectedDate
        {
            get
            {
                return (DateTime?)this.GetValue(SelectedDateProperty);
            }
            set
            {
                this.SetValue(SelectedDateProperty, value);
            }
        }

        /// <summary>
        /// Called when selected date changed.
        /// </summary>
        /// <param name="d">The control.</param>
        /// <param name="e">The arguments.</param>
        private static void OnSelectedDateChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var control = d as CALBETODatePicker;
            var removedItems = new Collection<DateTime>();
            var addedItems = new Collection<DateTime>();

            control.CoerceValue(DisplayDateStartProperty);
            control.CoerceValue(DisplayDateEndProperty);
            control.CoerceValue(DisplayDateProperty);

            var newValue = (DateTime?)e.NewValue;
            var oldValue = (DateTime?)e.OldValue;

            DateTime selectedDate;
            if (control.SelectedDate != null)
            {
                selectedDate = control.SelectedDate.Value;

                control.SetTextInternal(control.DateTimeToString(selectedDate));

                if (selectedDate.Month != control.DisplayDate.Month || selectedDate.Year != control.DisplayDate.Year)
                {
                    //如果是datepiker赋的值，不进行displaydate的改变，已经在calendar中改变过了，再改变会报错
                    if (!control._calendar.DatePickerDisplayDateFlag)
                    {
                        control.DisplayDate = selectedDate;
                    }
                }
                control._calendar.DatePickerDisplayDateFlag = false;
            }
            else
            {
                control.SetWaterMarkText();
            }


            if (newValue != null)
            {
                addedItems.Add(newValue.Value);
            }

            if (oldValue != null)
            {
                removedItems.Add(oldValue.Value);
            }

            control.OnSelectedDateChanged(new CalendarSelectionChangedEventArgs(SelectedDateChangedEvent, removedItems, addedItems));
        }

        /// <summary>
        /// Coerces the value.
        /// </summary>
        /// <param name="d">The dependency object.</param>
        /// <param name="value">The value.</param>
        /// <returns>
        /// The object with the coerced value.
        /// </returns>
        private static object CoerceSelectedDate(DependencyObject d, object value)
        {
            var o = d as CALBETODatePicker;
            o._calendar.SelectedDate = (DateTime?)value;
            return o._calendar.SelectedDate;
        }
        #endregion

        #region IsReadOnly

        /// <summary>
        /// Identifies the IsReadOnly property.
        /// </summary>
        public static readonly DependencyProperty IsReadOnlyProperty = DependencyProperty.Register(
            "IsReadOnly",
            typeof(bool),
            typeof(CALBETODatePicker),
            new UIPropertyMetadata(false, IsReadOnlyChanged));

        /// <summary>
        /// Gets or sets a value indicating whether the text is readonly or not.
        /// </summary>
        public bool IsReadOnly
        {
            get { return (bool)this.GetValue(IsReadOnlyProperty); }
            set { this.SetValue(IsReadOnlyProperty, value); }
        }

        /// <summary>
        /// Change the readonly status of the time section.
        /// </summary>
        /// <param name="d">The control.</param>
        /// <param name="e">The arguments.</param>
        private static void IsReadOnlyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var control = d as CALBETODatePicker;

            if (control._timePicker != null)
            {
                if (control._timePicker.SelectedTime != null && (bool)(e.NewValue) == false)
                {
                    control._timePicker.IsReadOnly = false;
                }
                else
                {
                    control._timePicker.IsReadOnly = true;
                }
            }
        }        
        #endregion

        #region Text

        /// <summary>
        /// Identifies the Text property.
        /// </summary>
        public static readonly DependencyProperty TextProperty = DependencyProperty.Register(
            "Text",
            typeof(string),
            typeof(CALBETODatePicker),
            new FrameworkPropertyMetadata(string.Empty, OnTextChanged, OnCoerceText));

        /// <summary>
        /// Gets or sets the text.
        /// </summary>
        /// <value>The text.</value>
        public string Text
        {
            get { return (string)this.GetValue(TextProperty); }
            set { this.SetValue(TextProperty, value); }
        }

        /// <summary>
        /// Called when text changed.
        /// </summary>
        /// <param name="d">The control.</param>
        /// <param name="e">The arguments.</param>
        private static void OnTextChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var o = d as CALBETODatePicker;

            if (o.IsHandlerSuspended(TextProperty))
            {
                return;
            }

            var text = e.NewValue as string;

            if (text != null)
            {
                if (o._textBox != null)
                {
                    o._textBox.Text = text;
                }
                else
                {
                    o._defaultText = text;
                }

                o.SetSelectedDate();
            }
            else
            {
                o.SetValueNoCallback(SelectedDateProperty, null);
            }
        }

        /// <summary>
        /// Called when coerce text.
        /// </summary>
        /// <param name="dObject">The dependency object.</param>
        /// <param name="baseValue">The base value.</param>
        /// <returns>
        /// The coerced value.
        /// </returns>
        private static object OnCoerceText(DependencyObject dObject, object baseValue)
        {
            var o = (CALBETODatePicker)dObject;

            if (o._shouldCoerceText)
            {
                o._shouldCoerceText = false;
                return o._coercedTextValue;
            }

            return baseValue;
        }

        /// <summary>
        /// Sets the text internal.
        /// </summary>
        /// <param name="value">The value.</param>
        private void SetTextInternal(string value)
        {
            if (BindingOperations.GetBindingExpressionBase(this, CALBETODatePicker.TextProperty) != null)
            {
                this.Text = value;
            }
            else
            {
                this._shouldCoerceText = true;
                this._coercedTextValue = value;
                this.CoerceValue(CALBETODatePicker.TextProperty);
            }
        }                        
        #endregion

        #region Value

        /// <summary>
        /// Identifies the Value property.
        /// </summary>
        public static readonly DependencyProperty ValueProperty = DependencyProperty.Register(
            "Value",
            typeof(DateTime?),
            typeof(CALBETODatePicker),
            new UIPropertyMetadata(null, ValueChange));

        //  CALBETODatePicker's value is the datetime combined by date and time

        /// <summary>
        /// Gets or sets the value.
        /// </summary>
        /// <value>The value.</value>
        public DateTime? Value
        {
            get
            {
                return (DateTime?)GetValue(ValueProperty);
            }
            set
            {
                SetValue(ValueProperty, value);
            }
        }

        /// <summary>
        /// Called when value change.
        /// </summary>
        /// <param name="d">The control.</param>
        /// <param name="e">The arguments.</param>
        private static void ValueChange(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var control = d as CALBETODatePicker;
            control.OnValueChange(d, e);
        }

        /// <summary>
        /// Raises the <see cref="ValueChange"/> event.
        /// </summary>
        /// <param name="d">The dependency object.</param>
        /// <param name="e">The arguments.</param>
        protected virtual void OnValueChange(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            Trace.WriteLine("---------------------------valueChange");
            var arg = new RoutedPropertyChangedEventArgs<DateTime?>(e.OldValue as DateTime?, e.NewValue as DateTime?);

            PreviousValue = e.OldValue as DateTime?;

            if (this.ValueChanged != null)
            {
                this.ValueChanged(d, arg);
            }

            if (_timePicker != null)
            {
                //如果值为null，timepicker不可录入
                if (this.Value != null && !this.IsReadOnly)
                {
                    this._timePicker.IsReadOnly = false;
                }
                else
                {
                    this._timePicker.IsReadOnly = true;
                }
                //从null绑定到实际日期的时候，设置时间为当前时间，正常操作直接触发DatePicker的TextChanged事件
                if ((e.NewValue != null) && (e.OldValue == null) && (this._textBox.IsUserInput == true))
                {
                    if (DateTime.Compare(this.Value.Value.Date, DateTime.Today) == 0)
                    {
                        if (AlwaysUseDefaultTime)
                        {
                            _timePicker.SelectedTime = DefaultTime;
                        }
                        else
                        {
                            _timePicker.SelectedTime = new TimeSpan(DateTime.Now.Hour, DateTime.Now.Minute, DateTime.Now.Second);
                        }
                    }
                    else
                    {
                        _timePicker.SelectedTime = DefaultTime;
                    }

                    //日期与时间的级联问题。在调用日期比较会使时间的默认值生效，在不调用_textBox.IsUserInput = false 的情况，
                    //在连续选择同一天，第一次用户选择的属性会覆盖掉默认属性，直到换了个日期
                    this._textBox.IsUserInput = false;
                }
            }
        }
        #endregion

        #region time width of time section
        public double TimeFieldWidth
        {
            get { return (double)GetValue(TimeFieldWidthProperty); }
            set { SetValue(TimeFieldWidthProperty, value); }
        }

        public static readonly DependencyProperty TimeFieldWidthProperty =
          DependencyProperty.Register("TimeFieldWidth", typeof(double), typeof(CALBETODatePicker), new UIPropertyMetadata(0.0, TimeFieldWidthChanged));

        private static void TimeFieldWidthChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            CALBETODatePicker control = d as CALBETODatePicker;
            if (control._timePicker != null)
            {
                control._timePicker.Width = (double)e.NewValue;
            }
        }

        #endregion

        #region show second field in time section

        public static readonly DependencyProperty IsShowSecondFieldProperty =
            DependencyProperty.Register("IsShowSecondField", typeof(bool), typeof(CALBETODatePicker),
                                    new UIPropertyMetadata(false));
        public bool IsShowSecondField
        {
            get { return (bool)GetValue(IsShowSecondFieldProperty); }
            set { SetValue(IsShowSecondFieldProperty, value); }
        }
        #endregion

        #region time format

        public static readonly DependencyProperty IsTwelveHourClockProperty =
            DependencyProperty.Register("IsTwelveHourClock", typeof(bool), typeof(CALBETODatePicker),
                                    new UIPropertyMetadata(false));

        public bool IsTwelveHourClock
        {
            get { return (bool)GetValue(IsTwelveHourClockProperty); }
            set { SetValue(IsTwelveHourClockProperty, value); }
        }

        #endregion
        #endregion

        #region events

        /// <summary>
        /// Initialize the static part of CALBETODatePicker.
        /// </summary>
        static CALBETODatePicker()
        {
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(CALBETODatePicker), new FrameworkPropertyMetadata(typeof(CALBETODatePicker)));
            UIElement.FocusableProperty.OverrideMetadata(typeof(CALBETODatePicker), new FrameworkPropertyMetadata(false));
            KeyboardNavigation.TabNavigationProperty.OverrideMetadata(typeof(CALBETODatePicker), new FrameworkPropertyMetadata(KeyboardNavigationMode.Continue));
        }

        /// <summary>
        /// Raised when the calendar closes.
        /// </summary>
        public event RoutedEventHandler CalendarClosed;

        /// <summary>
        /// Raised when the calendar opens.
        /// </summary>
        public event RoutedEventHandler CalendarOpened;

        /// <summary>
        /// Raised when an error from parsing a date has occurred.
        /// </summary>
        public event EventHandler<DatePickerDateValidationErrorEventArgs> DateValidationError;

        /// <summary>
        /// Raised when the SelectedDate property is changed.
        /// </summary>
        public event EventHandler<SelectionChangedEventArgs> SelectedDateChanged
        {
            add { this.AddHandler(SelectedDateChangedEvent, value); }
            remove { this.RemoveHandler(SelectedDateChangedEvent, value); }
        }

        /// <summary>
        /// Raised when the Value property is changed.
        /// </summary>
        public event RoutedPropertyChangedEventHandler<DateTime?> ValueChanged;

        /// <summary>
        /// Raised when the drop-down opens.
        /// </summary>
        public event RoutedEventHandler DropDownOpened;

        /// <summary>
        /// Raises when the drop-down closes.
        /// </summary>
        public event RoutedEventHandler DropDownClosed;

        /// <summary>
        /// Identifies the SelectedDateChangedEvent property.
        /// </summary>
        public static readonly RoutedEvent SelectedDateChangedEvent = EventManager.RegisterRoutedEvent(
            "SelectedDateChanged",
            RoutingStrategy.Direct,
            typeof(EventHandler<SelectionChangedEventArgs>),
            typeof(CALBETODatePicker));
        #endregion

        #region ctor

        /// <summary>
        /// 注入转义器
        /// </summary>
        private readonly IValueConverter _defaultDateTimeConverter = new DateTimeValueConverter();

        /// <summary>
        /// Initializes a new instance of the CALBETODatePicker class.
        /// </summary>
        public CALBETODatePicker()
            : base()
        {
            this.InitializeCalendar();
            this.IsEnabledChanged += OnDatePickerIsEnabledChanged;
            this._defaultText = string.Empty;
            this.FirstDayOfWeek = DateTimeHelper.GetCurrentDateFormat().FirstDayOfWeek;
            DisplayDate = DateTime.Today;

            var selectedResult = new Binding
            {
                Mode = BindingMode.TwoWay,
                Source = this,
                Converter = new ToDateConverter(),
                ConverterParameter = this,
                Path = new PropertyPath("Value"),
                UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged
            };

            SetBinding(CALBETODatePicker.SelectedDateProperty, selectedResult);
        }
        #endregion     

        #region private method

        /// <summary>
        /// Initializes the calendar.
        /// </summary>
        private void InitializeCalendar()
        {
            this._calendar = new CALBETOCalendar();
            this._calendar.DayButtonMouseUp += this.Calendar_DayButtonMouseUp;
            this._calendar.DisplayDateChanged += this.Calendar_DisplayDateChanged;
            this._calendar.SelectedDatesChanged += this.Calendar_SelectedDatesChanged;
            this._calendar.TodayButtonClick += this.Calendar_TodayButtonClick;
            this._calendar.DayKeyDown += this.CalendarDayButton_KeyDown;
            this._calendar.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            this._calendar.MouseWheel += this._calendar_MouseWheel;

            this._calendar.VerticalAlignment = System.Windows.VerticalAlignment.Top;
            this._calendar.SelectionMode = CalendarSelectionMode.SingleDate;
            this._calendar.SetBinding(Control.ForegroundProperty, this.GetDatePickerBinding(Control.ForegroundProperty));
            this._calendar.SetBinding(StyleProperty, this.GetDatePickerBinding(CalendarStyleProperty));
            this._calendar.SetBinding(CALBETOCalendar.IsTodayHighlightedProperty, this.GetDatePickerBinding(IsTodayHighlightedProperty));
            this._calendar.SetBinding(CALBETOCalendar.FirstDayOfWeekProperty, this.GetDatePickerBinding(FirstDayOfWeekProperty));
        }
        /// <summary>
        /// Moves the calendar to the next or previous page when the mouse wheel is turned.
        /// </summary>
        private void _calendar_MouseWheel(object sender, MouseWheelEventArgs e)
        {
            var c = (CALBETOCalendar)sender;
            if (c != null)
            {
                if (e.Delta == 0)
                {
                    return;
                }

                if (e.Delta < 0)
                {
                    c.MoveToPage(true);
                }
                else
                {
                    c.MoveToPage(false);
                }
                e.Handled = true;
            }
        }

        /// <summary>
        /// Set value no callback.
        /// </summary>
        /// <param name="property">The dependency property.</param>
        /// <param name="value">The value.</param>
        private void SetValueNoCallback(DependencyProperty property, object value)
        {
            this.SetIsHandlerSuspended(property, true);
            try
            {
                this.SetValue(property, value);
            }
            finally
            {
                this.SetIsHandlerSuspended(property, false);
            }
        }

        /// <summary>
        /// Determines whether [is handler suspended] [the specified property].
        /// </summary>
        /// <param name="property">The property.</param>
        /// <returns>
        /// whether handler is suspended.
        /// </returns>
        private bool IsHandlerSuspended(DependencyProperty property)
        {
            return this._isHandlerSuspended != null && this._isHandlerSuspended.ContainsKey(property);
        }

        /// <summary>
        /// Sets is handler suspended.
        /// </summary>
        /// <param name="property">The property.</param>
        /// <param name="value">The value.</param>
        private void SetIsHandlerSuspended(DependencyProperty property, bool value)
        {
            if (value)
            {
                if (this._isHandlerSuspended == null)
                {
                    this._isHandlerSuspended = new Dictionary<DependencyProperty, bool>(2);
                }

                this._isHandlerSuspended[property] = true;
            }
            else if (this._isHandlerSuspended != null)
            {
                this._isHandlerSuspended.Remove(property);
            }
        }

        /// <summary>
        /// Convert DateTime to string using this.FormatString.
        /// </summary>
        /// <param name="d">The DateTime value.</param>
        /// <returns>
        /// The converted string.
        /// </returns>
        private string DateTimeToString(DateTime d)
        {
            var temp = new DateTimeFormatInfo();
            temp.ShortDatePattern = AddLeadingZero(FormatString);

            return d.ToString(AddLeadingZero(FormatString), temp);
        }

        /// <summary>
        /// get binding for fields in date picker.
        /// </summary>
        /// <param name="property">The dependency property.</param>
        /// <returns>
        /// The binding object associate to given dependency property.
        /// </returns>
        private BindingBase GetDatePickerBinding(DependencyProperty property)
        {
            return new Binding(property.Name) { Source = this };
        }

        /// <summary>
        /// Parses the string value of the date picker and returns a DateTime object, based on specific conditions 
        /// The date string parameter.
        /// </summary>
        /// <param name="text">The text.</param>
        /// <returns>
        /// A string containing the date, which has been formatted based on the users regional date settings.
        /// </returns>
        private DateTime? ParseText(string text)
        {
            DateTime selectedDate;

            var temp = new DateTimeFormatInfo();
            temp.ShortDatePattern = AddLeadingZero(FormatString);

            try
            {
                selectedDate = DateTime.Parse(text, temp);

                if (CALBETOCalendar.IsValidDateSelection(_calendar, selectedDate))
                {
                    return selectedDate;
                }

                // using the error should not actually throw the error, the formatexcetion seems to be more correct type for the throw
                // thrown with creating an argumentoutofrrangeexception
                var args = new DatePickerDateValidationErrorEventArgs(new ArgumentOutOfRangeException("text", QuariNex.Controls.Localization.Properties.Resources.ControlsWpf_ERR_SelectedDateNotValid), text);
                OnDateValidationError(args);
                if (args.ThrowException)
                {
                    throw args.Exception;
                }
            }
            catch (FormatException fe)
            {
                try
                {
                    selectedDate = DateTime.ParseExact(text, AddLeadingZero(FormatString), temp);
                    return selectedDate;
                }
                catch
                {
                }
                var args = new DatePickerDateValidationErrorEventArgs(fe, text);
                OnDateValidationError(args);
                if (args.ThrowException && args.Exception != null)
                {
                    throw args.Exception;
                }
            }

            return null;
        }

        /// <summary>
        /// Handles the datepicker key.
        /// </summary>
        /// <param name="e">The key event arguments.</param>
        /// <returns>
        /// True if handled; otherwise, false.
        /// </returns>
        private bool ProcessDatePickerKey(KeyEventArgs e)
        {
            Key key = e.Key;

            if (key == Key.Return)
            {
                this.SetSelectedDate();
                return true;
            }
            else if ((key == Key.System) && ((Keyboard.Modifiers & ModifierKeys.Alt) == ModifierKeys.Alt) && (e.SystemKey == Key.Down))
            {
                this.TogglePopUp();
                return true;
            }

            return false;
        }

        /// <summary>
        /// Handles the selected date.
        /// </summary>
        private void SetSelectedDate()
        {
            if (this._textBox != null)
            {
                if (!string.IsNullOrEmpty(this._textBox.Text))
                {
                    string fullText = this._textBox.GetFullText();
                    string text = this._textBox.Text;

                    string result;

                    if (this.SelectedDate != null)
                    {
                        result = this.DateTimeToString(this.SelectedDate.Value);
                        if (result == text)
                        {
                            return;
                        }
                    }

                    //ParseText——当datefield中的值为本地化之后的日期格式
                    DateTime? d = this.SetTextBoxValue(fullText);
                    if (!this.SelectedDate.Equals(d))
                    {
                        SelectedDate = d;
                    }
                }
                else
                {
                    if (this.SelectedDate != null)
                    {
                        SelectedDate = null;
                    }
                }
            }
            else
            {
                var p = this.SetTextBoxValue(this._defaultText);
                if (!this.SelectedDate.Equals(p))
                {
                    SelectedDate = p;
                }
            }
        }

        /// <summary>
        /// Sets the textBox value.
        /// </summary>
        /// <param name="s">The value.</param>
        /// <returns>True if value is set, false if not set.</returns>
        private DateTime? SetTextBoxValue(string s)
        {
            if (string.IsNullOrEmpty(s))
            {
                this.SetValue(TextProperty, s);

                // Don't really like this for triggers because hero does not necessarily
                // mean that there was not a change in validation, it might mean that there was an
                // invalid change, and it does not capture the error content. However, this is what WPF does
                // so until there is more time to make it better, it will remain
                return SelectedDate;
            }
            else
            {
                DateTime? d = this.ParseText(s);
                if (d != null)
                {
                    this.SetValue(TextProperty, s);
                    return d;
                }

                string stringValue;
                if (this.SelectedDate != null)
                {
                    stringValue = this.DateTimeToString(this.SelectedDate.Value);
                    this.SetValue(TextProperty, stringValue);

                    return this.SelectedDate;
                }
                else
                {
                    this.SetWaterMarkText();
                    return null;
                }
            }
        }

        /// <summary>
        /// Set datefield text be watermark text.
        /// </summary>
        private void SetWaterMarkText()
        {
            if (this._textBox != null)
            {
                SetTextInternal(string.Empty);
                if (CanDateFieldEmpty)
                {
                    _textBox.Watermark = AddLeadingZero(string.Format(CultureInfo.CurrentCulture, FormatString, string.Empty));
                }
                else
                {
                    //set to current time
                    string currentTime = this.DateTimeToString(DateTime.Now);
                    this.SetValue(TextProperty, currentTime);
                }
            }
        }

        /// <summary>
        /// Checks if m and d needs to be two digits and add leading zeroes.
        /// </summary>
        /// <param name="format">Format that does not have leading zeroes.</param>
        /// <returns>Format with leading zeroes for m and d.</returns>
        private string AddLeadingZero(string format)
        {
            string newFormat = format;
            List<int> location = new List<int>();

            for (int i = 0; i < newFormat.Length; i++)
            {
                if (newFormat[i] == 'd')
                {
                    location.Add(i);
                }
            }

            if (location.Count == 1)
            {
                newFormat = newFormat.Insert(location[0], "d");
            }

            location.Clear();

            for (int i = 0; i < newFormat.Length; i++)
            {
                if (newFormat[i] == 'M')
                {
                    location.Add(i);
                }
            }

            if (location.Count == 1)
            {
                newFormat = newFormat.Insert(location[0], "M");
            }

            location.Clear();
            for (int i = 0; i < newFormat.Length; i++)
            {
                if (newFormat[i] == 'y')
                {
                    location.Add(i);
                }
            }

            if (location.Count < 4)
            {
                newFormat = newFormat.Insert(location[0], "yy");
            }

            return newFormat;
        }

        /// <summary>
        /// Replaces all char in a format with 9
        /// </summary>
        /// <param name="format">format string using d, M, y.</param>
        /// <returns>format string using 9 to replace d,M,y .</returns>
        private string FormatToMask(string format)
        {
            string newFormat = AddLeadingZero(format);

            for (int i = 0; i < newFormat.Length; i++)
            {
                char tempChar = newFormat[i];

                if (tempChar == 'd' || tempChar == 'M' || tempChar == 'y')
                {
                    newFormat = ReplaceSubString(newFormat, "9", i);
                }
            }
            return newFormat;
        }

        /// <summary>
        /// Replaces a substring.
        /// </summary>
        /// <param name="str">The str.</param>
        /// <param name="substr">The substr.</param>
        /// <param name="pos">The pos.</param>
        /// <returns>The replaced string.</returns>
        private string ReplaceSubString(string str, string substr, int pos)
        {
            if (pos < 0)
            {
                return string.Empty;
            }

            str = str.Remove(pos, substr.Length);

            str = str.Insert(pos, substr);

            return str;
        }
        //Getting the selected date formatted with the leading zero format
        private string GetFormattedTime()
        {
            var temp = new DateTimeFormatInfo();
            temp.ShortDatePattern = LeadingZeroFormat;

            if (this.SelectedDate == null)
            {
                return string.Empty;
            }
            else
            {
                return this.SelectedDate.Value.ToString(LeadingZeroFormat, temp);
            }
        }
        #endregion

        #region override method

        /// <summary>
        /// When overridden in a derived class, is invoked whenever application code or
        /// internal processes (such as a rebuilding layout pass) call
        /// <see cref="M:System.Windows.Controls.Control.ApplyTemplate"/>.
        /// In simplest terms, this means the method is called just before a UI element
        /// displays in an application. For more information, see Remarks.
        /// </summary>
        public override void OnApplyTemplate()
        {
            // remove
            if (this._popUp != null)
            {
                this._popUp.RemoveHandler(UIElement.PreviewMouseLeftButtonDownEvent, new MouseButtonEventHandler(this.PopUp_PreviewMouseLeftButtonDown));
                this._popUp.Opened -= this.PopUp_Opened;
                this._popUp.Closed -= this.PopUp_Closed;
                this._popUp.Child = null;
            }

            if (this._dropDownButton != null)
            {
                this._dropDownButton.Click -= this.DropDownButton_Click;
                this._dropDownButton.RemoveHandler(UIElement.MouseLeaveEvent, new MouseEventHandler(this.DropDownButton_MouseLeave));
            }

            if (this._textBox != null)
            {
                this._textBox.RemoveHandler(UIElement.KeyDownEvent, new KeyEventHandler(this.TextBox_KeyDown));
                this._textBox.RemoveHandler(TextBoxBase.TextChangedEvent, new TextChangedEventHandler(this.TextBox_TextChanged));
                this._textBox.RemoveHandler(UIElement.LostFocusEvent, new RoutedEventHandler(this.TextBox_LostFocus));
            }

            if (this._timePicker != null)
            {
                this._timePicker.PreviewKeyDown -= this._timePicker_PreviewKeyDown;
            }

            // set all the private fields
            base.OnApplyTemplate();
            this._popUp = this.GetTemplateChild(ElementPopup) as Popup;

            // wire in new
            if (this._popUp != null)
            {
                this._popUp.AddHandler(UIElement.PreviewMouseLeftButtonDownEvent, new MouseButtonEventHandler(this.PopUp_PreviewMouseLeftButtonDown));
                this._popUp.Opened += this.PopUp_Opened;
                this._popUp.Closed += this.PopUp_Closed;
                this._popUp.Child = this._calendar;

                if (this.IsDropDownOpen)
                {
                    this._popUp.IsOpen = true;
                }
            }

            this._dropDownButton = this.GetTemplateChild(ElementButton) as Button;
            if (this._dropDownButton != null)
            {
                this._dropDownButton.Click += this.DropDownButton_Click;
                this._dropDownButton.AddHandler(UIElement.MouseLeaveEvent, new MouseEventHandler(this.DropDownButton_MouseLeave), true);

                if (this._dropDownButton.Content == null)
                {
                    this._dropDownButton.Content = QuariNex.Controls.Localization.Properties.Resources.ControlsWpf_CALBETODatePicker_TXT_DropDownButtonContent;
                    this._dropDownButton.Content = QuariNex.Controls.Localization.Properties.Resources.ControlsWpf_CALBETODatePicker_TXT_DropDownButtonContent;
                }
            }

            // set the MaskedTextBox
            this._textBox = this.GetTemplateChild(ElementTextBox) as MaskedDateTextBox;
            if (!SelectedDate.HasValue)
            {
                SetWaterMarkText();
            }

            if (this._textBox != null)
            {
                this._textBox.AddHandler(UIElement.KeyDownEvent, new KeyEventHandler(this.TextBox_KeyDown), true);
                this._textBox.AddHandler(TextBoxBase.TextChangedEvent, new TextChangedEventHandler(this.TextBox_TextChanged), true);
                this._textBox.AddHandler(UIElement.LostFocusEvent, new RoutedEventHandler(this.TextBox_LostFocus), true);
                this._textBox.Update(GetMask(), LeadingZeroFormat, GetFormattedTime());
            }

            this._timePicker = this.GetTemplateChild(ElementTimePicker) as CALBETOTimePicker;

            if (this._timePicker != null)
            {
                var timeBinding = new Binding();
                timeBinding.Mode = BindingMode.TwoWay;
                timeBinding.Source = this;
                timeBinding.Path = new PropertyPath("Value");
                timeBinding.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
                timeBinding.Converter = new TimeConverter();
                timeBinding.ConverterParameter = this;
                _timePicker.SetBinding(CALBETOTimePicker.SelectedTimeProperty, timeBinding);

                this._timePicker.PreviewKeyDown += this._timePicker_PreviewKeyDown;

                if (this._timePicker.SelectedTime != null && !this.IsReadOnly)
                {
                    this._timePicker.IsReadOnly = false;
                }
                if (TimeFieldWidth != 0.0)
                {
                    _timePicker.Width = TimeFieldWidth;
                }
            }
            this.MouseWheel -= this.CALBETODatePicker_MouseWheel;
            this.MouseWheel += this.CALBETODatePicker_MouseWheel;
        }
        private void CALBETODatePicker_MouseWheel(object sender, MouseWheelEventArgs e)
        {
            if (this._popUp.IsOpen)
            {
                _popUp.IsOpen = false;
            }
        }

        /// <summary>
        /// 时间控件的ValueProperty有值，时间是可以选择的，CALBETODatePicker.ValueProperty是默认选择的当前时间
        /// 所以必须对Text进行判断，Datepicker才可以执行下次日期选择的操作
        /// </summary>
        private void _timePicker_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (string.IsNullOrEmpty(this._textBox.Text))
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Raises the <see cref="E:System.Windows.Controls.Control.KeyDown"/> routed event.
        /// </summary>
        /// <param name="e">The data for the event.</param>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);

            if (e.Key == Key.F4)
            {
                _popUp.IsOpen = true;
            }
        }
        #endregion

        #region public method

        /// <summary>
        /// This method is needed as the text property is bound and will not get updated
        /// if the user switches focus out of the textbox
        /// </summary>
        public override string ToString()
        {
            if (this.SelectedDate != null)
            {
                return this.SelectedDate.Value.ToString(DateTimeHelper.GetCurrentDateFormat());
            }

            return base.ToString();
        }

        /// <summary>
        /// This method is needed as setting the selected date will not call
        /// <see cref="M:System.Windows.Controls.DatePicker.SetSelectedDate" /> if the
        /// exact same date is selected after the user didn't commit it using enter or
        /// by switching focus out of the textbox.
        /// </summary>
        public void EndEdit()
        {
            this.SetSelectedDate();
            //日期与时间的联动
            if (this._timePicker != null)
            {
                this._timePicker.EndEdit();
            }
        }

        /// <summary>
        /// Gets mask of textBox, used for the format of textbox.
        /// </summary>
        /// <returns>Mask of textBox.</returns>
        public string GetMask()
        {
            return FormatToMask(FormatString);
        }
        #endregion

        #region Event raising

        /// <summary>
        /// Raises the <see cref="E:SelectedDateChanged"/> event.
        /// </summary>
        /// <param name="e">The data for the event.</param>
        protected virtual void OnSelectedDateChanged(SelectionChangedEventArgs e)
        {
            this.RaiseEvent(e);
        }

        /// <summary>
        /// Raises the <see cref="E:DateValidationError"/> event.
        /// </summary>
        /// <param name="e">The data for the event.</param>
        protected virtual void OnDateValidationError(DatePickerDateValidationErrorEventArgs e)
        {
            if (this.DateValidationError != null)
            {
                this.DateValidationError(this, e);
            }
        }

        #endregion

        #region Event handlers

        /// <summary>
        /// Handles the LostFocus event of the TextBox control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.RoutedEventArgs"/> instance containing the event data.</param>
        private void TextBox_LostFocus(object sender, RoutedEventArgs e)
        {
            this.SetSelectedDate();
        }

        /// <summary>
        /// Handles the KeyDown event of the TextBox control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Input.KeyEventArgs"/> instance containing the event data.</param>
        private void TextBox_KeyDown(object sender, KeyEventArgs e)
        {
            e.Handled = this.ProcessDatePickerKey(e) || e.Handled;
        }

        /// <summary>
        /// Text and Mask change events.
        /// </summary>
        /// <param name="sender">Event sender.</param>
        /// <param name="e">Event args.</param>
        private void TextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (_textBox.Text.Equals(string.Empty))
            {
                this.Value = null;
                _textBox.IsUserInput = false;
            }

            this.SetValueNoCallback(TextProperty, this._textBox.Text);

            if (string.IsNullOrEmpty(_textBox.Text))
            {
                this.SetValue(KeyboardNavigation.TabNavigationProperty, KeyboardNavigationMode.Once);
            }
            else
            {
                this.SetValue(KeyboardNavigation.TabNavigationProperty, KeyboardNavigationMode.Continue);
            }
        }

        /// <summary>
        /// Handles the Click event of the DropDownButton control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.RoutedEventArgs"/> instance containing the event data.</param>
        private void DropDownButton_Click(object sender, RoutedEventArgs e)
        {
            if (!IsReadOnly)
            {
                this.TogglePopUp();
            }
        }

        /// <summary>
        /// Resets the flag that indicates whether the popup can reopen when the dropdown button is clicked.
        /// The flag is only used as workaround for the combobox like popup behavior.
        /// </summary>
        /// <param name="sender">the sender.</param>
        /// <param name="e">The event args.</param>
        private void DropDownButton_MouseLeave(object sender, MouseEventArgs e)
        {
            _disablePopupReopen = false;
        }

        /// <summary>
        /// Open or close the popup.
        /// </summary>
        private void TogglePopUp()
        {
            if (IsDropDownOpen)
            {
                IsDropDownOpen = false;
            }
            else if (_disablePopupReopen)
            {
                _disablePopupReopen = false;
            }
            else
            {
                SetSelectedDate();

                IsDropDownOpen = true;
            }
        }

        /// <summary>
        /// Workaround for popup behavior like a combobox.
        /// </summary>
        /// <param name="sender">The popup that's being closed.</param>
        /// <param name="e">The left button mouse event arguments.</param>
        private void PopUp_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            var popup = sender as Popup;
            if (popup != null && !popup.StaysOpen && _dropDownButton != null &&
                _dropDownButton.InputHitTest(e.GetPosition(_dropDownButton)) != null)
            {
                // When the dropdown button is clicked to hide the popup.
                _disablePopupReopen = true;
            }
        }

        /// <summary>
        /// Perform when popup open.
        /// </summary>
        /// <param name="sender">The popup that's being opened.</param>
        /// <param name="e">The new value.</param>
        private void PopUp_Opened(object sender, EventArgs e)
        {
            if (!IsDropDownOpen)
            {
                this.IsDropDownOpen = true;
            }

            // set the calendar to month view
            if (_calendar != null)
            {
                _calendar.DisplayMode = CalendarMode.Month;
                _calendar.MoveFocus(new TraversalRequest(FocusNavigationDirection.Previous));
            }

            this.OnCalendarOpened(new RoutedEventArgs());
            Trace.WriteLine("---------------------------open");
            _textBox.IsUserInput = true;
        }

        /// <summary>
        /// Perform when popup closed.
        /// </summary>
        /// <param name="sender">The popup that's being closed.</param>
        /// <param name="e">The new value.</param>
        private void PopUp_Closed(object sender, EventArgs e)
        {
            if (this.IsDropDownOpen)
            {
                this.IsDropDownOpen = false;
            }

            MoveFocus(new TraversalRequest(FocusNavigationDirection.First));

            this.OnCalendarClosed(new RoutedEventArgs());
            Trace.WriteLine("---------------------------close");
            _textBox.IsUserInput = false;
        }

        /// <summary>
        /// Raises the <see cref="E:CalendarClosed"/> event.
        /// </summary>
        /// <param name="e">The data for the event.</param>
        protected virtual void OnCalendarClosed(RoutedEventArgs e)
        {
            if (this.CalendarClosed != null)
            {
                this.CalendarClosed(this, e);
            }

            if (this.DropDownClosed != null)
            {
                this.DropDownClosed(this, e);
            }

            // This selects all text when the textbox gets focus again
            if (_textBox != null)
            {
                _textBox.SelectAll();
            }
        }

        /// <summary>
        /// Raises the <see cref="E:CalendarOpened"/> event.
        /// </summary>
        /// <param name="e">The data for the event.</param>
        protected virtual void OnCalendarOpened(RoutedEventArgs e)
        {
            if (this.CalendarOpened != null)
            {
                this.CalendarOpened(this, e);
            }

            if (this.DropDownOpened != null)
            {
                this.DropDownOpened(this, e);
            }
        }

        /// <summary>
        /// Handles the TodayButtonClick event of the calendar by closing the popup.
        /// </summary>
        /// <param name="sender">Event sender.</param>
        /// <param name="e">Event args.</param>
        private void Calendar_TodayButtonClick(object sender, RoutedEventArgs e)
        {
            _popUp.IsOpen = false;
        }

        /// <summary>
        /// Handles the DayButtonMouseUp event of the Calendar control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Input.MouseButtonEventArgs"/> instance containing the event data.</param>
        private void Calendar_DayButtonMouseUp(object sender, MouseButtonEventArgs e)
        {
            this.IsDropDownOpen = false;
        }

        /// <summary>
        /// Handles the DisplayDateChanged event of the _calendar control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Controls.CalendarDateChangedEventArgs"/> instance containing the event data.</param>
        private void Calendar_DisplayDateChanged(object sender, CalendarDateChangedEventArgs e)
        {
            if (e.AddedDate != DisplayDate)
            {
                this.SetValue(DisplayDateProperty, e.AddedDate.Value);
            }
        }

        /// <summary>
        /// Calendar DayButton KeyDown event to close drop down.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Input.KeyEventArgs"/> instance containing the event data.</param>
        private void CalendarDayButton_KeyDown(object sender, RoutedEventArgs e)
        {
            var calendar = sender as CALBETOCalendar;
            var k = (KeyEventArgs)e;

            if (k.Key == Key.Return || k.Key == Key.Space || k.Key == Key.Escape)
            {
                if (calendar.DisplayMode == CalendarMode.Month)
                {
                    this.IsDropDownOpen = false;
                }
            }
        }

        /// <summary>
        /// Handles SelectedDatesChanged event of the _calendar control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="SelectionChangedEventArgs"/> instance containing the event data.</param>
        private void Calendar_SelectedDatesChanged(object sender, SelectionChangedEventArgs e)
        {
            //if date is selected in calendar, make it selected in date picker

            //when newValue is not null && not equal to oldValue
            if (e.AddedItems.Count > 0 &&
                (!SelectedDate.HasValue || (DateTime.Compare((DateTime)e.AddedItems[0], SelectedDate.Value) != 0)))
            {
                SelectedDate = (DateTime?)e.AddedItems[0];
            }
            else if (e.AddedItems.Count == 0)
            {
                SelectedDate = null;
            }
            else if (!SelectedDate.HasValue && e.AddedItems.Count > 0)
            {
                SelectedDate = (DateTime?)e.AddedItems[0];
            }
        }
        #endregion

        /// <summary>
        /// Simple delegate to use for Dispatcher calls with no parameters.
        /// </summary>
        private delegate void SimpleDelegate();
    }
}
