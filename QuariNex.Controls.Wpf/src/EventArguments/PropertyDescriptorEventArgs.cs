/*
 * Routed event data that names a component and one of its PropertyDescriptors. It also carries a
 * Cancel flag that a handler can set to true; the code raising the event has to read Cancel after
 * raising for the flag to have any effect. All three members are plain settable properties with no
 * checks.
 */
namespace QuariNex.Controls.Wpf.EventArguments
{
    using System;
    using System.ComponentModel;
    using System.Windows;


    /// <summary>
    /// Event raised for PropertyDescriptor
    /// 
    /// Gets or sets on cancel
    /// </summary>
    public class PropertyDescriptorEventArgs : RoutedEventArgs
    {
        #region Constructor
        /// <summary>
        /// Leaves RoutedEvent unset, so it has to be assigned before these args are used to raise
        /// an event.
        /// </summary>
        public PropertyDescriptorEventArgs()
        {

        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PropertyDescriptorEventArgs" /> class.
        /// </summary>
        /// <param name="routedEvent">The routed event.</param>
        public PropertyDescriptorEventArgs(RoutedEvent routedEvent)
            : base(routedEvent)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PropertyDescriptorEventArgs" /> class.
        /// </summary>
        /// <param name="routedEvent">The routed event.</param>
        /// <param name="source">The source.</param>
        public PropertyDescriptorEventArgs(RoutedEvent routedEvent, Object source)
            : base(routedEvent, source)
        {
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the component.
        /// </summary>
        /// <value>The component.</value>
        public Object Component
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the descriptor.
        /// </summary>
        /// <value>The descriptor.</value>
        public PropertyDescriptor Descriptor
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="PropertyDescriptorEventArgs"/> is cancel.
        /// </summary>
        /// <value><c>true</c> if cancel; otherwise, <c>false</c>.</value>
        public bool Cancel
        {
            // Defaults to false, so an event that no handler touches is not cancelled.
            get;
            set;
        }
        #endregion
    }
}
