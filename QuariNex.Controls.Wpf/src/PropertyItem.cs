/*
 * One property of the component a CALBETOPropertyGrid shows: its name, category, attributes and
 * value (read and written through its descriptor), the editor and type converter its services
 * give it, and whether it passes the grid's current text filter (by name or display name). A
 * value that cannot be converted or set is refused with the grid's localized message.
 */
using System;
using System.ComponentModel;
using QuariNex.Controls.Localization.Properties;
using QuariNex.Controls.Wpf.Design;
using QuariNex.Controls.Wpf.EventArguments;
using QuariNex.Controls.Wpf.PropertyEditing.Filters;
using QuariNex.Controls.Wpf.Services;

namespace QuariNex.Controls.Wpf
{
    public class PropertyItem : INotifyPropertyChanged, IPropertyFilterTarget
    {
        private readonly PropertyDescriptor _descriptor;
        /// <summary>
        /// Starts true so an item is shown before any filter has been applied.
        /// </summary>
        private bool _matchesFilter = true;
        /// <summary>
        /// Cache for the editor, filled lazily from the editor service on first read.
        /// </summary>
        private object _editor;
        private readonly IValueEditorService _editorService;
        private readonly ITypeConverterService _converterService;

        public PropertyItem(object component, PropertyDescriptor descriptor, IValueEditorService editorService, ITypeConverterService converterService)
        {
            _editorService = editorService;
            _converterService = converterService;
            Component = component;
            _descriptor = descriptor;
            // PropertyValue exists before the value-changed subscription, so OnValueChanged can
            // always forward to it.
            PropertyValue = new PropertyItemValue(this);
            // Changes made to the component by any path, not only through Value, raise
            // PropertyChanged("Value") and refresh PropertyValue's bindings.
            descriptor.AddValueChanged(component, (s, e) => OnValueChanged());
        }

        public event PropertyChangedEventHandler PropertyChanged;
        public event EventHandler<PropertyFilterAppliedEventArgs> FilterApplied;
        /// <summary>Raised after Value was set, with the value it had before.</summary>
        internal event Action<PropertyItem, object> ValueSet;

        public object Component { get; private set; }
        public PropertyDescriptor Descriptor { get { return _descriptor; } }
        public string PropertyName { get { return _descriptor.Name; } }
        public string DisplayName { get { return _descriptor.DisplayName; } }
        public string CategoryName { get { return _descriptor.Category; } }
        public string Description { get { return _descriptor.Description; } }
        public Type PropertyType { get { return _descriptor.PropertyType; } }
        public bool IsReadOnly { get { return _descriptor.IsReadOnly; } }
        public bool IsWritable { get { return !_descriptor.IsReadOnly; } }
        /// <summary>The values the property's type converter offers (enum members, cursors, ...).</summary>
        public System.Collections.ICollection StandardValues { get { return Converter.GetStandardValues(); } }
        /// <summary>
        /// A converter service, when given, decides the converter; otherwise the descriptor's own
        /// is used, and the lookup runs again on every access.
        /// </summary>
        public TypeConverter Converter { get { return _converterService == null ? _descriptor.Converter : _converterService.GetConverter(_descriptor); } }
        public AttributeCollection Attributes { get { return _descriptor.Attributes; } }
        public PropertyItemValue PropertyValue { get; private set; }

        public object Value
        {
            get { return _descriptor.GetValue(Component); }
            set
            {
                object old = Value;
                // Equality uses object.Equals, so a boxed 5 against a boxed 5 counts as unchanged;
                // the descriptor is not called and ValueSet is not raised.
                if (Equals(old, value))
                    return;
                try
                {
                    _descriptor.SetValue(Component, value);
                }
                catch (Exception e)
                {
                    // Any exception from the descriptor or the component's setter becomes an
                    // ArgumentException with the localized message, keeping the original as inner
                    // exception.
                    throw new ArgumentException(Resources.ControlsWpf_CALBETOPropertyGrid_ERR_ValueSetFailed, e);
                }
                // Raised only after a successful set; the PropertyChanged notification comes
                // separately, from the descriptor's value-changed callback.
                if (ValueSet != null)
                    ValueSet(this, old);
            }
        }

        public PropertyValueEditor PropertyValueEditor
        {
            get
            {
                // When the service returns null, nothing is cached and the next read asks again.
                if (_editor == null && _editorService != null)
                    _editor = _editorService.GetEditor(this);
                return (PropertyValueEditor)_editor;
            }
            set
            {
                // Setting null makes the next read ask the service again, if there is one; the
                // notification lets bound templates switch editors.
                _editor = value;
                OnPropertyChanged("PropertyValueEditor");
            }
        }

        public bool MatchesFilter
        {
            get { return _matchesFilter; }
            private set
            {
                if (_matchesFilter == value)
                    return;
                _matchesFilter = value;
                OnPropertyChanged("MatchesFilter");
            }
        }

        public T GetAttribute<T>() where T : Attribute
        {
            // AttributeCollection's indexer falls back to the attribute type's static Default
            // field when the property lacks the attribute, and gives null only when neither
            // exists.
            return (T)Attributes[typeof(T)];
        }

        public void ApplyFilter(PropertyFilter filter)
        {
            // A null filter makes every item match; FilterApplied is raised on each call even when
            // MatchesFilter did not change.
            MatchesFilter = filter == null || filter.Match(this);
            if (FilterApplied != null)
                FilterApplied(this, new PropertyFilterAppliedEventArgs(filter));
        }

        public bool MatchesPredicate(PropertyFilterPredicate predicate)
        {
            return predicate.Match(PropertyName) || predicate.Match(DisplayName);
        }

        private void OnValueChanged()
        {
            OnPropertyChanged("Value");
            PropertyValue.OnValueChanged();
        }

        protected virtual void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }

    /// <summary>
    /// The value of a property item as its editors bind it: the value itself and its text form,
    /// converted with the property's type converter; a text the converter cannot read is refused.
    /// </summary>
    public class PropertyItemValue : INotifyPropertyChanged
    {
        public PropertyItemValue(PropertyItem parentProperty)
        {
            ParentProperty = parentProperty;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public PropertyItem ParentProperty { get; private set; }

        public object Value
        {
            get { return ParentProperty.Value; }
            set { ParentProperty.Value = value; }
        }

        public string StringValue
        {
            get
            {
                object value = Value;
                // A null value shows as an empty string instead of going through the converter.
                return value == null ? string.Empty : ParentProperty.Converter.ConvertToString(value);
            }
            set
            {
                object converted;
                try
                {
                    // String properties store the text verbatim; any other type is parsed by the
                    // property's converter, so "12" becomes 12 for an int.
                    converted = ParentProperty.PropertyType == typeof(string) ? value : ParentProperty.Converter.ConvertFromString(value);
                }
                catch (Exception e)
                {
                    // The rejected text is put into the message; the property is left unchanged
                    // because conversion fails before Value is set.
                    throw new ArgumentException(string.Format(Resources.ControlsWpf_CALBETOPropertyGrid_ERR_CannotCreateValueFromString, value), e);
                }
                Value = converted;
            }
        }

        internal void OnValueChanged()
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs("Value"));
                // StringValue is derived from Value, so both names are raised together.
                PropertyChanged(this, new PropertyChangedEventArgs("StringValue"));
            }
        }
    }
}
