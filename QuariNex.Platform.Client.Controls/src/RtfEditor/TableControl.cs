/*
 * Names the table border styles and adds a Clone extension that builds a new Rectangle from an
 * existing one.
 */
using System.Windows;
using System.Windows.Shapes;

namespace QuariNex.Platform.Client.Controls.RtfEditor
{
    public enum TableType
    {
        Undefined,
        NoneBorder,
        BoxBorder,
        FullBorder
    }
}

namespace QuariNex.Platform.Client.Controls.RtfEditor.Controls
{
    public static class Extensions
    {
        /// <summary>
        /// Only margin, size, fill, stroke and stroke thickness carry over; every other property,
        /// such as alignment or corner radius, keeps its default on the copy.
        /// </summary>
        public static Rectangle Clone(this Rectangle rectVal)
        {
            return new Rectangle()
            {
                Margin = rectVal.Margin,
                Width = rectVal.Width,
                Height = rectVal.Height,
                Fill = rectVal.Fill,
                Stroke = rectVal.Stroke,
                StrokeThickness = rectVal.StrokeThickness,
            };
        }
    }
}
