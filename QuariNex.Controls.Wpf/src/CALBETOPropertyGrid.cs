/*
 * Property grid: shows the properties of SelectedObject, and of the values of its
 * [FlatternHierarchy] properties, by category or alphabetically on the first two tabs of its
 * PropertyTabControl, and hides those that do not match the text in Filter. PropertyDisplayMode
 * keeps all properties, only dependency properties or only plain ones; Browsable(false) ones are
 * left out. As IValueEditorService it gives a property the editor its [Editor] attribute names,
 * else one for its type; as ITypeConverterService the converter its text is read and written
 * with. ShowExtendedEditorCommand opens a property's extended editor on a tab of its own, which
 * ClosePropertyTabCommand closes.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using QuariNex.Controls.Wpf.DataBinding;
using QuariNex.Controls.Wpf.Design;
using QuariNex.Controls.Wpf.EventArguments;
using QuariNex.Controls.Wpf.Metadata;
using QuariNex.Controls.Wpf.PropertyEditing.Filters;
using QuariNex.Controls.Wpf.Services;
using QuariNex.Controls.Wpf.TypeConverters;
using QuariNex.Controls.Wpf.ValueEditors;
using Res = QuariNex.Controls.Localization.Properties.Resources;

namespace QuariNex.Controls.Wpf
{
    /// <summary>
    /// The grid passes itself to each PropertyItem as both the editor service and the converter
    /// service, so overriding GetEditor or GetConverter changes how every property is edited and
    /// converted.
    /// </summary>
    public class CALBETOPropertyGrid : Control, IValueEditorService, ITypeConverterService
    {
        public static readonly RoutedUICommand ShowExtendedEditorCommand = new RoutedUICommand(Res.ControlsWpf_CALBETOPropertyGrid_TXT_ShowExtendedEditorCommand, "ShowExtendedEditor", typeof(CALBETOPropertyGrid));
        public static readonly RoutedUICommand ClosePropertyTabCommand = new RoutedUICommand(Res.ControlsWpf_CALBETOPropertyGrid_TXT_ClosePropertyTabCommand, "ClosePropertyTab", typeof(CALBETOPropertyGrid));

        public static readonly DependencyProperty SelectedObjectProperty = DependencyProperty.Register("SelectedObject", typeof(object), typeof(CALBETOPropertyGrid),
            new FrameworkPropertyMetadata(null, (d, e) => ((CALBETOPropertyGrid)d).OnSelectedObjectChanged()));

        /// <summary>
        /// A display mode change rebuilds all items, just as a new SelectedObject does, because
        /// CreateProperty reads the mode only while items are being created.
        /// </summary>
        public static readonly DependencyProperty PropertyDisplayModeProperty = DependencyProperty.Register("PropertyDisplayMode", typeof(PropertyDisplayModes), typeof(CALBETOPropertyGrid),
            new FrameworkPropertyMetadata(PropertyDisplayModes.All, (d, e) => ((CALBETOPropertyGrid)d).OnSelectedObjectChanged()));

        /// <summary>
        /// A Filter change does not rebuild anything: ApplyFilter only passes the new filter to the
        /// existing categories.
        /// </summary>
        public static readonly DependencyProperty FilterProperty = DependencyProperty.Register("Filter", typeof(string), typeof(CALBETOPropertyGrid),
            new FrameworkPropertyMetadata(string.Empty, (d, e) => ((CALBETOPropertyGrid)d).ApplyFilter()));

        /// <summary>
        /// Only OnSelectedObjectChanged sets this, through the private key, so outside code can
        /// read it but not replace it.
        /// </summary>
        private static readonly DependencyPropertyKey CategoriesPropertyKey = DependencyProperty.RegisterReadOnly("Categories", typeof(ObservableList<CategoryItem>), typeof(CALBETOPropertyGrid), new PropertyMetadata(null));
        public static readonly DependencyProperty CategoriesProperty = CategoriesPropertyKey.DependencyProperty;

        private static readonly DependencyPropertyKey PropertiesPropertyKey = DependencyProperty.RegisterReadOnly("Properties", typeof(ObservableList<PropertyItem>), typeof(CALBETOPropertyGrid), new PropertyMetadata(null));
        public static readonly DependencyProperty PropertiesProperty = PropertiesPropertyKey.DependencyProperty;

        public static readonly RoutedEvent PropertyValueChangedEvent = EventManager.RegisterRoutedEvent(
            "PropertyValueChanged", RoutingStrategy.Bubble, typeof(PropertyValueChangedEventHandler), typeof(CALBETOPropertyGrid));

        /// <summary>
        /// This is static, so all grids share one EditorResources, created on the first
        /// GetEditor(Type) call.
        /// </summary>
        private static EditorResources _editorResources;
        /// <summary>
        /// This stays null until OnApplyTemplate finds PART_Tabs, and ShowExtendedEditor does
        /// nothing while it is null.
        /// </summary>
        private PropertyTabControl _tabs;

        static CALBETOPropertyGrid()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(CALBETOPropertyGrid), new FrameworkPropertyMetadata(typeof(CALBETOPropertyGrid)));
        }

        public CALBETOPropertyGrid()
        {
            // The command parameter is expected to be a PropertyItemValue, and the extended editor
            // opens for the property that owns it.
            CommandBindings.Add(new CommandBinding(ShowExtendedEditorCommand, (s, e) => ShowExtendedEditor(((PropertyItemValue)e.Parameter).ParentProperty)));
            // The parameter is the tab to close, as created by ShowExtendedEditor.
            CommandBindings.Add(new CommandBinding(ClosePropertyTabCommand, (s, e) => _tabs.Items.Remove(e.Parameter)));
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

        public PropertyDisplayModes PropertyDisplayMode
        {
            get { return (PropertyDisplayModes)GetValue(PropertyDisplayModeProperty); }
            set { SetValue(PropertyDisplayModeProperty, value); }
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

        /// <summary>The shown properties in alphabetical order of their display names.</summary>
        public ObservableList<PropertyItem> Properties
        {
            get { return (ObservableList<PropertyItem>)GetValue(PropertiesProperty); }
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            // With as, a template without a PropertyTabControl named PART_Tabs leaves _tabs null
            // instead of throwing.
            _tabs = GetTemplateChild("PART_Tabs") as PropertyTabControl;
        }

        public virtual PropertyItem CreateProperty(PropertyDescriptor descriptor)
        {
            // A descriptor counts as a dependency property when DependencyPropertyDescriptor can
            // wrap it.
            bool isDependency = DependencyPropertyDescriptor.FromProperty(descriptor) != null;
            // Non-browsable properties are always skipped. In Dependency mode only dependency
            // properties remain, and any mode other than All and Dependency keeps only plain
            // properties. For example, in Dependency mode Width on a FrameworkElement gives true
            // == true and is kept.
            if (!descriptor.IsBrowsable || PropertyDisplayMode != PropertyDisplayModes.All && isDependency != (PropertyDisplayMode == PropertyDisplayModes.Dependency))
                return null;
            // The owner is the nested [FlatternHierarchy] value found by GetComponent, and falls
            // back to SelectedObject when no match is found.
            var property = new PropertyItem(GetComponent(SelectedObject, descriptor) ?? SelectedObject, descriptor, this, this);
            // Each value set on the item is raised again from the grid as a bubbling
            // PropertyValueChanged event that carries the old value.
            property.ValueSet += (item, oldValue) => RaiseEvent(new PropertyValueChangedEventArgs(PropertyValueChangedEvent, item, oldValue));
            return property;
        }

        public virtual CategoryItem CreateCategory(CategoryAttribute attribute)
        {
            // Properties with no category attribute share the default category.
            return new CategoryItem(attribute ?? CategoryAttribute.Default);
        }

        public virtual PropertyValueEditor GetEditor(PropertyItem propertyItem)
        {
            // An [Editor] attribute registered for PropertyValueEditor takes precedence, and
            // otherwise the editor is chosen by the property type.
            return (PropertyValueEditor)propertyItem.Descriptor.GetEditor(typeof(PropertyValueEditor)) ?? GetEditor(propertyItem.PropertyType);
        }

        public virtual PropertyValueEditor GetEditor(Type propertyType)
        {
            if (_editorResources == null)
                _editorResources = new EditorResources();
            // Nullable types are unwrapped first, so a double? property gets the same editor as a
            // double property.
            Type type = Nullable.GetUnderlyingType(propertyType) ?? propertyType;
            if (type == typeof(Color))
                return new ColorPropertyValueEditor();
            if (type == typeof(double))
                return new DoublePropertyValueEditor();
            if (type == typeof(TimeSpan))
                return new PropertyValueEditor(_editorResources.TimeSpanInlineEditorTemplate);
            // The checks run in order and the first match wins. FontStyle and FontStretch are not
            // enums but use the enum template, which matches the decorator converters returned by
            // GetConverter.
            if (type.IsEnum || type == typeof(FontStyle) || type == typeof(FontStretch))
                return new PropertyValueEditor(_editorResources.DefaultEnumEditorTemplate);
            if (type == typeof(bool))
                return new PropertyValueEditor(_editorResources.DefaultBooleanEditorTemplate);
            if (type == typeof(FontFamily))
                return new PropertyValueEditor(_editorResources.DefaultFontFamilyEditorTemplate);
            if (type == typeof(Cursor))
                return new PropertyValueEditor(_editorResources.DefaultCursorEditorTemplate);
            // IsAssignableFrom also matches derived brushes such as SolidColorBrush, and any type
            // not listed falls through to the default template.
            if (typeof(Brush).IsAssignableFrom(type))
                return new PropertyValueEditor(_editorResources.DefaultBrushEditorTemplate);
            return new PropertyValueEditor(_editorResources.DefaultValueEditorTemplate);
        }

        public virtual TypeConverter GetConverter(PropertyDescriptor property)
        {
            // Only these two types get a decorator converter, and every other property keeps the
            // descriptor's own Converter.
            if (property.PropertyType == typeof(FontStyle))
                return new FontStyleConverterDecorator();
            if (property.PropertyType == typeof(FontStretch))
                return new FontStretchConverterDecorator();
            return property.Converter;
        }

        /// <summary>
        /// The object a descriptor belongs to: the component itself, or the value of one of its
        /// [FlatternHierarchy] properties (searched in depth); null when none is of its type.
        /// </summary>
        private static object GetComponent(object component, PropertyDescriptor descriptor)
        {
            // The search ends at null or at the first object whose type fits the descriptor's
            // component type.
            if (component == null || descriptor.ComponentType.IsInstanceOfType(component))
                return component;
            foreach (PropertyDescriptor property in TypeDescriptor.GetProperties(component))
            {
                // Only [FlatternHierarchy] properties are searched, depth first, and the first
                // match in enumeration order wins. For example, if A has a flagged property
                // holding b of type Bt, a descriptor of Bt is not matched by A, so the search goes
                // into A's properties and returns b.
                object nested = property.Attributes[typeof(FlatternHierarchyAttribute)] == null ? null : GetComponent(property.GetValue(component), descriptor);
                if (nested != null)
                    return nested;
            }
            return null;
        }

        private void ShowExtendedEditor(PropertyItem property)
        {
            if (_tabs == null)
                return;
            var tab = new ExtendedPropertyEditorTab(property);
            // The new tab is also selected, so the extended editor shows at once.
            _tabs.Items.Add(tab);
            _tabs.SelectedItem = tab;
        }

        private void OnSelectedObjectChanged()
        {
            // A null SelectedObject clears both Categories and Properties.
            var collection = SelectedObject == null ? null : new CategoryItemCollection(this, SelectedObject);
            SetValue(CategoriesPropertyKey, collection == null ? null : collection.Categories);
            // Items are sorted by display name in the current culture before they are published as
            // Properties.
            if (collection != null)
                collection.Items.Sort((a, b) => string.Compare(a.DisplayName, b.DisplayName, StringComparison.CurrentCulture));
            SetValue(PropertiesPropertyKey, collection == null ? null : collection.Items);
            // The new items start unfiltered, so the current Filter is applied to them again.
            ApplyFilter();
        }

        private void ApplyFilter()
        {
            // With no selected object there is nothing to filter.
            if (Categories == null)
                return;
            // An empty or null Filter passes null to each category instead of a PropertyFilter.
            var filter = string.IsNullOrEmpty(Filter) ? null : new PropertyFilter(Filter);
            foreach (CategoryItem category in Categories)
                category.ApplyFilter(filter);
        }
    }
}
