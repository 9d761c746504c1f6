/*
 * Declares a SortPropertyName attached property, defaulting to an empty string, which can be set
 * on any DependencyObject from XAML or code through the static Get and Set accessors.
 */
using System.Windows;

namespace QuariNex.Controls.Wpf
{
    public class GridColumnHeaderBehavior : DependencyObject
    {
        public static readonly DependencyProperty SortPropertyNameProperty =
            DependencyProperty.RegisterAttached("SortPropertyName", typeof(string), typeof(GridColumnHeaderBehavior), new PropertyMetadata(string.Empty));

        public static string GetSortPropertyName(DependencyObject obj)
        {
            return (string)obj.GetValue(SortPropertyNameProperty);
        }

        public static void SetSortPropertyName(DependencyObject obj, string value)
        {
            obj.SetValue(SortPropertyNameProperty, value);
        }
    }
}
