/*
 * Property grid: shows the properties of SelectedObject grouped by category, each with an editor
 * chosen by its type (colours, numbers, enums, booleans, fonts, brushes, time spans, text), and
 * hides those that do not match the text in Filter. Browsable(false) properties are left out.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using QuariNex.Controls.Wpf.DataBinding;
using QuariNex.Controls.Wpf.Design;
using QuariNex.Controls.Wpf.EventArguments;
using QuariNex.Controls.Wpf.PropertyEditing.Filters;
using QuariNex.Controls.Wpf.ValueEditors;

namespace QuariNex.Controls.Wpf
{
    public class CALBETOPropertyGrid : Control
    {
        public static readonly DependencyProperty SelectedObjectProperty = DependencyProperty.Register("SelectedObject", typeof(object), typeof(CALBETOPropertyGrid),
            new FrameworkPropertyMetadata(null, (d, e) => ((CALBETOPropertyGrid)d).OnSelectedObjectChanged()));

        public static readonly DependencyProperty FilterProperty = DependencyProperty.Register("Filter", typeof(string), typeof(CALBETOPropertyGrid),
            new FrameworkPropertyMetadata(string.Empty, (d, e) => ((CALBETOPropertyGrid)d).ApplyFilter()));

        private static readonly DependencyPropertyKey CategoriesPropertyKey = DependencyProperty.RegisterReadOnly("Categories", typeof(ObservableList<CategoryItem>), typeof(CALBETOPropertyGrid), new PropertyMetadata(null));
        public static readonly DependencyProperty CategoriesProperty = CategoriesPropertyKey.DependencyProperty;

        public static readonly RoutedEvent PropertyValueChangedEvent = EventManager.RegisterRoutedEvent(
            "PropertyValueChanged", RoutingStrategy.Bubble, typeof(PropertyValueChangedEventHandler), typeof(CALBETOPropertyGrid));

        private static EditorResources _editorResources;

        static CALBETOPropertyGrid()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(CALBETOPropertyGrid), new FrameworkPropertyMetadata(typeof(CALBETOPropertyGrid)));
        }

        public event PropertyValueChangedEventHandler PropertyValueChanged
        {
            add { AddHandler(PropertyValueChangedEvent, value); }
            remove { RemoveHandler(PropertyValueChangedEvent, value); }
        }

        public object SelectedObject
        {
            get { return GetValue(SelectedObjectProperty); }
            set { SetValue(SelectedObjectProperty, value); }
        }

        public string Filter
        {
            get { return (string)GetValue(FilterProperty); }
            set { SetValue(FilterProperty, value); }
        }

        public ObservableList<CategoryItem> Categories
        {
            get { return (ObservableList<CategoryItem>)GetValue(CategoriesProperty); }
        }

        public virtual PropertyItem CreateProperty(PropertyDescriptor descriptor)
        {
            return descriptor.IsBrowsable ? new PropertyItem(this, SelectedObject, descriptor) : null;
        }

        public virtual CategoryItem CreateCategory(CategoryAttribute attribute)
        {
            return new CategoryItem(attribute ?? CategoryAttribute.Default);
        }

        public virtual PropertyValueEditor GetEditor(PropertyItem property)
        {
            if (_editorResources == null)
                _editorResources = new EditorResources();
            Type type = Nullable.GetUnderlyingType(property.PropertyType) ?? property.PropertyType;
            if (type == typeof(Color))
                return new ColorPropertyValueEditor();
            if (type == typeof(double))
                return new DoublePropertyValueEditor();
            if (type == typeof(TimeSpan))
                return new PropertyValueEditor(_editorResources.TimeSpanInlineEditorTemplate);
            if (type.IsEnum)
                return new PropertyValueEditor(_editorResources.DefaultEnumEditorTemplate);
            if (type == typeof(bool))
                return new PropertyValueEditor(_editorResources.DefaultBooleanEditorTemplate);
            if (type == typeof(FontFamily))
                return new PropertyValueEditor(_editorResources.DefaultFontFamilyEditorTemplate);
            if (typeof(Brush).IsAssignableFrom(type))
                return new PropertyValueEditor(_editorResources.DefaultBrushEditorTemplate);
            return new PropertyValueEditor(_editorResources.DefaultValueEditorTemplate);
        }

        internal void OnPropertyValueChanged(PropertyItem property, object oldValue)
        {
            RaiseEvent(new PropertyValueChangedEventArgs(PropertyValueChangedEvent, property, oldValue));
        }

        private void OnSelectedObjectChanged()
        {
            SetValue(CategoriesPropertyKey, SelectedObject == null ? null : new CategoryItemCollection(this, SelectedObject).Categories);
            ApplyFilter();
        }

        private void ApplyFilter()
        {
            if (Categories == null)
                return;
            var filter = string.IsNullOrEmpty(Filter) ? null : new PropertyFilter(Filter);
            foreach (CategoryItem category in Categories)
                category.ApplyFilter(filter);
        }
    }
}
