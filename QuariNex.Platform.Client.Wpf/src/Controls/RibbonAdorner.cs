/*
 * Draws a translucent rectangle over the adorned element to dim it. It only shows once it has been
 * added to an adorner layer, and it is redrawn on each render pass.
 */
using System.Windows;
using System.Windows.Documents;
using System.Windows.Media;

namespace QuariNex.Platform.Client.Wpf.Controls
{
    /// <summary>
    /// This custom adorner is simply an alpha-blended rectangle.  It is used to render the effect of "dimming".
    /// </summary>
    public class RibbonAdorner : System.Windows.Documents.Adorner
    {
        public RibbonAdorner(UIElement element) : base(element)
        {
        }

        protected override void OnRender(DrawingContext drawingContext)
        {
            // The rectangle starts at the adorner's own origin and takes its actual size, so it
            // covers the whole adorned element as laid out.
            Rect rect = new Rect(0, 0, this.ActualWidth, ActualHeight);
            SolidColorBrush brush = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#7F000000"));
            // A transparent pen of zero width draws no outline, so only the fill shows.
            Pen penOutline = new Pen(Brushes.Transparent, .0);
            drawingContext.DrawRectangle(brush, penOutline, rect);
        }
    }
}
