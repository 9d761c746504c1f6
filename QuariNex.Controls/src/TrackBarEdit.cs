/*
 * Subclasses the DevExpress track bar editor without changing its behaviour.
 */
using System.Windows;
using System.Windows.Controls;
using DevExpress.Xpf.Editors;

namespace QuariNex.Controls
{
    public class TrackBarEdit: DevExpress.Xpf.Editors.TrackBarEdit
    {
    }
}
