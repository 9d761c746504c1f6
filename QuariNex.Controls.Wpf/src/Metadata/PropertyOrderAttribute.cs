/*
 * Gives a property its place in the property grid: lower orders come first, equal orders sort by
 * name.
 */
using System;

namespace QuariNex.Controls.Wpf.Metadata
{
    [AttributeUsage(AttributeTargets.Property, Inherited = true, AllowMultiple = false)]
    public sealed class PropertyOrderAttribute : Attribute
    {
        public PropertyOrderAttribute(int order)
        {
            Order = order;
        }

        public int Order { get; private set; }
    }
}
