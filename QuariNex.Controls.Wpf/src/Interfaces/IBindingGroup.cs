/*
 * A read-only contract exposing an element type, an untyped item sequence and a string parameter.
 */
using System.Collections;


namespace QuariNex.Controls.Wpf.Interfaces
{
    public interface IBindingGroup
    {
        System.Type ElementType { get; }
        IEnumerable Items { get; }
        string Parameter { get; }
    }
}
