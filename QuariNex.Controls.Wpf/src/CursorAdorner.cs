/*
 * Draws a given UIElement as a cursor in the adorner layer above an ElementCursorDecorator and
 * places it at Offset. Setting Offset invalidates arrangement, and ArrangeOverride then puts the
 * element at that point with its desired size.
 */
using System.Windows;
using System.Windows.Documents;
using System.Windows.Media;

namespace QuariNex.Controls.Wpf
{
    /// <summary>
    /// 在装饰层中显示自定义光标元素
    /// </summary>
    internal sealed class CursorAdorner : Adorner
    {
        #region 构造函数
        public CursorAdorner(ElementCursorDecorator Owner, UIElement Cursor)
            : base(Owner)
        {
            _Cursor = Cursor;
            // Registering the element as a visual child lets it render and take part in layout;
            // the overrides below report it as the only child.
            this.AddVisualChild(_Cursor);
        }
        #endregion

        #region 属性
        /// <summary>
        /// 获取或设置光标的坐标
        /// </summary>
        public Point Offset
        {
            get
            {
                return _Offset;
            }
            set
            {
                _Offset = value;
                this.InvalidateArrange();
            }
        }
        #endregion

        /// <summary>
        /// 重写获取视觉子元素
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        protected override Visual GetVisualChild(int index)
        {
            // Any index returns the single cursor element, matching a child count of 1.
            return _Cursor;
        }
        /// <summary>
        /// 获取视觉子元素的数量
        /// </summary>
        protected override int VisualChildrenCount
        {
            get
            {
                return 1;
            }
        }

        /// <summary>
        /// 重写光标元素的布局
        /// </summary>
        /// <param name="finalSize"></param>
        /// <returns></returns>
        protected override System.Windows.Size ArrangeOverride(System.Windows.Size finalSize)
        {
            // The element is placed with the DesiredSize from its last measure pass, while the
            // adorner reports the whole final size as its own.
            _Cursor.Arrange(new Rect(Offset, _Cursor.DesiredSize));
            return finalSize;
        }

        #region 成员
        /// <summary>
        /// 光标
        /// </summary>
        private UIElement _Cursor = null;
        /// <summary>
        /// 光标的坐标
        /// </summary>
        private Point _Offset;
        #endregion
    }
}
