/*
 * Event data for a property value change. It carries the PropertyItem as both the event source and
 * Property, the old value supplied by the caller, and the new value read from the item. The new
 * value is captured once in the constructor, so later changes to the item do not alter this event
 * data.
 */
namespace QuariNex.Controls.Wpf.EventArguments
{
    using System.Windows;


    /// <summary>
    /// Property
    /// </summary>
    public sealed class PropertyValueChangedEventArgs : RoutedEventArgs
    {
        #region Fields
        /// <summary>
        /// Old Value
        /// </summary>
        private readonly object oldValue;

        /// <summary>
        /// Value
        /// </summary>
        private readonly object newValue;

        /// <summary>
        /// Property
        /// </summary>
        private readonly PropertyItem property;
        #endregion

        #region Properties
        /// <summary>
        /// Gets old value
        /// </summary>
        public object OldValue
        {
            get
            {
                return this.oldValue;
            }
        }

        /// <summary>
        /// Gets new value
        /// </summary>
        public object NewValue
        {
            get
            {
                return this.newValue;
            }
        }

        /// <summary>
        /// Gets property
        /// </summary>
        public PropertyItem Property
        {
            get
            {
                return this.property;
            }
        }
        #endregion

        #region Constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="PropertyValueChangedEventArgs" /> class.
        /// </summary>
        /// <param name="routedEvent">The routed event.</param>
        /// <param name="property">The property.</param>
        /// <param name="oldValue">The old value.</param>
        public PropertyValueChangedEventArgs(RoutedEvent routedEvent, PropertyItem property, object oldValue)
            : base(routedEvent, property)
        {
            // property must not be null, because its PropertyValue is read as the new value.
            this.property = property;
            // Because the new value is taken from the item at construction, raise the event only
            // after the item already holds the new value.
            this.newValue = property.PropertyValue;
            this.oldValue = oldValue;
        } 
        #endregion
    }
}
