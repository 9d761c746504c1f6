/*
 * A view placed as a widget at Left and Top, inside an IWidgetFrame border, and described by a
 * view specification.
 */
using QuariNex.Platform.Core;

namespace QuariNex.Platform.Client.Core
{
    public interface IWidget:IView
    {
      IWidgetFrame Border { get; set; }
      double Left { get; set; }
      double Top { get; set; }
      IViewSpecification ViewSpecification { get; set; }
    }
}
