/*
 * Wraps a single Color in a dependency property so it can be bound. The constructor always sets
 * it, so the Black default only returns after ClearValue.
 */
using System.Windows;
using System.Windows.Media;

namespace QuariNex.Controls.Wpf
{
    public class ColorObject : DependencyObject
    {
        public static readonly DependencyProperty ColorValueProperty =
               DependencyProperty.Register("ColorValue", typeof(Color), typeof(ColorObject),
               new UIPropertyMetadata(Colors.Black));

        public Color ColorValue
        {
            get { return (Color)GetValue(ColorValueProperty); }
            set { SetValue(ColorValueProperty, value); }
        }

        public ColorObject(Color col)
        {
            ColorValue = col;
        }
    }
}
