/*
 * Keeps a start date and an end date in step with two date pickers and checks each user change
 * against the other date and the optional MinStartDate and MaxEndDate limits. A change that
 * arrives through a picker's ValueChanged while that picker's open flag is clear is checked at
 * once, and an error is shown in a message box. A change made through an open dropdown is held
 * back by the flag and checked once in DropDownClosed, where the error text is handed to the
 * picker instead. In both paths the new value is stored first and a fallback previous value is
 * computed; an invalid value is then replaced by that fallback. The handlers are attached in
 * OnApplyTemplate, EndInit checks that the limits agree with each other, and Loaded fills both
 * dates from the limits.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using QuariNex.Controls.Localization;

namespace QuariNex.Controls.Wpf {
    /// <summary>
    /// Interaction logic for CALBETODatePeriodPicker.xaml
    /// </summary>
    public partial class CALBETODatePeriodPicker : UserControl {
        /// <summary>
        /// Bits that mark a picker's dropdown as open; while a picker's bit is set, its
        /// ValueChanged handler does nothing.
        /// </summary>
        [Flags]
        private enum Flags {
            IsStartDatePickerOpen = 1,
            IsEndDatePickerOpen = 1 << 1,
            IsStartLabelHide = 1 << 2
        }

        /// <summary>
        /// Names the check that failed; GetErrorMessage maps each value to a localized text.
        /// </summary>
        private enum ErrorInfo {
            EndDateSmallerThanStartDate,
            EndDateGreaterThanMaxEndDate,
            StartDateSmallerThanMinStartDate,
            StartDateGreaterThanEndDate
        }

        /// <summary>
        /// Text of the last failed check, written by GetErrorMessage and cleared by a passing
        /// validation; ShowErrorDialogue shows it and the DropDownClosed handlers copy it into the
        /// picker's errorInfo.
        /// </summary>
        private string errorMessage;

        private string _startLabel;
        private string _endLabel;

        private DateTime? _startDate;
        /// <summary>
        /// Starts with both pickers' bits clear, so assigning StartDate or EndDate on Loaded can
        /// reach StartDatePicker_ValueChanged or EndDatePicker_ValueChanged.
        /// </summary>
        private Flags _flags = 0;
        private bool _hideStartLabel;

        private DateTime? _endDate;
        /// <summary>
        /// Fallback values written back when a new end or start date fails validation; the change
        /// handlers compute them just before they validate.
        /// </summary>
        private DateTime? oldEndDate = null;
        private DateTime? oldStartDate = null;

        /// <summary>
        /// Both limits default to null, which means that side has no limit.
        /// </summary>
        public static readonly DependencyProperty MinStartDateProperty = DependencyProperty.Register(
            "MinStartDate", typeof(DateTime?), typeof(CALBETODatePeriodPicker), new FrameworkPropertyMetadata(null, OnMinStartDateChanged));
        public static readonly DependencyProperty MaxEndDateProperty = DependencyProperty.Register(
            "MaxEndDate", typeof(DateTime?), typeof(CALBETODatePeriodPicker), new FrameworkPropertyMetadata(null, OnMaxEndDateChanged));
        /// <summary>
        /// IsGreaterEqual is read only by EndInit, where it decides whether equal limits are
        /// accepted.
        /// </summary>
        public static readonly DependencyProperty IsGreaterEqualProperty = DependencyProperty.Register(
            "IsGreaterEqual", typeof(bool), typeof(CALBETODatePeriodPicker), new PropertyMetadata(true, OnIsGreaterEqualChanged));
        public static readonly DependencyProperty FormatStringProperty = DependencyProperty.Register(
            "FormatString", typeof(string), typeof(CALBETODatePeriodPicker), new FrameworkPropertyMetadata("dd.MM.yyyy"));

        public CALBETODatePeriodPicker() {
            InitializeComponent();

            // The labels are set after InitializeComponent because their setters write straight to
            // the named TextBlocks.
            StartLabel = string.Format(Localization.Properties.Resources.ControlGallery_Wpf_INFO_CALBETODatePeriodPicker_StartLableContent);
            EndLabel = string.Format(Localization.Properties.Resources.ControlGallery_Wpf_INFO_CALBETODatePeriodPicker_EndLableContent);

            Loaded += new RoutedEventHandler(CALBETODatePeriodPicker_Loaded);
        }

        /// <summary>
        /// Sets the start and end date to the limits when the control is loaded.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CALBETODatePeriodPicker_Loaded(object sender, RoutedEventArgs e)
        {
            // Both setters write through to the pickers. Because both flags are clear at this
            // point, either picker's ValueChanged handler can react to this.
            StartDate = MinStartDate;
            EndDate = MaxEndDate;
        }

        /// <summary>
        /// Event bei ValueChanged, sobald sich ein Wert geändert hat.
        /// Setzt danach das neue Start- und Enddatum und überprüft
        /// ob diese Änderung gültig ist. Ist die Änderung nicht gültig
        /// wird das gerade gesetzte Start- oder Enddatum auf das vorige
        /// gesetzte Datum zurück gesetzt (damit kein falsches Datum gesetzt ist).
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void StartDatePicker_ValueChanged(object sender, RoutedPropertyChangedEventArgs<DateTime?> e) {
            // Skipped while the dropdown is open; StartDatePicker_DropDownClosed does the check
            // when it closes.
            if (!GetFlag(Flags.IsStartDatePickerOpen)) {
                StartDate = e.NewValue;
                //For a floating start date picker, store the last date so it is possible
                //to return to this date after selecting and validating a new (possible not valid) floating start date.
                oldStartDate = (MinStartDate.HasValue && MaxEndDate.HasValue) ? ((e.OldValue <= MaxEndDate && e.OldValue >= MinStartDate) ? e.OldValue : MinStartDate) : e.OldValue;
                bool isValid = ValidateStartDate();

                if (!isValid) {
                    // The modal box is shown before the restore and blocks until OK is pressed.
                    ShowErrorDialogue();
                    StartDate = oldStartDate;
                }
            }

        }
        private void EndDatePicker_ValueChanged(object sender, RoutedPropertyChangedEventArgs<DateTime?> e) {
            if (!GetFlag(Flags.IsEndDatePickerOpen)) {
                EndDate = e.NewValue;
                //For a floating end date picker, store the last date so it is possible
                //to return to this date after selecting and validating a new (possible not valid) floating end date.
                oldEndDate = (MinStartDate.HasValue && MaxEndDate.HasValue) ? ((e.OldValue <= MaxEndDate && e.OldValue >= MinStartDate) ? e.OldValue : MaxEndDate) : e.OldValue;
                bool isValid = ValidateEndDate();

                if (!isValid) {
                    ShowErrorDialogue();
                    EndDate = oldEndDate;
                }
            }
        }

        /// <summary>
        /// Start Date Picker dropdown close event.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void StartDatePicker_DropDownClosed(object sender, RoutedEventArgs e) {
            CALBETODatePicker datePicker = sender as CALBETODatePicker;
            //For a floating start date picker, store the last date so it is possible
            //to return to this date after selecting and validating a new (possible not valid) floating start date.
            StartDate = datePicker.Value;
            // The picker's PreviousValue is clamped to the limits by
            // StartDatePicker_GetPreviousValue before it is used as the fallback.
            oldStartDate = StartDatePicker_GetPreviousValue(datePicker.PreviousValue);
            bool isValid = ValidateStartDate();

            if (!isValid) {
                // Unlike the ValueChanged path, no message box is shown; the text goes to the
                // picker through errorInfo.
                datePicker.errorInfo = errorMessage;
                StartDate = oldStartDate;
            }

            // The flag is cleared only after the restore. Setting StartDate writes the picker's
            // Value, and any ValueChanged this raises is still ignored, so the restored value is
            // not checked a second time.
            SetFlag(Flags.IsStartDatePickerOpen, false);
        }

        /// <summary>
        /// End Date Picker dropdown close event.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void EndDatePicker_DropDownClosed(object sender, RoutedEventArgs e) {
            CALBETODatePicker datePicker = sender as CALBETODatePicker;
            EndDate = datePicker.Value;
            //For a floating end date picker, store the last date so it is possible
            //to return to this date after selecting and validating a new (possible not valid) floating end date.
            oldEndDate = EndDatePicker_GetPreviousValue(datePicker.PreviousValue);
            // Validates against the StartDate already stored, so the new end date is compared with
            // the current start date.
            bool isValid = ValidateEndDate();

            if (!isValid) {
                datePicker.errorInfo = errorMessage;
                EndDate = oldEndDate;
            }

            // Cleared last for the same reason as in the start handler: the restore above must not
            // re-enter EndDatePicker_ValueChanged.
            SetFlag(Flags.IsEndDatePickerOpen, false);
        }

        /// <summary>
        /// End Date Picker dropdown open event.
        /// Event helps to check if the datepicker is actually opened, 
        /// because the ValueChanged event occures even when the format string is changed which is not wanted.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void EndDatePicker_DropDownOpened(object sender, RoutedEventArgs e) {
            // Marks the end dropdown as open so EndDatePicker_ValueChanged ignores values picked
            // while browsing; EndDatePicker_DropDownClosed clears the mark.
            SetFlag(Flags.IsEndDatePickerOpen, true);
        }

        /// <summary>
        /// Start Date Picker dropdown open event.
        /// Event helps to check if the datepicker is actually opened, 
        /// because the ValueChanged event occures even when the format string is changed which is not wanted.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void StartDatePicker_DropDownOpened(object sender, RoutedEventArgs e) {
            SetFlag(Flags.IsStartDatePickerOpen, true);
        }

        public override void EndInit() {
            base.EndInit();

            // Checked only when both limits are set, and only once after initialization, so later
            // changes to the limits are not checked here. With IsGreaterEqual false, equal limits
            // such as 01.01.2020 and 01.01.2020 throw; with true they are accepted.
            if (MinStartDate != null && MaxEndDate != null) {
                if (IsGreaterEqual) {
                    if (MinStartDate > MaxEndDate) {
                        throw new ArgumentOutOfRangeException(string.Format(Localization.Properties.Resources.ControlGallery_Wpf_ERR_CALBETODatePeriodPicker_MinGreaterThanMax));
                    }
                }
                else {
                    if (MinStartDate >= MaxEndDate) {
                        throw new ArgumentOutOfRangeException(string.Format(Localization.Properties.Resources.ControlGallery_Wpf_ERR_CALBETODatePeriodPicker_MinLessThanMax));
                    }
                }
            }
        }

        public override void OnApplyTemplate() {
            base.OnApplyTemplate();

            // Subscribing here means the pickers react to user changes only once the template has
            // been applied.
            StartDatePicker.ValueChanged += new RoutedPropertyChangedEventHandler<DateTime?>(StartDatePicker_ValueChanged);
            EndDatePicker.ValueChanged += new RoutedPropertyChangedEventHandler<DateTime?>(EndDatePicker_ValueChanged);

            StartDatePicker.DropDownOpened += new RoutedEventHandler(StartDatePicker_DropDownOpened);
            EndDatePicker.DropDownOpened += new RoutedEventHandler(EndDatePicker_DropDownOpened);

            StartDatePicker.DropDownClosed += new RoutedEventHandler(StartDatePicker_DropDownClosed);
            EndDatePicker.DropDownClosed += new RoutedEventHandler(EndDatePicker_DropDownClosed);

            // FormatString is copied to the pickers only here; the property has no change
            // callback, so a later change does not reach them.
            StartDatePicker.FormatString = FormatString;
            EndDatePicker.FormatString = FormatString;
        }

        private bool ValidateStartDate() {
            // Reading EndDate or StartDate while its field is null first copies the matching limit
            // into it. Lifted comparisons on DateTime? are false when either side is null, so a
            // missing value never fails. The order check runs first: with MinStartDate 01.01.2020,
            // StartDate 15.12.2019 and EndDate 10.12.2019, the reported error is
            // StartDateGreaterThanEndDate.
            if (EndDate < StartDate) {
                GetErrorMessage(ErrorInfo.StartDateGreaterThanEndDate);
                return false;
            }
            else if (StartDate < MinStartDate) {
                GetErrorMessage(ErrorInfo.StartDateSmallerThanMinStartDate);
                return false;
            }
            errorMessage = string.Empty;
            return true;
        }

        private bool ValidateEndDate() {
            // The mirror of ValidateStartDate: the end date is checked only against the start date
            // and the upper limit, and the order check takes priority when both fail.
            if (EndDate < StartDate) {
                GetErrorMessage(ErrorInfo.EndDateSmallerThanStartDate);
                return false;
            }
            else if (EndDate > MaxEndDate) {
                GetErrorMessage(ErrorInfo.EndDateGreaterThanMaxEndDate);
                return false;
            }
            errorMessage = string.Empty;
            return true;
        }

        /// <summary>
        /// Writes the localized text into errorMessage instead of returning it; the two limit
        /// messages insert the limit as a short date string.
        /// </summary>
        private void GetErrorMessage(ErrorInfo e) {
            switch (e) {
                case ErrorInfo.EndDateSmallerThanStartDate:
                    errorMessage = string.Format(Localization.Properties.Resources.ControlGallery_Wpf_INFO_CALBETODatePeriodPicker_EndDateSmallerThanStartDate);
                    break;
                case ErrorInfo.EndDateGreaterThanMaxEndDate:
                    // .Value cannot throw here, because this case is chosen only after EndDate >
                    // MaxEndDate was true, and that requires MaxEndDate to have a value.
                    errorMessage = string.Format(Localization.Properties.Resources.ControlGallery_Wpf_INFO_CALBETODatePeriodPicker_EndDateGreaterThanMaxEndDate, MaxEndDate.Value.ToShortDateString());
                    break;
                case ErrorInfo.StartDateGreaterThanEndDate:
                    errorMessage = string.Format(Localization.Properties.Resources.ControlGallery_Wpf_INFO_CALBETODatePeriodPicker_StartDateGreaterThanEndDate);
                    break;
                case ErrorInfo.StartDateSmallerThanMinStartDate:
                    // Likewise, StartDate < MinStartDate was true, so MinStartDate has a value.
                    errorMessage = string.Format(Localization.Properties.Resources.ControlGallery_Wpf_INFO_CALBETODatePeriodPicker_StartDateSmallerThanMinStartDate, MinStartDate.Value.ToShortDateString());
                    break;
                default:
                    errorMessage = string.Empty;
                    break;
            }
        }

        /// <summary>
        /// Shows whatever the last validation left in errorMessage.
        /// </summary>
        private void ShowErrorDialogue() {
            MessageBox.Show(errorMessage, Localization.Properties.Resources.ControlsWpf_CALBETODatePeriodPicker_ERR_ErrorCaption,
                            MessageBoxButton.OK, MessageBoxImage.Hand);
        }

        /// <summary>
        /// The value of the startdatepicker can't be forced to return from a smaller/greater value to a value,
        /// which is greater/smaller than this value. So return the oldValue to MinStartDateValue/MaxEndDateValue if
        /// we want to select an value which is greater/smaller than an value which is less/greater MaxEndDateValue/MinStartDateValue.
        /// </summary>
        /// <param name="value"></param>
        private DateTime? StartDatePicker_GetPreviousValue(DateTime? value) {
            // Without both limits no clamping is done and the previous value is returned as it is,
            // even null.
            if (!MinStartDate.HasValue || !MaxEndDate.HasValue) {
                return value;
            }
            else if (value >= MinStartDate && value <= MaxEndDate) {
                return value;
            }
            // For example, limits 01.01.2020 and 31.12.2020 with a previous value of 20.02.2021
            // give 01.01.2020.
            return MinStartDate;
        }

        /// <summary>
        /// The value of the Enddatepicker can't be forced to return from a smaller/greater value to a value,
        /// which is greater/smaller than this value. So return the oldValue to MinStartDateValue/MaxEndDateValue if
        /// we want to select an value which is greater/smaller than an value which is less/greater MaxEndDateValue/MinStartDateValue.
        /// </summary>
        /// <param name="value"></param>
        private DateTime? EndDatePicker_GetPreviousValue(DateTime? value) {
            if (!MinStartDate.HasValue || !MaxEndDate.HasValue) {
                return value;
            }
            else if (value >= MinStartDate && value <= MaxEndDate) {
                return value;
            }
            // For example, the same limits with a previous value of 10.10.2019 give 31.12.2020.
            return MaxEndDate;
        }

        /// <summary>
        /// Gets the value of the parameter <paramref name="flag"/>
        /// application specific.
        /// </summary>
        /// <param name="flag"></param>
        /// <returns></returns>
        private bool GetFlag(Flags flag) {
            // True only when every bit of flag is set in _flags.
            return ((_flags & flag) == flag);
        }

        /// <summary>
        /// Sets the value of the parameter <paramref name="flag"/>
        /// application specific to the parameter value <paramref name="set"/>.
        /// </summary>
        /// <param name="flag"></param>
        /// <param name="set"></param>
        private void SetFlag(Flags flag, bool set) {
            if (set) {
                _flags |= flag;
            }
            else {
                // Clears only the bits of flag and leaves the other picker's bit untouched.
                _flags &= ~flag;
            }
        }

        /// <summary>
        /// Gets or sets the value for the start date label.
        /// </summary>
        public string StartLabel {
            get { return _startLabel; }
            set {
                _startLabel = value;
                StartLbl.Text = _startLabel;
            }
        }
        /// <summary>
        /// Gets or sets the value for the end date label.
        /// </summary>
        public string EndLabel {
            get { return _endLabel; }
            set {
                _endLabel = value;
                EndLbl.Text = _endLabel;
            }
        }
        /// <summary>
        /// Gets or sets the minimum start date. The default is a null reference.
        /// Min StartDate means the lower limit for the value StartDate.
        /// </summary>
        public DateTime? MinStartDate {
            get { return (DateTime?)GetValue(MinStartDateProperty); }
            set { SetValue(MinStartDateProperty, value); }
        }
        private static void OnMinStartDateChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) {
            CALBETODatePeriodPicker c = (CALBETODatePeriodPicker)d;
            c.MinStartDate = (DateTime?)e.NewValue;
        }
        /// <summary>
        /// Gets or sets the maximum end date. The default is a null reference.
        /// Max EndDate means the upper limit for the value EndDate.
        /// </summary>
        public DateTime? MaxEndDate {
            get { return (DateTime?)GetValue(MaxEndDateProperty); }
            set { SetValue(MaxEndDateProperty, value); }
        }
        private static void OnMaxEndDateChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) {
            CALBETODatePeriodPicker c = (CALBETODatePeriodPicker)d;
            c.MaxEndDate = (DateTime?)e.NewValue;
        }
        /// <summary>
        /// Gets or sets the value of IsGreaterEqual. IsGreaterEqual set relations
        /// <m>MinStartDate &lt;= EndDate</m> or <m>MinStartDate &lt; EndDate</m>.
        /// The default is <para>true</para>, that means <m>MinStartDate &lt;= EndDate</m>
        /// is set.
        /// </summary>
        public bool IsGreaterEqual {
            get { return (bool)GetValue(IsGreaterEqualProperty); }
            set { SetValue(IsGreaterEqualProperty, value); }
        }
        private static void OnIsGreaterEqualChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) {
            CALBETODatePeriodPicker c = (CALBETODatePeriodPicker)d;
            c.IsGreaterEqual = (bool)e.NewValue;
        }
        /// <summary>
        /// Gets or sets the start date. The default is a null reference.
        /// </summary>
        public DateTime? StartDate {
            get {
                // Reading while the field is null copies MinStartDate into it and into the picker,
                // so this getter can change the picker's value. If MinStartDate is null too, the
                // result stays null and this repeats on every read.
                if (_startDate == null) {
                    StartDate = MinStartDate;
                }
                return _startDate;
            }
            set {
                _startDate = value;
                // Writing the picker's Value can raise its ValueChanged, which reaches
                // StartDatePicker_ValueChanged unless the start flag is set.
                StartDatePicker.Value = value;
            }
        }
        /// <summary>
        /// Gets or sets the value that indicates if start label is hided
        /// The default is false
        /// </summary>
        public bool HideStartLabel {
            get {
                return _hideStartLabel;
            }
            set {
                _hideStartLabel = value;
                // Setting the property to false afterwards leaves StartLbl's Visibility unchanged.
                if (_hideStartLabel) {
                    StartLbl.Visibility = Visibility.Collapsed; //hide lable
                }
            }
        }
        /// <summary>
        /// Gets or sets the end date. The default is a null reference.
        /// </summary>
        public DateTime? EndDate {
            get {
                // Same lazy default as StartDate, using MaxEndDate.
                if (_endDate == null) {
                    EndDate = MaxEndDate;
                }
                return _endDate;
            }
            set {
                _endDate = value;
                EndDatePicker.Value = value;
            }
        }
        /// <summary>
        /// Gets or sets the format string of the visible date in the DatePicker. The default is
        /// <para>dd.MM.yyyy</para>.
        /// </summary>
        public string FormatString {
            get { return (string)GetValue(FormatStringProperty); }
            set { SetValue(FormatStringProperty, value); }
        }
    }
}
