/*
 * Implements a two-handle range slider: a Canvas holds a line and two thumbs, and dragging a thumb
 * turns its pixel movement into a change of LeftValue or RightValue. Those dependency properties
 * are coerced so that Minimum <= LeftValue <= RightValue <= Maximum. Their change callbacks
 * reposition the thumbs and raise bubbling LeftValueChanged and RightValueChanged routed events.
 * Thumb placement is computed from the line's X1 and X2 coordinates and cached in two fields,
 * which the drag handler reads to decide whether a thumb has reached the line end or the other
 * thumb. Changing Minimum or Maximum re-coerces the dependent values in order and places both
 * thumbs again.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using QuariNex.Controls.Wpf.Interfaces;
using System.Windows.Controls.Primitives;

namespace QuariNex.Controls.Wpf
{
    /// <summary>
    /// Interaction logic for CALBETORangeSlider.xaml
    /// </summary>
    public partial class CALBETORangeSlider : UserControl
    {
        /// <summary>
        /// Bubbles, so a container can listen for LeftValueChanged from any slider inside it;
        /// handlers receive the old and new LeftValue.
        /// </summary>
        public static readonly RoutedEvent LeftValueChangedEvent =
            EventManager.RegisterRoutedEvent("LeftValueChanged", RoutingStrategy.Bubble,
                typeof(RoutedPropertyChangedEventHandler<double>), typeof(CALBETORangeSlider));
        public static readonly RoutedEvent RightValueChangedEvent =
            EventManager.RegisterRoutedEvent("RightValueChanged", RoutingStrategy.Bubble,
                typeof(RoutedPropertyChangedEventHandler<double>), typeof(CALBETORangeSlider));

        /// <summary>
        /// Lower bound of the range, default 0; IsValidDoubleValue rejects NaN and infinities, so
        /// setting one throws instead of being stored.
        /// </summary>
        public static readonly DependencyProperty MinimumProperty =
            DependencyProperty.Register(
                "Minimum", typeof(double), typeof(CALBETORangeSlider),
                new FrameworkPropertyMetadata(0.0d,
                    OnMinimumChanged),
                IsValidDoubleValue);

        /// <summary>
        /// Upper bound, default 10; CoerceMaximum lifts any value below Minimum up to Minimum, so
        /// the range is never negative.
        /// </summary>
        public static readonly DependencyProperty MaximumProperty =
            DependencyProperty.Register(
                "Maximum", typeof(double), typeof(CALBETORangeSlider),
                new FrameworkPropertyMetadata(10.0d,
                    OnMaximumChanged,
                    CoerceMaximum),
                IsValidDoubleValue);

        /// <summary>
        /// Lower selected value, default 0, clamped into Minimum..Maximum by
        /// ConstrainLeftValueToRange; its change callback also re-coerces RightValue.
        /// </summary>
        public static readonly DependencyProperty LeftValueProperty =
            DependencyProperty.Register(
                "LeftValue", typeof(double), typeof(CALBETORangeSlider),
                new FrameworkPropertyMetadata(0.0d,
                    OnLeftValueChanged,
                    ConstrainLeftValueToRange),
                IsValidDoubleValue);

        /// <summary>
        /// Upper selected value, default 10, clamped between the current LeftValue and Maximum.
        /// </summary>
        public static readonly DependencyProperty RightValueProperty =
            DependencyProperty.Register(
                "RightValue", typeof(double), typeof(CALBETORangeSlider),
                new FrameworkPropertyMetadata(10.0d,
                    OnRightValueChanged,
                    ConstrainRightValueToRange),
                IsValidDoubleValue);

        /// <summary>
        /// Private mirror of the left thumb's pixel position; its coercion adds ThumbOffset, so the
        /// stored value is ThumbOffset greater than the Canvas.Left applied to the thumb.
        /// </summary>
        private static readonly DependencyProperty LeftThumbVisualPositionProperty =
            DependencyProperty.Register(
                "LeftThumbVisualPosition", typeof(double), typeof(CALBETORangeSlider),
                new UIPropertyMetadata(0.0d,
                    LeftThumbVisualPositionChanged,
                    CoerceLeftThumbVisualPosition));

        /// <summary>
        /// Private mirror of the right thumb's pixel position, stored as given.
        /// </summary>
        private static readonly DependencyProperty RightThumbVisualPositionProperty =
            DependencyProperty.Register(
                "RightThumbVisualPosition", typeof(double), typeof(CALBETORangeSlider),
                new UIPropertyMetadata(0.0d));

        /// <summary>
        /// Pixel shift used for the left thumb: it is placed this far left of its value point, and
        /// the drag limits keep the two thumbs this far apart.
        /// </summary>
        private const double ThumbOffset = 10;

        private const string LeftThumb = "thumb_Left";
        private const string RightThumb = "thumb_Right";

        /// <summary>
        /// Canvas.Left values last applied to the thumbs; ArrangeLeftThumb and ArrangeRightThumb
        /// write them and OnDragDelta reads them as the starting point of a drag step.
        /// </summary>
        private double _leftThumbActualPosition;
        private double _rightThumbActualPosition;

        /// <summary>
        /// Number of decimals ValueFromDistance rounds to; it keeps its default 0 unless set, so
        /// drag steps move values by whole units.
        /// </summary>
        private int _decimals;

        public CALBETORangeSlider()
        {
            InitializeComponent();
        }

        private void CALBETORangeSlider_Loaded(object sender, RoutedEventArgs e)
        {
            // Setting the control as the DataContext of its content lets bindings inside it resolve
            // against its own properties; the thumbs' current Canvas.Left values then seed the position
            // cache before any drag.
            FrameworkElement root = Content as FrameworkElement;
            if (root != null) root.DataContext = this;

            _leftThumbActualPosition = Canvas.GetLeft(thumb_Left);
            _rightThumbActualPosition = Canvas.GetLeft(thumb_Right);
        }

        private void OnMouseEnter(object sender, MouseEventArgs e)
        {
            Cursor = Cursors.Hand;
        }

        private void OnMouseLeave(object sender, MouseEventArgs e)
        {
            Cursor = Cursors.Arrow;
        }

        /// <summary>
        /// Membebasan gerak Thumb/Slider.
        /// </summary>
        private void OnDragDelta(object sender, DragDeltaEventArgs e)
        {
            // Both thumbs share this handler, so the thumb's Name selects which value moves.
            Thumb thumb = sender as Thumb;

            double drag = 0.0;

            switch (thumb.Name)
            {
                case LeftThumb:
                    // Prospective pixel position of the left thumb after this drag step.
                    drag = _leftThumbActualPosition + e.HorizontalChange;

                    // Past the line's start, allowing for the left thumb's offset, the value snaps
                    // to Minimum instead of being stepped, so it cannot be dragged below the
                    // range.
                    if (drag < this.line_Main.X1 - ThumbOffset)
                    {
                        LeftValue = Minimum;
                    }
                    else if (drag < _rightThumbActualPosition - ThumbOffset)
                    {
                        // Within bounds the pixel change becomes a value change; e.g. with X1 0,
                        // X2 200, Minimum 0 and Maximum 10 a 25-pixel step is 25 / 20 = 1.25,
                        // rounded to 1.
                        LeftValue += ValueFromDistance(e.HorizontalChange);
                    }
                    else
                    {
                        // Reaching the right thumb makes both values equal.
                        LeftValue = RightValue;
                    }
                    break;

                case RightThumb:
                    drag = _rightThumbActualPosition + e.HorizontalChange;

                    // Past the line's end the value snaps to Maximum.
                    if (drag > this.line_Main.X2)
                    {
                        RightValue = Maximum;
                    }
                    else if (drag > _leftThumbActualPosition + ThumbOffset)
                    {
                        RightValue += ValueFromDistance(e.HorizontalChange);
                    }
                    else
                    {
                        // Reaching the left thumb collapses the range onto the left value.
                        RightValue = LeftValue;
                    }
                    break;
            }
        }

        #region LeftValueChanged

        /// <summary>
        /// Wraps the routed event so ordinary += and -= subscription adds and removes handlers on
        /// this element.
        /// </summary>
        public event RoutedPropertyChangedEventHandler<double> LeftValueChanged
        {
            add { AddHandler(LeftValueChangedEvent, value); }
            remove { RemoveHandler(LeftValueChangedEvent, value); }
        }

        #endregion LeftValueChanged

        #region RightValueChanged

        public event RoutedPropertyChangedEventHandler<double> RightValueChanged
        {
            add { AddHandler(RightValueChangedEvent, value); }
            remove { RemoveHandler(RightValueChangedEvent, value); }
        }

        #endregion RightValueChanged

        #region Properties

        #region Minimum

        public double Minimum
        {
            get { return (double)GetValue(MinimumProperty); }
            set { SetValue(MinimumProperty, value); }
        }

        private static void OnMinimumChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            CALBETORangeSlider slider = d as CALBETORangeSlider;
            // Maximum is re-coerced first so the clamps below use the updated bound; RightValue
            // comes after LeftValue because its lower limit is LeftValue.
            slider.CoerceValue(MaximumProperty);
            slider.CoerceValue(LeftValueProperty);
            slider.CoerceValue(RightValueProperty);

            // Thumbs are placed again even when the values did not change, since the same value
            // now maps to a different pixel.
            slider.ArrangeLeftThumb();
            slider.ArrangeRightThumb();
        }

        #endregion Minimum

        #region Maximum

        public double Maximum
        {
            get { return (double)GetValue(MaximumProperty); }
            set { SetValue(MaximumProperty, value); }
        }

        private static void OnMaximumChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            CALBETORangeSlider slider = d as CALBETORangeSlider;
            // LeftValue before RightValue, since RightValue is clamped against LeftValue.
            slider.CoerceValue(LeftValueProperty);
            slider.CoerceValue(RightValueProperty);

            slider.ArrangeLeftThumb();
            slider.ArrangeRightThumb();
        }

        /// <summary>
        /// Example: with Minimum 5, setting Maximum to 3 stores 5.
        /// </summary>
        private static Object CoerceMaximum(DependencyObject d, Object value)
        {
            CALBETORangeSlider slider = d as CALBETORangeSlider;
            double minimum = slider.Minimum;
            if ((double)value < minimum)
                return minimum;
            else
                return value;
        }

        #endregion Maximum

        #region LeftValue

        public double LeftValue
        {
            get { return (double)GetValue(LeftValueProperty); }
            set { SetValue(LeftValueProperty, value); }
        }

        private void OnLeftValueChanged(double oldValue, double newValue)
        {
            // Placing the thumb first updates the cached position before handlers of the event
            // run.
            ArrangeLeftThumb();

            RoutedPropertyChangedEventArgs<double> args =
                new RoutedPropertyChangedEventArgs<double>(oldValue, newValue);
            args.RoutedEvent = LeftValueChangedEvent;
            RaiseEvent(args);
        }

        private static void OnLeftValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            CALBETORangeSlider slider = d as CALBETORangeSlider;
            // A larger LeftValue may now exceed RightValue; re-coercing pushes RightValue up to
            // it, and that change raises RightValueChanged before LeftValueChanged is raised.
            slider.CoerceValue(RightValueProperty);
            slider.OnLeftValueChanged((double)e.OldValue, (double)e.NewValue);
        }

        private static Object ConstrainLeftValueToRange(DependencyObject d, Object value)
        {
            CALBETORangeSlider slider = d as CALBETORangeSlider;
            double v = (double)value;

            // Example: with a range of 0..10, 12 becomes 10 and -3 becomes 0; RightValue is not
            // consulted here.
            if (v > slider.Maximum)
                return slider.Maximum;
            else if (v < slider.Minimum)
                return slider.Minimum;
            else
                return value;
        }

        #endregion LeftValue

        #region RightValue

        public double RightValue
        {
            get { return (double)GetValue(RightValueProperty); }
            set { SetValue(RightValueProperty, value); }
        }

        private void OnRightValueChanged(double oldValue, double newValue)
        {
            ArrangeRightThumb();

            RoutedPropertyChangedEventArgs<double> args =
                new RoutedPropertyChangedEventArgs<double>(oldValue, newValue);

            args.RoutedEvent = RightValueChangedEvent;
            RaiseEvent(args);
        }

        private static void OnRightValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            CALBETORangeSlider slider = d as CALBETORangeSlider;
            slider.OnRightValueChanged((double)e.OldValue, (double)e.NewValue);
        }

        private static Object ConstrainRightValueToRange(DependencyObject d, Object value)
        {
            CALBETORangeSlider slider = d as CALBETORangeSlider;
            double v = (double)value;

            // The LeftValue check comes first, so it wins over Maximum; e.g. with LeftValue 4 and
            // Maximum 10, 2 becomes 4 and 15 becomes 10.
            if (v < slider.LeftValue)
                return slider.LeftValue;
            else if (v > slider.Maximum)
                return slider.Maximum;
            else
                return value;
        }

        #endregion RightValue

        #region Basic functions

        /// <summary>
        /// Validation callback shared by the public numeric properties; it accepts only finite
        /// numbers.
        /// </summary>
        private static bool IsValidDoubleValue(object value)
        {
            double d = (double)value;
            return (!(double.IsNaN(d) || double.IsInfinity(d)));
        }

        private double LeftThumbVisualPosition
        {
            get { return (double)GetValue(LeftThumbVisualPositionProperty); }
            set { SetValue(LeftThumbVisualPositionProperty, value); }
        }

        private static void LeftThumbVisualPositionChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) { }

        /// <summary>
        /// Example: a thumb Canvas.Left of -10 is stored as 0.
        /// </summary>
        private static Object CoerceLeftThumbVisualPosition(DependencyObject d, Object baseValue)
        {
            return ((double)baseValue + ThumbOffset);
        }

        private double RightThumbVisualPosition
        {
            get { return (double)GetValue(RightThumbVisualPositionProperty); }
            set { SetValue(RightThumbVisualPositionProperty, value); }
        }

        /// <summary>
        /// Converts a pixel distance to a value distance: the line length divided by the range
        /// gives pixels per unit, and the offset is divided by that and rounded to _decimals places
        /// with round-half-to-even. When Maximum equals Minimum and the line has positive length,
        /// the unit length is infinite and the result is 0.
        /// </summary>
        private double ValueFromDistance(double horizontalOffset)
        {
            double range = Math.Max(0, this.Maximum - this.Minimum);
            double unitLenght = (this.line_Main.X2 - this.line_Main.X1) / range;
            return Math.Round(horizontalOffset / unitLenght, _decimals);
        }

        /// <summary>
        /// Every layout pass recomputes both thumb positions from the current values and line
        /// coordinates before the base arrangement runs.
        /// </summary>
        protected override Size ArrangeOverride(Size arrangeBounds)
        {
            ArrangeLeftThumb();
            ArrangeRightThumb();

            return base.ArrangeOverride(arrangeBounds);
        }

        private void ArrangeLeftThumb()
        {
            // At Minimum the thumb is pinned to the line start shifted by ThumbOffset, without
            // using the range.
            if (this.LeftValue == this.Minimum)
            {
                _leftThumbActualPosition = this.line_Main.X1 - ThumbOffset;
            }
            else
            {
                double range = Math.Max(0, this.Maximum - this.Minimum);
                double lineLength = this.line_Main.X2 - this.line_Main.X1;

                // Proportional placement: with line length 200, range 0..10 and LeftValue 5 this
                // gives 200 * 5 / 10 - 10 = 90.
                _leftThumbActualPosition = lineLength * (this.LeftValue - this.Minimum) / range - ThumbOffset;
            }
            // The same value goes into the cache, the private mirror property and the thumb's
            // Canvas.Left.
            LeftThumbVisualPosition = _leftThumbActualPosition;

            Canvas.SetLeft(thumb_Left, _leftThumbActualPosition);
        }

        private void ArrangeRightThumb()
        {
            if (this.RightValue == this.Maximum)
            {
                // At Maximum the thumb sits exactly at the line end.
                _rightThumbActualPosition = this.line_Main.X2;
            }
            else
            {
                double range = Math.Max(0, this.Maximum - this.Minimum);
                double lineLength = this.line_Main.X2 - this.line_Main.X1;

                // Same mapping as for the left thumb but without the offset: RightValue 5 on a
                // 200-pixel line over 0..10 gives 100.
                _rightThumbActualPosition = lineLength * (this.RightValue - this.Minimum) / range;
            }
            RightThumbVisualPosition = _rightThumbActualPosition;

            Canvas.SetLeft(thumb_Right, _rightThumbActualPosition);
        }

        #endregion Basic functions

        #endregion Properties
    }
}
