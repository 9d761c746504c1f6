/*
 * Pairs a display name with a colour and a solid brush built from that colour, and shows as its
 * name in text.
 */
using System.Windows.Media;

namespace QuariNex.Controls.Wpf.DataBinding
{
    public class NamedColor
    {
        public string Name { get; private set; }

        public Color Color { get; private set; }

        public Brush Brush { get; private set; }


        public NamedColor(string name, Color color)
        {
            this.Name = name;
            this.Color = color;
            // The brush is created once here and then shared by every reader.
            this.Brush = new SolidColorBrush(color);
        }

        public override string ToString()
        {

            // Lists that show the object as text display the name.
            return this.Name;
        }
    }
}
