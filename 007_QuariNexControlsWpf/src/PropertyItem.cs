/*
 * One property of the component a CALBETOPropertyGrid shows: its name, category, attributes and
 * value (read and written through its descriptor), the editor the grid chose for its type, and
 * whether it passes the grid's current text filter (by name or display name).
 */
using System;
using System.ComponentModel;
using QuariNex.Controls.Wpf.Design;
using QuariNex.Controls.Wpf.EventArguments;
using QuariNex.Controls.Wpf.PropertyEditing.Filters;

namespace QuariNex.Controls.Wpf
{
    public class PropertyItem : INotifyPropertyChanged, IPropertyFilterTarget
    {
        private readonly PropertyDescriptor _descriptor;
        private bool _matchesFilter = true;
        private PropertyValueEditor _editor;

        public PropertyItem(CALBETOPropertyGrid owner, object component, PropertyDescriptor descriptor)
        {
            Owner = owner;
            Component = component;
            _descriptor = descriptor;
            PropertyValue = new PropertyItemValue(this);
            descriptor.AddValueChanged(component, (s, e) => OnValueChanged());
        }

        public event PropertyChangedEventHandler PropertyChanged;
        public event EventHandler<PropertyFilterAppliedEventArgs> FilterApplied;

        public CALBETOPropertyGrid Owner { get; private set; }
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
        public System.Collections.ICollection StandardValues { get { return _descriptor.Converter.GetStandardValues(); } }
        public AttributeCollection Attributes { get { return _descriptor.Attributes; } }
        public PropertyItemValue PropertyValue { get; private set; }

        public object Value
        {
            get { return _descriptor.GetValue(Component); }
            set
            {
                object old = Value;
                if (Equals(old, value))
                    return;
                _descriptor.SetValue(Component, value);
                if (Owner != null)
                    Owner.OnPropertyValueChanged(this, old);
            }
        }

        public PropertyValueEditor PropertyValueEditor
        {
            get
            {
                if (_editor == null && Owner != null)
                    _editor = Owner.GetEditor(this);
                return _editor;
            }
            set
            {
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
            return (T)Attributes[typeof(T)];
        }

        public void ApplyFilter(PropertyFilter filter)
        {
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
    /// converted with the property's type converter.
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
                return value == null ? string.Empty : ParentProperty.Descriptor.Converter.ConvertToString(value);
            }
            set
            {
                TypeConverter converter = ParentProperty.Descriptor.Converter;
                Value = ParentProperty.PropertyType == typeof(string) ? value : converter.ConvertFromString(value);
            }
        }

        internal void OnValueChanged()
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs("Value"));
                PropertyChanged(this, new PropertyChangedEventArgs("StringValue"));
            }
        }
    }
}
