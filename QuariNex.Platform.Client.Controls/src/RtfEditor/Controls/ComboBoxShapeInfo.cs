/*
 * Pairs a label and a line width with a black horizontal Line drawn at that width, so a picker can
 * show each width as a drawn sample.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using System.Windows.Shapes;

namespace QuariNex.Platform.Client.Controls.RtfEditor.Controls
{
    public class ComboBoxShapeInfo
    {
        public ComboBoxShapeInfo(string strInfo, double dLineWidth)
        {
            this.WidthInfo = strInfo;
            this.LineWidth = dLineWidth;
            this.Shape = new Line();
            this.Shape.Stroke = Brushes.Black;
            this.Shape.X1 = 1;
            this.Shape.X2 = 80;
            this.Shape.Y1 = 1;
            this.Shape.Y2 = 1;
            this.Shape.HorizontalAlignment = HorizontalAlignment.Left;
            this.Shape.VerticalAlignment = VerticalAlignment.Center;
            this.Shape.StrokeThickness = dLineWidth;
        }

        public string WidthInfo { get; set; }

        public Line Shape { get; set; }

        public double LineWidth { get; set; }
    }
}
