/*
 * A marker attribute with no data, allowed only on properties and inherited by overrides.
 */
using System;

namespace QuariNex.Platform.Client.Common
{
    [AttributeUsage(AttributeTargets.Property,
        Inherited = true)]
    public class NoIsDirtyAttribute : Attribute
    {
        public NoIsDirtyAttribute()
        {

        }
    }
}
