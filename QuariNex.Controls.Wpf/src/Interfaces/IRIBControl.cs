/*
 * Exposes a control wrapper so contracts such as IDataDictionary can reach both its content object
 * and its WPF Control.
 */
namespace QuariNex.Controls.Wpf.Interfaces
{
    using System.Windows.Controls;

    public interface IRIBControl
    {
        /// <summary>
        /// The CALBETO Control
        /// </summary>
        object ControlContent { get; }

        /// <summary>
        /// Control
        /// </summary>
        Control CALBETOControl { get; }
    }

}
