/*
 * States for ILinkDataModel. Setting IncludeInSchema to false keeps this enum out of generated XML
 * schemas.
 */
using System.Xml.Serialization;

namespace QuariNex.Controls.Wpf
{
    // this enum is for associate a state on ILinkDataModel
    [XmlType(IncludeInSchema = false)]
    public enum ELinkState
    {
        eUnknown,
        eInitial,
        eConnected,
        eDisconnected
    }
}
