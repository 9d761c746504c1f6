/*
 * Decorator that shows CursorElement in its adorner layer at the mouse position while the mouse
 * is over the decorated child, in place of the system cursor.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;

namespace QuariNex.Controls.Wpf
{
    public class ElementCursorDecorator : Decorator
    {
        public static readonly DependencyProperty CursorElementProperty =
            DependencyProperty.Register("CursorElement", typeof(UIElement), typeof(ElementCursorDecorator), new UIPropertyMetadata(null));

        private CursorAdorner _adorner;

        public UIElement CursorElement
        {
            get { return (UIElement)GetValue(CursorElementProperty); }
            set { SetValue(CursorElementProperty, value); }
        }

        protected override void OnMouseEnter(MouseEventArgs e)
        {
            base.OnMouseEnter(e);
            // Without an adorner layer above the decorator, or without a CursorElement, nothing is
            // shown and the system cursor stays.
            var layer = AdornerLayer.GetAdornerLayer(this);
            if (layer == null || CursorElement == null)
                return;
            // A new adorner is made on each mouse enter and removed on leave.
            _adorner = new CursorAdorner(this, CursorElement);
            layer.Add(_adorner);
            // Cursors.None hides the system cursor, so only CursorElement marks the mouse.
            Cursor = Cursors.None;
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (_adorner != null)
                _adorner.Offset = e.GetPosition(this);
        }

        protected override void OnMouseLeave(MouseEventArgs e)
        {
            base.OnMouseLeave(e);
            if (_adorner != null)
            {
                AdornerLayer.GetAdornerLayer(this).Remove(_adorner);
                _adorner = null;
            }
            // ClearValue, rather than a fixed cursor, brings back whatever Cursor the decorator
            // gets from styles or inheritance.
            ClearValue(CursorProperty);
        }
    }
}
