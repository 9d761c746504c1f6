using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

using QuariNex.Controls.Wpf.Common;

namespace QuariNex.Controls.Wpf
{
    /// <summary>
    /// 时间选择控件
    /// </summary>
    public class CALBETOTimePicker : Control
    {
        // template element
        private const string ElementUpdownButton = "Part_UpdownButton";
        private const string ElementTextBox = "Part_TimeBox";
        private const string ElementText = "Part_TextBlock";

        // text box
        private MaskedTimeTextBox _waterbox;
        private CALBETOUpDownButton _upDownBtn;

        #region Properties

        /// <summary>
        /// 是否显示小时分钟秒 字段，设置为true显示小时，分钟，秒，设置为false只显示小时和分钟
        /// </summary>
        public bool IsShowSecondField
        {
            get { return (bool)GetValue(IsShowSecondFieldProperty); }
            set { SetValue(IsShowSecondFieldProperty, value); }
        }

        public static readonly DependencyProperty IsShowSecondFieldProperty = DependencyProperty.Register(
            "IsShowSecondField", typeof(bool), typeof(CALBETOTimePicker),
            new UIPropertyMetadata(false, OnIsShowSecondFieldPropertyChanged));

        private static void OnIsShowSecondFieldPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            CALBETOTimePicker c = d as CALBETOTimePicker;
            c.OnIsShowSecondFieldChanged(c, e);
        }

        protected virtual void OnIsShowSecondFieldChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (this._waterbox != null)
            {
                this.OnTimeFormatChanged();
                this.ChangeWidth((bool)e.OldValue, (bool)e.NewValue);
            }
        }

        /// <summary>
        /// 12小时制还是24小时制，设置为true为12小时制，设置为false为24小时制
        /// </summary>
        public bool IsTwelveHourClock
        {
            get { return (bool)GetValue(IsTwelveHourClockProperty); }
            set { SetValue(IsTwelveHourClockProperty, value); }
        }

        public static readonly DependencyProperty IsTwelveHourClockProperty = DependencyProperty.Register(
            "IsTwelveHourClock", typeof(bool), typeof(CALBETOTimePicker),
            new UIPropertyMetadata(false, OnIsTwelveHourClockPropertyChanged));

        private static void OnIsTwelveHourClockPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            CALBETOTimePicker c = d as CALBETOTimePicker;
            c.OnIsTwelveHourClockChanged(c, e);
        }

        protected virtual void OnIsTwelveHourClockChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            this.OnTimeFormatChanged();
            this.ChangeWidth((bool)e.OldValue, (bool)e.NewValue);
        }

        /// <summary>
        /// 时间
        /// </summary>
        public TimeSpan? SelectedTime
        {
            get { return (TimeSpan?)GetValue(SelectedTimeProperty); }
            set { SetValue(SelectedTimeProperty, value); }
        }

        public static readonly DependencyProperty SelectedTimeProperty = DependencyProperty.Register(
            "SelectedTime", typeof(TimeSpan?), typeof(CALBETOTimePicker),
            new UIPropertyMetadata(null, OnSelectedTimePropertyChanged));

        private static void OnSelectedTimePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            CALBETOTimePicker c = d as CALBETOTimePicker;
            c.OnSelectedTimeChanged(c, e);
        }

        protected virtual void OnSelectedTimeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (this._waterbox != null)
            {
                this.OnTimeFormatChanged();
            }
        }

        /// <summary>
        /// 是否为只读状态
        /// </summary>
        public bool IsReadOnly
        {
            get { return (bool)GetValue(IsReadOnlyProperty); }
            set { SetValue(IsReadOnlyProperty, value); }
        }

        public static readonly DependencyProperty IsReadOnlyProperty = DependencyProperty.Register(
            "IsReadOnly", typeof(bool), typeof(CALBETOTimePicker),
            new UIPropertyMetadata(false));

        #endregion

        static CALBETOTimePicker()
        {
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(
                typeof(CALBETOTimePicker),
                new FrameworkPropertyMetadata(typeof(CALBETOTimePicker)));
        }
        readonly char[] separators = { ':' };

        public CALBETOTimePicker()
        {
            this.Focusable = false;
        }

        public void EndEdit()
        {
            if (!string.IsNullOrEmpty(this._waterbox.Text))
            {
                int selectIndex = this._waterbox.CaretIndex;
                this.ParseTextToTime(_waterbox.Text);
                this._waterbox.CaretIndex = selectIndex;
            }
            else if (this.SelectedTime.HasValue)
            {
                this.SelectedTime = new TimeSpan(0, 0, 0);
                _waterbox.Text = GetTimeString();
            }
        }

        public override void OnApplyTemplate()
        {
            this.MouseWheel -= CALBETOTimePicker_MouseWheel;
            if (this._waterbox != null)
                this._waterbox.MaskedTextCompleted -= Waterbox_MaskedTextCompleted;
            if (this._upDownBtn != null)
            {
                this._upDownBtn.ClickDownButton -= UpDownBtn_ClickDownButton;
                this._upDownBtn.ClickUpButton -= UpDownBtn_ClickUpButton;
            }

            this._waterbox = Template.FindName(ElementTextBox, this) as MaskedTimeTextBox;
            this._upDownBtn = Template.FindName(ElementUpdownButton, this) as CALBETOUpDownButton;

            this.InitializeControls();

            base.OnApplyTemplate();
        }

        #region Event handle

        private void CALBETOTimePicker_MouseWheel(object sender, MouseWheelEventArgs e)
        {
            ///鼠标滚动改变日期上移下移应该只在没有点击监听状态下工作
            if (this._upDownBtn.InputHitTest(e.GetPosition(this._upDownBtn)) != null)
                return;
            if (this._waterbox != null)
            {
                if (e.Delta == 0) return;
                if (e.Delta < 0)
                {
                    this.UpDownBtn_ClickDownButton(null, new RoutedEventArgs());
                }
                else
                {
                    this.UpDownBtn_ClickUpButton(null, new RoutedEventArgs());
                }
                e.Handled = true;
            }
        }

        /// <summary>
        /// 当时间框失去焦点时，处理相关事件
        /// </summary>
        /// <param name="e"></param>
        protected override void OnLostKeyboardFocus(KeyboardFocusChangedEventArgs e)
        {
            base.OnLostKeyboardFocus(e);

            if (!IsKeyboardFocusWithin && !_waterbox.IsReadOnly && !_waterbox.IsIgnoreLostFocus)
            {
                if (string.IsNullOrEmpty(_waterbox.Text))
                {
                    SelectedTime = new TimeSpan(0, 0, 0);
                    _waterbox.Text = GetTimeString();
                }
                else
                    this._waterbox.EndEdit();
            }
        }

        #endregion

        #region Help methods

        private void InitializeControls()
        {
            if (this._waterbox != null)
            {
                // init
                OnTimeFormatChanged();
                InputMethod.SetIsInputMethodEnabled(this._waterbox, false);

                // Paste, Cut, Redo and Undo do nothing here: MaskedDateTimeTextBox binds them
                // for its whole class.

                this._waterbox.MaskedTextCompleted += Waterbox_MaskedTextCompleted;
                this.MouseWheel += CALBETOTimePicker_MouseWheel;
            }

            if (this._upDownBtn != null)
            {
                this._upDownBtn.ClickDownButton += UpDownBtn_ClickDownButton;
                this._upDownBtn.ClickUpButton += UpDownBtn_ClickUpButton;
            }

            if (this.IsShowSecondField)
            {
                this.ChangeWidth(false, true);
            }

            if (this.IsTwelveHourClock)
            {
                this.ChangeWidth(false, true);
            }
        }

        protected override void OnRenderSizeChanged(SizeChangedInfo sizeInfo)
        {
            base.OnRenderSizeChanged(sizeInfo);

            if (sizeInfo.WidthChanged && this._waterbox != null && this._upDownBtn != null && this.Width > this._upDownBtn.Width)
            {
                _waterbox.Width = this.Width - this._upDownBtn.Width;
            }
        }

        /// <summary>
        /// 用户输入的内容填写完成，解析输入的内容并转化为时间对象
        /// </summary>
        private void Waterbox_MaskedTextCompleted(object sender, EventArgs e)
        {
            ParseTextToTime(this._waterbox.Text);
        }

        private void UpDownBtn_ClickUpButton(object sender, RoutedEventArgs e)
        {
            int selectIndex = this._waterbox.CaretIndex;
            this._waterbox.IgnoreFocus();
            if (!this._waterbox.IsFocused)
                this._waterbox.Focus();

            if (!string.IsNullOrEmpty(this._waterbox.Text) && !IsReadOnly)
                this._waterbox.ChangTimePartValue(selectIndex, CaretOrientation.Up);

            if (string.IsNullOrEmpty(this._waterbox.Text))
                this.SelectedTime = null;
        }

        private void UpDownBtn_ClickDownButton(object sender, RoutedEventArgs e)
        {
            int selectIndex = this._waterbox.CaretIndex;
            this._waterbox.IgnoreFocus();
            if (!this._waterbox.IsFocused)
                this._waterbox.Focus();

            if (!string.IsNullOrEmpty(this._waterbox.Text) && !IsReadOnly)
                this._waterbox.ChangTimePartValue(selectIndex, CaretOrientation.Down);
        }

        private void OnTimeFormatChanged()
        {
            if (this._waterbox == null)
            {
                return;
            }

            string mask;
            string watermark;
            string timeStr;

            if (this.IsShowSecondField)
            {
                if (this.IsTwelveHourClock)
                {
                    timeStr = this.SelectedTime.HasValue ? this.GetTimeString() : string.Empty;
                    mask = CALBETOTimePickerConstants.WithSecondMask + " " +
                           ((this.SelectedTime.HasValue && this.SelectedTime.Value.Hours >= 12) ? CALBETOTimePickerConstants.PMExpression : "\\" + CALBETOTimePickerConstants.AMExpression);
                    watermark = CALBETOTimePickerConstants.WithSecondWatermark12 + " " + CALBETOTimePickerConstants.AMExpression;
                }
                else
                {
                    timeStr = this.SelectedTime.HasValue ? this.GetTimeString() : string.Empty;
                    mask = CALBETOTimePickerConstants.WithSecondMask;
                    watermark = CALBETOTimePickerConstants.WithSecondWatermark24;
                }
            }
            else if (this.IsTwelveHourClock)
            {
                timeStr = this.SelectedTime.HasValue ? this.GetTimeString() : string.Empty;
                mask = CALBETOTimePickerConstants.WithoutSecondMask + " " +
                       ((this.SelectedTime.HasValue && this.SelectedTime.Value.Hours >= 12) ? CALBETOTimePickerConstants.PMExpression : "\\" + CALBETOTimePickerConstants.AMExpression);
                watermark = CALBETOTimePickerConstants.WithoutSecondWatermark12 + " " + CALBETOTimePickerConstants.AMExpression;
            }
            else
            {
                timeStr = this.SelectedTime.HasValue ? this.GetTimeString() : string.Empty;
                mask = CALBETOTimePickerConstants.WithoutSecondMask;
                watermark = CALBETOTimePickerConstants.WithoutSecondWatermark24;
            }

            this._waterbox.Update(mask, watermark, timeStr);
        }

        private void ChangeWidth(bool oldValue, bool newValue)
        {
        }

        /// <summary>
        /// 将用户输入文本解析并转化为时间对象
        /// </summary>
        /// <param name="timeText"></param>
        private void ParseTextToTime(string timeText)
        {
            string amOrpm = _waterbox.GetDateTimeAMPMExpression(timeText);
            TimeSpan time;
            if (TimeSpan.TryParse(timeText, out time))
            {
                this.SelectedTime = time;
            }
            else if (TimeSpan.TryParse(_waterbox.RemoveAMPMFromDateTimeText(timeText), out time))
            {
                if (amOrpm == CALBETOTimePickerConstants.PMExpression)
                {
                    this.SelectedTime = time.Hours != 12 ? time.Add(new TimeSpan(12, 0, 0)) : time;
                    this.OnTimeFormatChanged();
                }
                else if (amOrpm == CALBETOTimePickerConstants.AMExpression)
                {
                    this.SelectedTime = time.Hours == 12 ? time.Subtract(new TimeSpan(12, 0, 0)) : time;
                    this.OnTimeFormatChanged();
                }
                else
                {
                    this.SelectedTime = time;
                    this._waterbox.Text = GetTimeString();
                }
            }
            else
                this.SelectedTime = null;
        }

        private string GetTimeString()
        {
            if (this.SelectedTime == null)
                return string.Empty;
            else
            {
                TimeSpan span = (TimeSpan)this.SelectedTime;
                int hour = span.Hours;
                string amOrPM = span.Hours >= 12 ? CALBETOTimePickerConstants.PMExpression : CALBETOTimePickerConstants.AMExpression;
                if (span.Hours == 0)
                    hour = 12;
                if (span.Hours > 12)
                    hour = hour - 12;
                if (!this.IsShowSecondField)
                {
                    if (!this.IsTwelveHourClock)
                        return String.Format("{0}:{1}", span.Hours.ToString("00"), span.Minutes.ToString("00"));
                    else
                        return String.Format("{0}:{1} {2}", hour.ToString("00"), span.Minutes.ToString("00"), amOrPM);
                }
                else
                {
                    if (!this.IsTwelveHourClock)
                        return String.Format("{0}:{1}:{2}", span.Hours.ToString("00"), span.Minutes.ToString("00"), span.Seconds.ToString("00"));
                    else
                        return String.Format("{0}:{1}:{2} {3}", hour.ToString("00"), span.Minutes.ToString("00"), span.Seconds.ToString("00"), amOrPM);
                }
            }
        }
        #endregion
    }
}
