/*
 * Attached settings of a list view column: the width range it may be resized in, and whether it
 * fills the remaining width. A column with any of them set is a range column.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace QuariNex.Controls.Wpf
{
    public class GridColumnBehavior : DependencyObject
    {
        public static readonly DependencyProperty RangeMinWidthProperty =
            DependencyProperty.RegisterAttached("RangeMinWidth", typeof(double?), typeof(GridColumnBehavior), new PropertyMetadata(null));
        public static readonly DependencyProperty RangeMaxWidthProperty =
            DependencyProperty.RegisterAttached("RangeMaxWidth", typeof(double?), typeof(GridColumnBehavior), new PropertyMetadata(null));
        public static readonly DependencyProperty RangeIsFullColumnProperty =
            DependencyProperty.RegisterAttached("RangeIsFullColumn", typeof(bool?), typeof(GridColumnBehavior), new PropertyMetadata(null));

        public static double? GetRangeMinWidth(DependencyObject obj) { return (double?)obj.GetValue(RangeMinWidthProperty); }
        public static void SetRangeMinWidth(DependencyObject obj, double? value) { obj.SetValue(RangeMinWidthProperty, value); }
        public static double? GetRangeMaxWidth(DependencyObject obj) { return (double?)obj.GetValue(RangeMaxWidthProperty); }
        public static void SetRangeMaxWidth(DependencyObject obj, double? value) { obj.SetValue(RangeMaxWidthProperty, value); }
        public static bool? GetRangeIsFullColumn(DependencyObject obj) { return (bool?)obj.GetValue(RangeIsFullColumnProperty); }
        public static void SetRangeIsFullColumn(DependencyObject obj, bool? value) { obj.SetValue(RangeIsFullColumnProperty, value); }

        public static bool IsRangeColumn(GridViewColumn column)
        {
            return column != null && (GetRangeMinWidth(column).HasValue || GetRangeMaxWidth(column).HasValue || GetRangeIsFullColumn(column).HasValue);
        }

        /// <summary>The property path the column displays, taken from its DisplayMemberBinding.</summary>
        public static string RetrieveDisplayMemberPath(GridViewColumn column)
        {
            Binding binding = column.DisplayMemberBinding as Binding;
            return binding != null && binding.Path != null ? binding.Path.Path : null;
        }
    }
}
