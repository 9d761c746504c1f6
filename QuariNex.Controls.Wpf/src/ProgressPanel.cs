/*
 * Panel that places its children evenly on a circle of the given Radius; CALBETOProgressCircle
 * highlights them one after another.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace QuariNex.Controls.Wpf
{
    /// <summary>
    /// Child i of n sits at angle 2πi/n clockwise from the top, so layout depends only on the child
    /// count and Radius; MeasureOverride reserves room for the largest child wherever it lands.
    /// </summary>
    public class ProgressPanel : Panel
    {
        /// <summary>
        /// Radius defaults to 12, and a change re-runs both measure and arrange because the desired
        /// size and every child position depend on it.
        /// </summary>
        public static readonly DependencyProperty RadiusProperty =
            DependencyProperty.Register("Radius", typeof(double), typeof(ProgressPanel),
            new FrameworkPropertyMetadata(12d, FrameworkPropertyMetadataOptions.AffectsMeasure | FrameworkPropertyMetadataOptions.AffectsArrange));

        public double Radius
        {
            get { return (double)GetValue(RadiusProperty); }
            set { SetValue(RadiusProperty, value); }
        }

        protected override Size MeasureOverride(Size availableSize)
        {
            double max = 0;
            foreach (UIElement child in InternalChildren)
            {
                child.Measure(availableSize);
                max = Math.Max(max, Math.Max(child.DesiredSize.Width, child.DesiredSize.Height));
            }
            // The panel asks for a square of the circle's diameter plus the largest child
            // dimension, so a child centred anywhere on the circle fits; with Radius 12 and 8×6
            // children this gives 32×32.
            return new Size(2 * Radius + max, 2 * Radius + max);
        }

        protected override Size ArrangeOverride(Size finalSize)
        {
            int count = InternalChildren.Count;
            for (int i = 0; i < count; i++)
            {
                UIElement child = InternalChildren[i];
                double angle = 2 * Math.PI * i / count;
                double x = finalSize.Width / 2 + Radius * Math.Sin(angle) - child.DesiredSize.Width / 2;
                // Screen y grows downward, hence minus cosine; with 4 children in 32×32, child 0
                // is centred at (16,4) and child 1 at (28,16), each offset by half its size so its
                // centre lies on the circle.
                double y = finalSize.Height / 2 - Radius * Math.Cos(angle) - child.DesiredSize.Height / 2;
                child.Arrange(new Rect(new Point(x, y), child.DesiredSize));
            }
            return finalSize;
        }
    }
}
