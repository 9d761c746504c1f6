/*
 * A marker attribute with no data, allowed once per property and not inherited by overriding
 * properties; only its presence on a property has meaning.
 */
using System;

namespace QuariNex.Controls.Wpf.Metadata
{
    ///<summary>
    ///A metadata attribute used to make a property flatten the hierarchy of that property. 
    /// That is, the property and it's subproperties will be shown as a single property rather than
    /// requiring the expansion of nodes to access subproperties
    ///</summary>
    [AttributeUsage(AttributeTargets.Property, Inherited = false, AllowMultiple = false)]
    public sealed class FlatternHierarchyAttribute : Attribute
    {
        #region Constructor
        public FlatternHierarchyAttribute() : base() {}
        #endregion
    }
}
