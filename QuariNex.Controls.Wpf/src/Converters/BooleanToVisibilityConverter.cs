using System.Windows;

namespace QuariNex.Controls.Wpf.Converters
{
    /// <summary>
    /// Converts a <code>System.Boolean</code> value to and from a <code>System.Windows.Visibility</code> value.
    /// </summary>
    public sealed class BooleanToVisibilityConverter : BooleanConverter<Visibility>
    {
        #region 构造方法
        /// <summary>
        /// Initializes a new instance of the
        /// <code>BooleanToVisibilityConverter</code> class.
        /// </summary>
        public BooleanToVisibilityConverter()
            : base(Visibility.Visible, Visibility.Collapsed)
        {
        }
        #endregion
    }
}
