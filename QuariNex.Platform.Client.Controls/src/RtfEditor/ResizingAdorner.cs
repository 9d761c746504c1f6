/*
 * Draws four small black handles on the corners of an element inside a RichTextBox and lets the
 * user drag them to resize that element at a fixed width-to-height ratio. Pressing a handle adds a
 * dashed rectangle over the adorner, captures the mouse on it and attaches the move handler for
 * that corner. Each move resizes the rectangle through ScaleWithFixedAspectRatio and arranges it
 * with the opposite corner held in place. Releasing the button copies the rectangle's size to the
 * element's Width and Height and removes the rectangle. After layout passes, a handle whose corner
 * lies outside the text box viewport is hidden.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Shapes;
using System.Windows.Media;
using System.Windows.Input;

namespace QuariNex.Platform.Client.Controls.RtfEditor
{
    public class ResizingAdorner : Adorner
    {
        #region Fields

        /// <summary>
        /// Handle size in device-independent units. ArrangeOverride insets the right and bottom
        /// handles by these amounts so every handle sits inside the element's bounds.
        /// </summary>
        private const double RESIZINGCORNER_RectWidth = 6;
        private const double RESIZINGCORNER_RectHeight = 6;

        private ContentControl _topLeft;
        private ContentControl _topRight;
        private ContentControl _bottomLeft;
        private ContentControl _bottomRight;

        /// <summary>
        /// Width divided by height of the element; it is set only in the constructor, so later
        /// resizes keep the first ratio.
        /// </summary>
        private double _aspectRatio = 1;

        private SolidColorBrush _backgroundBrush = Brushes.Black;

        private RichTextBox _parentControl;

        /// <summary>
        /// Holds the handles and, during a drag, the resizing rectangle. VisualChildrenCount and
        /// GetVisualChild expose this collection so WPF renders and hit-tests these children.
        /// </summary>
        private VisualCollection _visualChildren;

        private Rectangle _resizingRect;
        #endregion

        public ResizingAdorner(UIElement adornedElement, RichTextBox parent)
            : base(adornedElement)
        {
            _visualChildren = new VisualCollection(this);

            _parentControl = parent;

            var renderSize = AdornedElement.RenderSize;
            // A zero height would make the ratio infinite or NaN, so a near-zero height falls back
            // to 1, which means square scaling.
            if (Math.Abs(renderSize.Height) > 0.0001)
            {
                _aspectRatio = AdornedElement.RenderSize.Width / AdornedElement.RenderSize.Height;
            }
            else
            {
                _aspectRatio = 1;
            }

            // Each cursor matches its drag axis: top-left and bottom-right move along the NW–SE
            // diagonal, the other two along NE–SW.
            BuildAdornerCorner(ref _topLeft, Cursors.SizeNWSE);
            BuildAdornerCorner(ref _topRight, Cursors.SizeNESW);
            BuildAdornerCorner(ref _bottomLeft, Cursors.SizeNESW);
            BuildAdornerCorner(ref _bottomRight, Cursors.SizeNWSE);

            _bottomLeft.PreviewMouseLeftButtonDown += OnBottomLeftPreviewMouseLeftButtonDown;
            _bottomRight.PreviewMouseLeftButtonDown += OnBottomRightPreviewMouseLeftButtonDown;
            _topLeft.PreviewMouseLeftButtonDown += OnTopLeftPreviewMouseLeftButtonDown;
            _topRight.PreviewMouseLeftButtonDown += OnTopRightPreviewMouseLeftButtonDown;

            // LayoutUpdated fires after layout passes anywhere in the application, so handle
            // visibility is rechecked when the text box scrolls or reflows.
            LayoutUpdated += OnLayoutUpdated;
        }

        private void OnLayoutUpdated(object sender, EventArgs e)
        {
            // PointToScreen needs both elements to be connected to a presentation source. If
            // either is detached, the method returns early and the handles keep their last
            // visibility.
            if (!CheckPresentationSourceAccess(AdornedElement) ||
                !CheckPresentationSourceAccess(_parentControl))
            {
                return;
            }

            // Screen positions are in device pixels. TransformFromDevice converts them to
            // device-independent units so they can be compared with RenderSize and the viewport
            // size; at 150% scaling, for example, a screen offset of 300 becomes 200.
            var fromDevice = PresentationSource.FromVisual(_parentControl).CompositionTarget.TransformFromDevice;
            var adornedElementPosition = fromDevice.Transform(AdornedElement.PointToScreen(new Point(0, 0)));
            var adornedElementSize = new Rect(adornedElementPosition.X, adornedElementPosition.Y,
                AdornedElement.RenderSize.Width, AdornedElement.RenderSize.Height);

            var parentPosition = fromDevice.Transform(_parentControl.PointToScreen(new Point(0, 0)));
            // Viewport width and height are used, so the region is the visible scroll area
            // measured from the control's top-left corner.
            var parentRect = new Rect(parentPosition.X, parentPosition.Y,
                _parentControl.ViewportWidth, _parentControl.ViewportHeight);

            // A handle is shown only while its corner lies inside that region, so an image
            // scrolled partly out of view loses the handles on its hidden side.
            _topLeft.Visibility = parentRect.Contains(adornedElementSize.TopLeft)
                ? Visibility.Visible : Visibility.Collapsed;

            _topRight.Visibility = parentRect.Contains(adornedElementSize.TopRight)
                ? Visibility.Visible : Visibility.Collapsed;

            _bottomLeft.Visibility = parentRect.Contains(adornedElementSize.BottomLeft)
                ? Visibility.Visible : Visibility.Collapsed;

            _bottomRight.Visibility = parentRect.Contains(adornedElementSize.BottomRight)
                ? Visibility.Visible : Visibility.Collapsed;
        }



        #region Resizing Handlers

        private void OnBottomLeftPreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // The dashed rectangle starts at the adorner's full size. Capturing the mouse on it
            // keeps move and button-up events coming to it even when the pointer leaves it.
            BuildResizingRetangle(new Rect(0, 0, this.RenderSize.Width, this.RenderSize.Height));

            _resizingRect.PreviewMouseMove += OnResizingRectPreviewMouseMoveBL;

            _resizingRect.CaptureMouse();
        }

        private void OnBottomRightPreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            BuildResizingRetangle(new Rect(0, 0, this.RenderSize.Width, this.RenderSize.Height));

            _resizingRect.PreviewMouseMove += OnResizingRectPreviewMouseMoveBR;

            _resizingRect.CaptureMouse();
        }

        private void OnTopLeftPreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            BuildResizingRetangle(new Rect(0, 0, this.RenderSize.Width, this.RenderSize.Height));

            _resizingRect.PreviewMouseMove += OnResizingRectPreviewMouseMoveTL;

            _resizingRect.CaptureMouse();
        }

        private void OnTopRightPreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            BuildResizingRetangle(new Rect(0, 0, this.RenderSize.Width, this.RenderSize.Height));

            _resizingRect.PreviewMouseMove += OnResizingRectPreviewMouseMoveTR;

            _resizingRect.CaptureMouse();
        }

        /// <summary>
        /// Bottom-left holds the top-right corner: height is the pointer's Y and width is the
        /// distance from the pointer to the right edge. With a 100-wide adorner and the pointer at
        /// (30, 50), width is 70 and height 50 before ratio scaling. The left edge is then placed
        /// at the element width minus the scaled width.
        /// </summary>
        private void OnResizingRectPreviewMouseMoveBL(object sender, MouseEventArgs e)
        {
            Point position = e.GetPosition(this);

            double newHeight = position.Y;
            double newWidth = this.RenderSize.Width - position.X; ;
            ScaleWithFixedAspectRatio(ref newHeight, ref newWidth);

            _resizingRect.Arrange(new Rect(AdornedElement.RenderSize.Width - newWidth, 0, newWidth, newHeight));
        }

        /// <summary>
        /// Bottom-right holds the top-left corner at the origin, so the pointer position is the new
        /// size directly.
        /// </summary>
        private void OnResizingRectPreviewMouseMoveBR(object sender, MouseEventArgs e)
        {
            Point position = e.GetPosition(this);

            double newHeight = position.Y;
            double newWidth = position.X;
            ScaleWithFixedAspectRatio(ref newHeight, ref newWidth);

            _resizingRect.Arrange(new Rect(0, 0, newWidth, newHeight));
        }

        /// <summary>
        /// Top-left holds the bottom-right corner, measuring both sizes from the pointer to the
        /// right and bottom edges.
        /// </summary>
        private void OnResizingRectPreviewMouseMoveTL(object sender, MouseEventArgs e)
        {
            Point position = e.GetPosition(this);

            double newHeight = this.RenderSize.Height - position.Y;
            double newWidth = this.RenderSize.Width - position.X;

            ScaleWithFixedAspectRatio(ref newHeight, ref newWidth);

            _resizingRect.Arrange(new Rect(AdornedElement.RenderSize.Width - newWidth,
                AdornedElement.RenderSize.Height - newHeight, newWidth, newHeight));
        }

        /// <summary>
        /// Top-right holds the bottom-left corner: width is the pointer's X and height is the
        /// distance from the pointer to the bottom edge.
        /// </summary>
        private void OnResizingRectPreviewMouseMoveTR(object sender, MouseEventArgs e)
        {
            Point position = e.GetPosition(this);

            double newHeight = this.RenderSize.Height - position.Y;
            double newWidth = position.X;
            ScaleWithFixedAspectRatio(ref newHeight, ref newWidth);

            _resizingRect.Arrange(new Rect(0,
                AdornedElement.RenderSize.Height - newHeight, newWidth, newHeight));
        }

        private void OnResizingRectPreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // The rectangle's actual size comes from the last Arrange call in a move handler, so
            // the element takes the size last shown by the dashed outline.
            FrameworkElement adornedElement = AdornedElement as FrameworkElement;
            if (adornedElement != null)
            {
                adornedElement.Width = _resizingRect.ActualWidth;
                adornedElement.Height = _resizingRect.ActualHeight;
            }

            // Capture is released and the rectangle removed; the next press on a handle builds a
            // new one.
            _resizingRect.ReleaseMouseCapture();

            _visualChildren.Remove(_resizingRect);
        }

        #endregion

        #region Helpers



        /// <summary>
        /// Handles are placed from the element's render size, not finalSize. For a 100 by 80
        /// element, the top-left handle sits at (0, 0) and the bottom-right one at (94, 74).
        /// </summary>
        protected override Size ArrangeOverride(Size finalSize)
        {
            double desiredWidth = AdornedElement.RenderSize.Width;
            double desiredHeight = AdornedElement.RenderSize.Height;

            _topLeft.Arrange(new Rect(0, 0, RESIZINGCORNER_RectWidth, RESIZINGCORNER_RectHeight));

            _topRight.Arrange(new Rect(desiredWidth - RESIZINGCORNER_RectWidth, 0, RESIZINGCORNER_RectWidth, RESIZINGCORNER_RectHeight));

            _bottomLeft.Arrange(new Rect(0, desiredHeight - RESIZINGCORNER_RectHeight, RESIZINGCORNER_RectWidth, RESIZINGCORNER_RectHeight));

            _bottomRight.Arrange(new Rect(desiredWidth - RESIZINGCORNER_RectWidth, desiredHeight - RESIZINGCORNER_RectHeight, RESIZINGCORNER_RectWidth, RESIZINGCORNER_RectHeight));

            return finalSize;
        }

        protected override Visual GetVisualChild(int index)
        {
            return _visualChildren[index];
        }

        protected override int VisualChildrenCount
        {
            get { return _visualChildren.Count; }
        }

        /// <summary>
        /// Creates a handle only while the field is still null, so a second call leaves the
        /// existing handle as it is. The ref parameter stores the new control in the caller's
        /// field.
        /// </summary>
        private void BuildAdornerCorner(ref ContentControl cornerRect, Cursor cursor)
        {
            if (cornerRect != null)
                return;

            cornerRect = new ContentControl();
            var r = new Rectangle();
            r.Fill = _backgroundBrush;
            cornerRect.Focusable = true;
            cornerRect.Visibility = Visibility.Visible;
            cornerRect.Cursor = cursor;
            cornerRect.Height = RESIZINGCORNER_RectHeight;
            cornerRect.Width = RESIZINGCORNER_RectWidth;
            cornerRect.Content = r;

            cornerRect.BorderBrush = Brushes.Transparent;
            cornerRect.Background = _backgroundBrush;
            _visualChildren.Add(cornerRect);
        }

        /// <summary>
        /// Each call creates a new rectangle, adds it as a visual child and arranges it to the
        /// given bounds at once, because ArrangeOverride positions only the handles.
        /// </summary>
        private void BuildResizingRetangle(Rect rect)
        {
            _resizingRect = new Rectangle();
            _resizingRect.Stroke = Brushes.Gray;
            _resizingRect.Fill = Brushes.Transparent;
            _resizingRect.StrokeDashArray = new DoubleCollection(new[] { 2.0, 2.0 });
            _resizingRect.Cursor = Cursors.Cross;

            _resizingRect.PreviewMouseLeftButtonUp += OnResizingRectPreviewMouseLeftButtonUp;

            _visualChildren.Add(_resizingRect);
            _resizingRect.Arrange(rect);
        }

        /// <summary>
        /// Both values are first raised to at least 12; then whichever side is too small for the
        /// ratio is grown to match the other. Example with ratio 2, height 50, width 70: 2 × 50 =
        /// 100 ≥ 70, so width becomes 100 and height stays 50.
        /// </summary>
        private void ScaleWithFixedAspectRatio(ref double height, ref double width)
        {
            height = Math.Max(height, 12);
            width = Math.Max(width, 12);

            if ((_aspectRatio * Math.Abs(height)) >= Math.Abs(width))
            {
                width = height * _aspectRatio;
            }
            else
            {
                height = width / _aspectRatio;
            }
        }

        /// <summary>
        /// Fixes an auto (NaN) Width or Height to the current rendered size and caps the element at
        /// its parent's actual size. Equals is used because NaN == NaN is false, while
        /// NaN.Equals(NaN) is true.
        /// </summary>
        private void EnforceAdornerElementSize(FrameworkElement adornedElement)
        {
            if (adornedElement.Width.Equals(double.NaN))
            {
                adornedElement.Width = adornedElement.RenderSize.Width;
            }

            if (adornedElement.Height.Equals(double.NaN))
            {
                adornedElement.Height = adornedElement.RenderSize.Height;
            }

            var parent = adornedElement.Parent as FrameworkElement;
            if (parent != null)
            {
                adornedElement.MaxHeight = parent.ActualHeight;
                adornedElement.MaxWidth = parent.ActualWidth;
            }
        }

        /// <summary>
        /// True when the object is connected to a presentation source, which PointToScreen needs.
        /// </summary>
        private bool CheckPresentationSourceAccess(DependencyObject dbObj)
        {
            var source = PresentationSource.FromDependencyObject(dbObj);
            return !(source == null);
        }

        #endregion
    }
}
