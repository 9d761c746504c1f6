/*
 * A colour swatch button that drops down a CALBETOColorPicker. Color and ColorBrush are kept in
 * step (a null brush leaves Color as it is), and every change of Color raises ColorChanged.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Media;
using QuariNex.Controls.Wpf.EventArguments;

namespace QuariNex.Controls.Wpf
{
    public class DropDownColorPicker : UserControl
    {
        /// <summary>
        /// Color defaults to black and binds two-way by default; OnColorChanged keeps ColorBrush in
        /// step with it and raises ColorChanged.
        /// </summary>
        public static readonly DependencyProperty ColorProperty = DependencyProperty.Register("Color", typeof(Color), typeof(DropDownColorPicker),
            new FrameworkPropertyMetadata(Colors.Black, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnColorChanged));

        /// <summary>
        /// The brush starts as null. A default value runs no change callback, so the brush is first
        /// filled when Color changes or a brush is set.
        /// </summary>
        public static readonly DependencyProperty ColorBrushProperty = DependencyProperty.Register("ColorBrush", typeof(SolidColorBrush), typeof(DropDownColorPicker),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnColorBrushChanged));

        public static readonly RoutedEvent ColorChangedEvent = EventManager.RegisterRoutedEvent(
            "ColorChanged", RoutingStrategy.Bubble, typeof(ColorChangedEventHandler), typeof(DropDownColorPicker));

        public DropDownColorPicker()
        {
            var swatch = new Border { Width = 32, Height = 14, BorderBrush = Brushes.Gray, BorderThickness = new Thickness(1) };
            // Source = this binds to the control's own ColorBrush, whatever its DataContext is.
            swatch.SetBinding(Border.BackgroundProperty, new Binding("ColorBrush") { Source = this });
            var button = new ToggleButton { Content = swatch, Padding = new Thickness(2) };
            var picker = new CALBETOColorPicker { Width = 180, Margin = new Thickness(4) };
            // Picking a colour in the popup writes Color through this two-way binding, which runs
            // OnColorChanged.
            picker.SetBinding(CALBETOColorPicker.ColorProperty, new Binding("Color") { Source = this, Mode = BindingMode.TwoWay });
            var popup = new Popup { PlacementTarget = button, StaysOpen = false, Child = new Border { Background = Brushes.White, BorderBrush = Brushes.Gray, BorderThickness = new Thickness(1), Child = picker } };
            // The popup is open while the button is checked. With StaysOpen false, a click outside
            // closes it, and the two-way binding then unchecks the button.
            popup.SetBinding(Popup.IsOpenProperty, new Binding("IsChecked") { Source = button, Mode = BindingMode.TwoWay });
            var panel = new Grid();
            panel.Children.Add(button);
            panel.Children.Add(popup);
            Content = panel;
        }

        public event ColorChangedEventHandler ColorChanged
        {
            add { AddHandler(ColorChangedEvent, value); }
            remove { RemoveHandler(ColorChangedEvent, value); }
        }

        public Color Color
        {
            get { return (Color)GetValue(ColorProperty); }
            set { SetValue(ColorProperty, value); }
        }

        public SolidColorBrush ColorBrush
        {
            get { return (SolidColorBrush)GetValue(ColorBrushProperty); }
            set { SetValue(ColorBrushProperty, value); }
        }

        private static void OnColorChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var picker = (DropDownColorPicker)d;
            Color color = (Color)e.NewValue;
            // The brush is replaced only when its colour differs, and this ends the loop with
            // OnColorBrushChanged. Setting ColorBrush to a red brush sets Color to red, and this
            // check then finds the brush already red.
            if (picker.ColorBrush == null || picker.ColorBrush.Color != color)
                picker.ColorBrush = new SolidColorBrush(color);
            // Raised for every effective change of Color, including one that came from ColorBrush;
            // setting the same Color again runs no callback.
            picker.RaiseEvent(new ColorChangedEventArgs(ColorChangedEvent, color));
        }

        private static void OnColorBrushChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var brush = e.NewValue as SolidColorBrush;
            // A null brush is ignored, and Color keeps its value.
            if (brush != null)
                ((DropDownColorPicker)d).Color = brush.Color;
        }
    }
}
