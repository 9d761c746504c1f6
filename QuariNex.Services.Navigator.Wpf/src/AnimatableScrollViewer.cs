/*
 * Gives ScrollViewer a dependency property for its horizontal offset, so a storyboard or binding
 * can drive the scrolling. Each change is pushed to ScrollToHorizontalOffset.
 */
using System.Windows;
using System.Windows.Controls;

namespace QuariNex.Services.Navigator.Wpf
{
    public class AnimatableScrollViewer : ScrollViewer
    {
        public static readonly DependencyProperty ScrollHorizontalOffsetProperty =
            DependencyProperty.Register("ScrollHorizontalOffset", typeof(double), typeof(AnimatableScrollViewer), new PropertyMetadata(0.0, ScrollHorizontalOffsetChanged));

        public AnimatableScrollViewer()
        {
            // Scrolls by pixels rather than by item, so animated offsets move smoothly.
            this.CanContentScroll = false;
        }

        public double ScrollHorizontalOffset
        {
            get
            {
                return (double)GetValue(ScrollHorizontalOffsetProperty);
            }
            set
            {
                SetValue(ScrollHorizontalOffsetProperty, value);
            }
        }

        /// <summary>
        /// Works only one way: user scrolling does not update the property, which keeps the last
        /// value set.
        /// </summary>
        public static void ScrollHorizontalOffsetChanged(DependencyObject d, System.Windows.DependencyPropertyChangedEventArgs e)
        {
            var scrollViewer = d as AnimatableScrollViewer;
            scrollViewer.ScrollToHorizontalOffset((double)e.NewValue);
        }
    }
}
