/*
 * Shows a progress bar that loops on its own, driven by a Windows Forms timer. Each tick adds
 * SmallChange to Value and wraps back to Minimum once Maximum is reached. Interval and Enabled are
 * dependency properties whose callbacks push their values into the timer. Setting Interval also
 * starts the timer, unless Enabled has ever been set to false. The control reports null content,
 * so the error provider treats it as empty.
 */
using System;
using QuariNex.Controls.Wpf.Interfaces;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using QuariNex.Controls.Localization.Properties;
using Forms = System.Windows.Forms;

namespace QuariNex.Controls.Wpf
{
    /// <summary>
    /// Interaction logic for CALBETOProgressBar.xaml
    /// </summary>
    public partial class CALBETOProgressBar : ProgressBar, IRIBControl
    {
        #region DependencyProperties

        /// <summary>
        /// Timer period in milliseconds. The default 0 is never coerced, so it stays until a value
        /// is set, and any set value below 1 throws from CoerceInterval.
        /// </summary>
        public static DependencyProperty IntervalProperty = DependencyProperty.Register(
                  "Interval",
                  typeof(int),
                  typeof(CALBETOProgressBar),
                  new FrameworkPropertyMetadata(0, OnIntervalChanged, CoerceInterval)
            );


        public static DependencyProperty EnabledProperty = DependencyProperty.Register(
                  "Enabled",
                  typeof(bool),
                  typeof(CALBETOProgressBar),
                  new FrameworkPropertyMetadata(false, OnEnabledChaged, CoerceEnabled)
            );
        #endregion


        #region Constructor
        public CALBETOProgressBar()
        {
            InitializeComponent();
            Maximum = 100;
            Minimum = 0;
            // With the range 0 to 100 and a step of 0.1, a full sweep takes 1000 ticks.
            SmallChange = 0.1;
            ProgressBarTimer.Tick += new EventHandler(ProgressBarTimer_Tick);
            Loaded += (s, e) => ProgressBarTimer.Enabled = Enabled;
            Unloaded += (s, e) => ProgressBarTimer.Stop();
        }

        #endregion


        #region DependencyProperties functions

        private static void OnIntervalChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            CALBETOProgressBar calbetoProgressBar = (CALBETOProgressBar)d;
            // The new value goes straight to the timer; the auto-start below happens only while no
            // false has ever been assigned to Enabled.
            calbetoProgressBar.ProgressBarTimer.Interval = int.Parse(e.NewValue.ToString());
            if (!calbetoProgressBar.Enabled && !calbetoProgressBar._isEnabledSetFalseByCustomer)
            {
                calbetoProgressBar.Enabled = true;
            }

        }

        private static object CoerceInterval(DependencyObject d, object value)
        {
            int interval = (int)value;
            if (interval < 1)
            {
                throw new ArgumentException(QuariNex.Controls.Localization.Properties.Resources.ControlGallery_Wpf_ERR_CALBETOProgressBar_IntervalValidate);
            }
            return value;
        }

        public int Interval
        {
            get { return (int)GetValue(IntervalProperty); }
            set { SetValue(IntervalProperty, value); }
        }



        private static object CoerceEnabled(DependencyObject d, object value)
        {
            CALBETOProgressBar calbetoProgressBar = (CALBETOProgressBar)d;
            bool enabled = (bool)value;
            // Any false sets the flag, including the one the change callback assigns again, and
            // nothing resets it. From then on, changing Interval no longer restarts the bar.
            if (!enabled)
            {
                calbetoProgressBar._isEnabledSetFalseByCustomer = true;
            }

            return value;
        }

        private static void OnEnabledChaged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            CALBETOProgressBar calbetoProgressBar = (CALBETOProgressBar)d;

            bool value = (bool)e.NewValue;

            // Values set through bindings or SetValue skip the CLR setter, so assigning again
            // through the wrapper is what turns the timer on or off. The property keeps the same
            // value, so no second change callback fires.
            if (value)
            {


                calbetoProgressBar.Enabled = true;


            }

            if (!value)
            {
                calbetoProgressBar.Enabled = false;

            }
        }

        private bool _isEnabledSetFalseByCustomer = false;

        public bool Enabled
        {
            get { return (bool)GetValue(EnabledProperty); }
            set { SetValue(EnabledProperty, value);
                ProgressBarTimer.Enabled = value;

                // Enabling with the default Interval of 0 sets it to 1, which through
                // OnIntervalChanged gives the timer a 1 ms period.
                if (value && Interval == 0)
                {
                    Interval = 1;
                }
            }
        }
        #endregion


        #region Private Properties
        private Forms.Timer _progressBarTimer = new System.Windows.Forms.Timer();

        private Forms.Timer ProgressBarTimer
        {
            get { return _progressBarTimer; }
            set { _progressBarTimer = value; }
        }
        #endregion


        #region private method

        private void ProgressBarTimer_Tick(object sender, EventArgs e)
        {
            // RangeBase clamps Value to Maximum, so after enough steps it equals Maximum exactly
            // and the bar restarts from Minimum.
            Value += SmallChange;
            if (Value == Maximum)
            {
                Value = Minimum;
            }
        }

        #endregion


        #region IRIBControl

        /// <summary>
        /// 获取控件内容
        /// </summary>
        public object ControlContent
        {
            get { return null; }
        }

        /// <summary>
        /// 获取对应控件
        /// </summary>
        public Control CALBETOControl
        {
            get { return this; }
        }
        #endregion
    }
}
