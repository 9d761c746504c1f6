/*
 * A busy indicator that lays nine dots out on a circle and, while it is visible, turns their
 * canvas 36 degrees every 75 ms. The DISABLE_ANIMATION environment variable is read once per
 * process, on the first construction, and the result is kept in a static. When the value is "1",
 * "True" or "true", the control collapses its layout root and never creates a timer. Loaded places
 * the dots, IsVisibleChanged starts or stops the timer, and Unloaded stops it. Start and Stop must
 * alternate, because each one adds or removes the Tick handler.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Threading;

namespace QuariNex.Controls.Wpf
{
    /// <summary>
    /// Interaction logic for CALBETOWaitCursor.xaml
    /// </summary>
    public partial class CALBETOWaitCursor : UserControl
    {
        #region private

        readonly DispatcherTimer animationTimer;

        /// <summary>
        /// Null means the variable has not been read yet; the value is shared by every instance in
        /// the process.
        /// </summary>
        static bool? disableAnimation;

        #endregion

        #region Constructors

        public CALBETOWaitCursor()
        {
            InitializeComponent();

            if (!disableAnimation.HasValue)
            {
                // Set to false before the read, so a missing variable or any other value, such as
                // "TRUE" or "yes", leaves the animation on.
                disableAnimation = false;

                string envVarDisableAnimation = Environment.GetEnvironmentVariable("DISABLE_ANIMATION");
                if (!string.IsNullOrEmpty(envVarDisableAnimation))
                {
                    switch (envVarDisableAnimation)
                    {
                        case "1":
                        case "True":
                        case "true":
                            disableAnimation = true;
                            break;
                    }
                }
            }
            
            if (!disableAnimation.Value)
            {
                // The timer is created only when animation is on, so every other member checks the
                // flag before it touches the timer.
                animationTimer = new DispatcherTimer(DispatcherPriority.ContextIdle, Dispatcher) { Interval = new TimeSpan(0, 0, 0, 0, 75) };
            }
            else
            {
                LayoutRoot.Visibility = Visibility.Collapsed;
            }
        }

        #endregion

        #region member functions

        void Start()
        {
            animationTimer.Tick += HandleAnimationTick;
            animationTimer.Start();
        }

        void Stop()
        {
            animationTimer.Stop();
            animationTimer.Tick -= HandleAnimationTick;
        }

        void HandleAnimationTick(object sender, EventArgs e)
        {
            // Ten ticks of 36 degrees make one full turn, which at 75 ms per tick is 750 ms per
            // revolution; the modulo keeps the angle in 0 to 324.
            SpinnerRotate.Angle = (SpinnerRotate.Angle + 36) % 360;
        }

        void HandleLoaded(object sender, RoutedEventArgs e)
        {
            if (!disableAnimation.Value)
            {
                const double offset = Math.PI;
                // The step of 2π/10 gives 36-degree slots, and nine dots fill nine of the ten
                // slots, which leaves one gap in the ring.
                const double step = Math.PI * 2 / 10.0;

                SetPosition(Dot0, offset, 0, step);
                SetPosition(Dot1, offset, 1, step);
                SetPosition(Dot2, offset, 2, step);
                SetPosition(Dot3, offset, 3, step);
                SetPosition(Dot4, offset, 4, step);
                SetPosition(Dot5, offset, 5, step);
                SetPosition(Dot6, offset, 6, step);
                SetPosition(Dot7, offset, 7, step);
                SetPosition(Dot8, offset, 8, step);
            }
        }

        void SetPosition(System.Windows.Shapes.Ellipse ellipse, double offset, double posOffSet, double step)
        {
            // The circle has radius 50 around (50, 50), and the values set the dot's top-left
            // corner; with offset π, Dot0 gets Left 50 + sin(π)·50 = 50 and Top 50 + cos(π)·50 =
            // 0, and Dot1 gets about Left 20.6 and Top 9.5.
            ellipse.SetValue(Canvas.LeftProperty, 50.0 + Math.Sin(offset + posOffSet * step) * 50.0);
            ellipse.SetValue(Canvas.TopProperty, 50.0 + Math.Cos(offset + posOffSet * step) * 50.0);
        }

        void HandleUnloaded(object sender, RoutedEventArgs e)
        {
            if (!disableAnimation.Value)
            {
                // Stopping here keeps the timer from ticking on a control that has left the tree.
                Stop();
            }
        }

        void HandleVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (!disableAnimation.Value)
            {
                // Becoming visible starts the spin and becoming hidden stops it, so a hidden
                // indicator costs no timer ticks.
                var isVisible = (bool)e.NewValue;

                if (isVisible)
                {
                    Start();
                }
                else
                {
                    Stop();
                }
            }
        }

        #endregion
    }
}
