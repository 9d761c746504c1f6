/*
 * Repeatable class attribute naming one visual state and its group per use.
 */
using System;

namespace QuariNex.Controls.Wpf
{
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class TemplateVisualStateAttribute : Attribute
    {

        public string Name { get; set; }
        public string GroupName { get; set; }
    }
}
