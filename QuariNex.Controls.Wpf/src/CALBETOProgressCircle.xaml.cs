/*
 * Busy indicator that highlights the shapes of a panel one after another by running a color
 * animation on each in turn. All instances share static state: one 250 ms timer, a set of active
 * panels, a map from each panel to the index of its last highlighted shape, and the brush and
 * animation taken from the first instance's resources. A panel joins the rotation when it becomes
 * visible and leaves it when hidden, and the timer stops once no panel is left. The
 * DISABLE_ANIMATION environment variable, read once, can switch the rotation off.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Shapes;
using System.Windows.Threading;

namespace QuariNex.Controls.Wpf
{
    public partial class CALBETOProgressCircle : UserControl, INotifyPropertyChanged
    {
        #region Assign Color
        public double Radius
        {
            get { return _radius; }
            set
            {
                _radius = value;

                NotifyPropertyChanged("Radius");
            }

        }

        public double EllipseWidth
        {
            get { return _width; }
            set
            {
                _width = value;
                NotifyPropertyChanged("EllipseWidth");
            }
        }
        #endregion
        public double Scale
        {
            get { return (double)GetValue(ScaleProperty); }
            set
            {
                SetValue(ScaleProperty, value);
                // The size is rescaled in OnScaleChanged, relative to the previous Scale.
            }
        }

        private static void OnScaleChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            CALBETOProgressCircle circle = (CALBETOProgressCircle)d;
            double factor = (double)e.NewValue / (double)e.OldValue;
            circle.Radius *= factor;
            circle.EllipseWidth *= factor;
        }

        public static readonly DependencyProperty ScaleProperty =
            DependencyProperty.Register("Scale", typeof(double), typeof(CALBETOProgressCircle), new UIPropertyMetadata(1d, OnScaleChanged));

        /// <summary>
        /// A value of -1 means the panel has just started, so the first tick highlights child 0.
        /// </summary>
        private static Dictionary<ProgressPanel, int> currentAnimatingCircles = new Dictionary<ProgressPanel, int>();
        private static HashSet<ProgressPanel> panels = new HashSet<ProgressPanel>();
        private static ColorAnimation animation;
        private static Brush brush;
        private double _radius = 12;
        private double _width = 8;
        private static DispatcherTimer timer;
        /// <summary>
        /// Null until the first constructor reads the environment; after that it is shared by every
        /// instance.
        /// </summary>
        private static bool? disableAnimation;

        public event PropertyChangedEventHandler PropertyChanged;

        public CALBETOProgressCircle()
        {
            this.InitializeComponent();

            if (disableAnimation == null)
            {
                string disable = System.Environment.GetEnvironmentVariable("DISABLE_ANIMATION");
                disableAnimation = false;

                if (!string.IsNullOrEmpty(disable))
                {
                    // Only "1", "True" or "true" disable animation; any other value, such as
                    // "TRUE" or "0", leaves it on.
                    switch (disable)
                    {
                        case "1":
                        case "True":
                        case "true":
                            disableAnimation = true;
                            break;
                        default:
                            break;
                    }
                }
            }
        }

        private static DispatcherTimer Timer
        {
            get
            {
                if (timer == null)
                {
                    timer = new DispatcherTimer();
                    timer.Interval = TimeSpan.FromMilliseconds(250);

                    // The handler is static because one timer drives all panels of all instances.
                    timer.Tick += new System.EventHandler(Timer_Tick);
                }

                return timer;
            }
        }

        private void ProgressPanel_Loaded(object sender, RoutedEventArgs e)
        {
            ProgressPanel panel = sender as ProgressPanel;

            if (brush == null)
            {
                brush = Resources["brush"] as Brush;
            }

            // Each shape gets its own clone of the shared brush, so animating one shape's color
            // leaves the others unchanged. The loop stops at the first shape that already has a
            // fill, which keeps brushes from being replaced when the panel loads again. Every
            // child must be a Shape, or the cast in the loop throws.
            foreach (Shape ellipse in panel.Children)
            {
                if (ellipse.Fill != null)
                {
                    break;
                }
                ellipse.Fill = brush.Clone();
            }
        }

        private void Animate(ProgressPanel panel)
        {
            if (currentAnimatingCircles.ContainsKey(panel))
            {
                return;
            }

            if (animation == null)
            {
                animation = Resources["animation"] as ColorAnimation;
            }

            panels.Add(panel);

            currentAnimatingCircles[panel] = -1;

            // Reading Timer creates the timer if needed, so the timer field used on the next line
            // is never null here.
            if (!Timer.IsEnabled)
            {
                timer.Start();
            }
        }

        private static void Timer_Tick(object sender, EventArgs e)
        {
            foreach (ProgressPanel panel in panels)
            {
                int index = currentAnimatingCircles[panel];
                index += 1;
                // Wraps the highlight around: with 8 children the index runs -1, 0, 1, …, 7, then
                // back to 0.
                if (index >= panel.Children.Count)
                {
                    index = 0;
                }

                currentAnimatingCircles[panel] = index;

                Shape ellipse = panel.Children[index] as Shape;
                SolidColorBrush brush = ellipse.Fill as SolidColorBrush;
                brush.BeginAnimation(SolidColorBrush.ColorProperty, animation);
            }
        }

        private void StopAnimating(ProgressPanel panel)
        {
            currentAnimatingCircles.Remove(panel);
            panels.Remove(panel);

            foreach (Shape ellipse in panel.Children)
            {
                if (ellipse.Fill != null)
                {
                    // Passing null removes the running color animation, so the brush returns to
                    // its base color.
                    ellipse.Fill.BeginAnimation(SolidColorBrush.ColorProperty, null);
                }
            }

            if (currentAnimatingCircles.Count == 0)
            {
                Timer.Stop();
            }
        }

        private void panel_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            ProgressPanel panel = sender as ProgressPanel;
            bool visible = (bool)e.NewValue;

            OnPanelVisibilityChanged(panel, visible);
        }

        private void OnPanelVisibilityChanged(ProgressPanel panel, bool visible)
        {
            if (!disableAnimation.Value)
            {
                if (visible)
                {
                    Animate(panel);
                }
                else
                {
                    StopAnimating(panel);
                }
            }
        }

        private void NotifyPropertyChanged(string str)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(str));
            }
        }
    }
}
