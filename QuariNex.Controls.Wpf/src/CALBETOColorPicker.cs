/*
 * Colour picker: red, green, blue and alpha sliders with a preview, bound to Color.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace QuariNex.Controls.Wpf
{
    public class CALBETOColorPicker : UserControl
    {
        public static readonly DependencyProperty ColorProperty =
            DependencyProperty.Register("Color", typeof(Color), typeof(CALBETOColorPicker),
            new FrameworkPropertyMetadata(Colors.Black, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnColorChanged));

        /// <summary>
        /// The index order A, R, G, B matches the labels and the argument order of Color.FromArgb.
        /// </summary>
        private readonly Slider[] _sliders = new Slider[4];
        private readonly Border _preview = new Border { Height = 24, Margin = new Thickness(2), BorderBrush = Brushes.Gray, BorderThickness = new Thickness(1) };
        /// <summary>
        /// Set while UpdateParts writes the sliders. Without it, setting the A slider would fire
        /// ValueChanged while R, G and B still held the old colour, and a mixed colour would be
        /// written back into Color.
        /// </summary>
        private bool _updating;

        public CALBETOColorPicker()
        {
            var panel = new StackPanel();
            string[] names = { "A", "R", "G", "B" };
            for (int i = 0; i < 4; i++)
            {
                var row = new DockPanel();
                row.Children.Add(new TextBlock { Text = names[i], Width = 16 });
                // Snapping to whole steps between 0 and 255 means the byte casts lose nothing.
                _sliders[i] = new Slider { Minimum = 0, Maximum = 255, IsSnapToTickEnabled = true, TickFrequency = 1 };
                // Any single slider change rebuilds the whole colour from all four sliders.
                _sliders[i].ValueChanged += (s, e) => { if (!_updating) Color = Color.FromArgb((byte)_sliders[0].Value, (byte)_sliders[1].Value, (byte)_sliders[2].Value, (byte)_sliders[3].Value); };
                row.Children.Add(_sliders[i]);
                panel.Children.Add(row);
            }
            panel.Children.Add(_preview);
            Content = panel;
            // Syncs the sliders and preview with the default colour, black, which gives A=255 and
            // R=G=B=0.
            UpdateParts();
        }

        public Color Color
        {
            get { return (Color)GetValue(ColorProperty); }
            set { SetValue(ColorProperty, value); }
        }

        /// <summary>
        /// Also runs when a slider sets Color. UpdateParts then writes back the same slider values
        /// and refreshes the preview.
        /// </summary>
        private static void OnColorChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var picker = (CALBETOColorPicker)d;
            picker.UpdateParts();
        }

        private void UpdateParts()
        {
            _updating = true;
            Color c = Color;
            _sliders[0].Value = c.A; _sliders[1].Value = c.R; _sliders[2].Value = c.G; _sliders[3].Value = c.B;
            _preview.Background = new SolidColorBrush(c);
            _updating = false;
        }
    }
}
