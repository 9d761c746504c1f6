using System;

namespace QuariNex.Controls.Common
{
    /// <summary>
    /// Marks a control to be offered in the designer's toolbox.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = false)]
    public sealed class ToolboxBrowsableAttribute : Attribute
    {
    }
}
