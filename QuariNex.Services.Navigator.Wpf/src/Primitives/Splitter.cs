/*
 * A drag thumb that resizes the element set as its Container. Each drag delta is added to the
 * container's actual width, and the result is applied only while it stays between 80 and 800.
 */
using System.Windows;
using System.Windows.Controls.Primitives;
using System.Windows.Input;

namespace QuariNex.Services.Navigator.Wpf.Primitives
{
    class Splitter : Thumb
    {
        public static readonly DependencyProperty ContainerProperty =
            DependencyProperty.Register("Container", typeof(FrameworkElement), typeof(Splitter), new PropertyMetadata(null));

        public Splitter()
        {
            this.VerticalAlignment = VerticalAlignment.Stretch;
            this.HorizontalAlignment = HorizontalAlignment.Stretch;
            DragDelta += Split_DragDelta;
        }

        public FrameworkElement Container
        {
            get { return (FrameworkElement)GetValue(ContainerProperty); }
            set { SetValue(ContainerProperty, value); }
        }

        /// <summary>
        /// Example: a width of 790 dragged by +20 gives 810, which is rejected, so the width stays
        /// at 790 instead of being clamped to 800.
        /// </summary>
        private void Split_DragDelta(object sender, DragDeltaEventArgs e)
        {
            if (Container == null)
            {
                return;
            }

            var newWidth = Container.ActualWidth + e.HorizontalChange;
            if (Container != null && newWidth >= 80 && newWidth <= 800)
            {
                Container.Width = newWidth;
            }
        }

        /// <summary>
        /// The element's own cursor is set, so the resize arrow shows only while the pointer is
        /// over the splitter.
        /// </summary>
        protected override void OnMouseEnter(MouseEventArgs e)
        {
            this.Cursor = Cursors.SizeWE;
            base.OnMouseEnter(e);
        }

    }
}
