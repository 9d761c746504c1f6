/*
 * Builds a flat list of PropertyItems, with no repeated names, for one component shown in a
 * CALBETOPropertyGrid. The constructor checks its arguments and runs InitializeCollection. That
 * method gathers the component's property descriptors and expands any marked with
 * FlatternHierarchyAttribute into the properties of their value. It then asks the Owner to turn
 * each descriptor into an item and adds the items to Items in order. During one build, the cache
 * set holds the names already added, so a name seen again is skipped.
 */
namespace QuariNex.Controls.Wpf.DataBinding
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using QuariNex.Controls.Wpf.EventArguments;
    using QuariNex.Controls.Wpf.Metadata;



    /// <summary>
    /// PropertyItemCollection class
    /// </summary>
    public class PropertyItemCollection
    {
        #region Properties
        /// <summary>
        /// Gets or sets the component.
        /// </summary>
        /// <value>The component.</value>
        public object Component
        {
            get;
            protected set;
        }

        /// <summary>
        /// Gets or sets the owner.
        /// </summary>
        /// <value>The owner.</value>
        public CALBETOPropertyGrid Owner
        {
            get;
            protected set;
        }

        /// <summary>
        /// Gets the items.
        /// </summary>
        /// <value>The items.</value>
        public ObservableList<PropertyItem> Items
        {
            get
            {
                return this._items;
            }
        }

        /// <summary>
        /// Sets and Gets items list
        /// </summary>
        private readonly ObservableList<PropertyItem> _items = new ObservableList<PropertyItem>();

        /// <summary>
        /// cache collection
        /// </summary>
        private HashSet<String> cache = new HashSet<string>();
        #endregion

        #region Contructor
        /// <summary>
        /// Initializes a new instance of the <see cref="PropertyItemCollection" /> class.
        /// </summary>
        /// <param name="owner">The owner.</param>
        /// <param name="component">The component.</param>
        public PropertyItemCollection(CALBETOPropertyGrid owner, object component)
        {
            if (null == owner)
            {
                throw new ArgumentNullException("owner");
            }
            if (null == component)
            {
                throw new ArgumentNullException("component");
            }

            this.Owner = owner;
            this.Component = component;
            // This is a virtual call from the constructor, so an override in a derived class runs
            // before that class's own constructor body.
            this.InitializeCollection(Owner, Component);
        }
        #endregion
        
        #region Method
        /// <summary>
        /// Initializes the collection.
        /// </summary>
        /// <param name="owner">The owner.</param>
        /// <param name="component">The component.</param>
        protected virtual void InitializeCollection(CALBETOPropertyGrid owner, object component)
        {
            cache = new HashSet<string>();
            var properties = TypeDescriptor.GetProperties(component, new Attribute[] {
            new PropertyFilterAttribute(PropertyFilterOptions.SetValues | PropertyFilterOptions.UnsetValues | PropertyFilterOptions.Valid)
            });

            // All items are gathered first and only then filtered for repeated names and added, so
            // nested items from a flattened property sit where their parent descriptor was.
            var propertyList = new List<PropertyItem>();

            foreach (PropertyDescriptor item in properties)
            {
                CollectProperties(component, item, propertyList);
            }
            foreach (var property in propertyList)
            {
                InitializeProperty(property);
            }

            // Emptied after the build, so a later InitializeProperty call no longer sees the names
            // already in Items.
            cache.Clear();
        }

        /// <summary>
        /// Initializes the property.
        /// </summary>
        /// <param name="property">The property.</param>
        protected virtual void InitializeProperty(PropertyItem property)
        {
            if (property == null)
            {
                throw new ArgumentNullException("property");
            }
            // The first item with a given PropertyName wins: if a flattened child and a top-level
            // property are both named Name, only the one collected first is added.
            if (cache.Contains(property.PropertyName))
            {
                return;
            }
            cache.Add(property.PropertyName);
            this.Items.Add(property);
        }

        /// <summary>
        /// Collects the properties.
        /// </summary>
        /// <param name="component">The component.</param>
        /// <param name="descriptor">The descriptor.</param>
        /// <param name="propertyList">The property list.</param>
        protected virtual void CollectProperties(object component, PropertyDescriptor descriptor, IList<PropertyItem> propertyList)
        {
            // Each descriptor without FlatternHierarchyAttribute becomes one item;
            // Owner.CreateProperty may return null, and such descriptors are dropped.
            if (descriptor.Attributes[typeof(FlatternHierarchyAttribute)] == null)
            {
                var property = this.Owner.CreateProperty(descriptor);
                if (property != null)
                {
                    propertyList.Add(property);
                }
            }
            else
            {
                // The marked property's value becomes the component for the next level, and its
                // descriptors are collected recursively without the attribute filter used at the
                // top level, so marked properties deeper down are flattened too.
                // Owner.CreateProperty receives only the descriptor, not this nested value.
                component = descriptor.GetValue(component);
                var subDescriptors = TypeDescriptor.GetProperties(component);
                foreach (PropertyDescriptor subDescriptor in subDescriptors)
                {
                    this.CollectProperties(component, subDescriptor, propertyList);
                }
            }
        }
        #endregion
    }
}
