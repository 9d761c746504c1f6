/*
 * Hosts one PropertyItem in a property grid, showing or collapsing itself as the item's
 * MatchesFilter changes and exposing the item's inline editor template. The static constructor
 * registers the dependency properties and default style key, and the instance constructor binds
 * PropertyMatchesFilter to Property.MatchesFilter and marks itself as ParentContainer. While a
 * Property is set and the control is loaded, it listens to the item's PropertyChanged and relays
 * filter and editor changes as its own MatchesFilter and EditorTemplate notifications.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;

namespace QuariNex.Controls.Wpf.Design
{
    public class PropertyContainer : Control, INotifyPropertyChanged
    {
        #region 静态成员
        private static Type _ThisType;

        static PropertyContainer()
        {
            _ThisType = typeof(PropertyContainer);
            // Registered with Inherits, so the value set on a container flows down to elements
            // inside it, letting them find their nearest enclosing container through
            // GetParentContainer.
            ParentContainerProperty = DependencyProperty.RegisterAttached(
                "ParentContainer",
                typeof(PropertyContainer),
                typeof(PropertyContainer),
                new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.Inherits));
            // Defaults to true, so a container stays visible until the binding supplies false.
            PropertyMatchesFilterProperty = DependencyProperty.Register(
                "PropertyMatchesFilter",
                typeof(bool),
                typeof(PropertyContainer),
                new FrameworkPropertyMetadata(
                    true,
                    OnPropertyMatchesFilterChanged));
            PropertyProperty = DependencyProperty.Register(
                "Property",
                typeof(PropertyItem),
                typeof(PropertyContainer),
                new FrameworkPropertyMetadata(
                    null,
                    PropertyPropertyChanged));
            // 分配DefaultStyleKey
            DefaultStyleKeyProperty.OverrideMetadata(_ThisType, new FrameworkPropertyMetadata(_ThisType));
        }

        public static PropertyContainer GetParentContainer(DependencyObject dependencyObject)
        {
            if (dependencyObject == null)
                throw new ArgumentNullException("dependencyObject");
            return (PropertyContainer)dependencyObject.GetValue(ParentContainerProperty);
        }
        public static void SetParentContainer(DependencyObject dependencyObject, PropertyContainer value)
        {
            if (dependencyObject == null)
                throw new ArgumentNullException("dependencyObject");
            dependencyObject.SetValue(ParentContainerProperty, value);
        }

        #region OnIsFilterMatchChanged

        private static void OnPropertyMatchesFilterChanged(
            DependencyObject sender,
            DependencyPropertyChangedEventArgs e)
        {
            // Maps true to Visible and false to Collapsed, so a filtered-out container takes no
            // layout space.
            var container = (PropertyContainer)sender;
            bool value = (bool)e.NewValue;
            container.Visibility = value ? Visibility.Visible : Visibility.Collapsed;
        }

        #endregion OnIsFilterMatchChanged

        #region OnPropertyChanged

        private static void PropertyPropertyChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {
            var container = (PropertyContainer)obj;
            // Both computed properties depend on Property, so bindings to them are refreshed
            // whenever the item is replaced.
            container.OnPropertyChanged("EditorTemplate");
            container.OnPropertyChanged("MatchesFilter");

            // The handler is removed from the old item and, while loaded, added to the new one;
            // the wrappedEvents flag keeps a second subscription from being added.
            if (e.OldValue != null)
                container.UnwrapEventHandlers((PropertyItem)e.OldValue);
            if (e.NewValue != null && container.IsLoaded)
                container.WrapEventHandlers((PropertyItem)e.NewValue);
        }

        #endregion OnPropertyChanged

        #endregion
        // 依赖属性

        // 附加属性
        public static readonly DependencyProperty ParentContainerProperty;
        // 一般属性
        public static readonly DependencyProperty PropertyMatchesFilterProperty;
        public static readonly DependencyProperty PropertyProperty;
        // PropertyMatchesFilterProperty

        public bool PropertyMatchesFilter
        {
            get { return (bool)GetValue(PropertyMatchesFilterProperty); }
            set { SetValue(PropertyMatchesFilterProperty, value); }
        }

        public PropertyItem Property
        {
            get { return (PropertyItem)GetValue(PropertyProperty); }
            set { SetValue(PropertyProperty, value); }
        }

        /// <summary>
        /// Not a dependency property; bindings learn of changes only through PropertyChanged raised
        /// under the name EditorTemplate.
        /// </summary>
        public DataTemplate EditorTemplate
        {
            get { return GetEditorTemplate(); }
        }
        /// <summary>
        /// False when no item is set.
        /// </summary>
        public bool MatchesFilter
        {
            get
            {
                PropertyItem item = this.Property;
                return item != null && item.MatchesFilter;
            }
        }

        public PropertyContainer()
        {
            // Sets the inherited value on itself, so each nested container becomes the value its
            // own descendants resolve to.
            SetParentContainer(this, this);
            // One-way binding through the Property path; while Property is null the path yields no
            // value and the default true applies.
            var filterBinding = new Binding("Property.MatchesFilter")
            {
                Source = this,
                Mode = BindingMode.OneWay,
            };
            SetBinding(PropertyMatchesFilterProperty, filterBinding);
            // Loaded and Unloaded attach and detach the item handler, so an unloaded container
            // stops listening to its item.
            Loaded += new RoutedEventHandler(this.OnLoaded);
            Unloaded += new RoutedEventHandler(this.OnUnloaded);
        }

        /// <summary>
        /// Subscribes only when not already subscribed, so repeated Loaded events or item changes
        /// add the handler once.
        /// </summary>
        protected virtual void WrapEventHandlers(PropertyItem property)
        {
            if (!wrappedEvents)
            {
                property.PropertyChanged += new PropertyChangedEventHandler(this.OnPropertyPropertyChanged);
                wrappedEvents = true;
            }
        }
        /// <summary>
        /// Removes the handler only when the flag says it was added; a new delegate for the same
        /// method and target matches the one added.
        /// </summary>
        protected virtual void UnwrapEventHandlers(PropertyItem property)
        {
            if (wrappedEvents)
            {
                property.PropertyChanged -= new PropertyChangedEventHandler(this.OnPropertyPropertyChanged);
                wrappedEvents = false;
            }
        }

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            var property = this.Property;
            if (property != null)
                WrapEventHandlers(property);
        }
        private void OnUnloaded(object sender, RoutedEventArgs e)
        {
            var property = this.Property;
            if (property != null)
                UnwrapEventHandlers(property);
        }

        /// <summary>
        /// Only MatchesFilter and PropertyValueEditor changes on the item are relayed; other names
        /// are ignored.
        /// </summary>
        private void OnPropertyPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if ("MatchesFilter".Equals(e.PropertyName))
            {
                OnPropertyChanged("MatchesFilter");
            }
            else if ("PropertyValueEditor".Equals(e.PropertyName))
            {
                OnPropertyChanged("EditorTemplate");
            }
        }

        /// <summary>
        /// Evaluated on every read of EditorTemplate with nothing cached, so a change notification
        /// is enough for bindings to pick up a new editor.
        /// </summary>
        protected virtual DataTemplate GetEditorTemplate()
        {
            var item = this.Property;
            if (item == null)
                return null;

            var editor = item.PropertyValueEditor;
            if (editor == null)
                return null;

            return editor.InlineEditorTemplate;
        }

        #region INotifyPropertyChanged

        /// <summary>
        /// Occurs when a property value changes.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises the PropertyChanged event.
        /// </summary>
        /// <param name="propertyName">The name of the property that changed.</param>
        protected virtual void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        #endregion INotifyPropertyChanged

        #region 其他

        /// <summary>
        /// Tracks whether OnPropertyPropertyChanged is currently attached to an item's
        /// PropertyChanged.
        /// </summary>
        private bool wrappedEvents;

        #endregion
    }
}
