/*
 * Subclasses the DevExpress bar sub-item link, adding no behaviour of its own.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using DevExpress.Xpf.Bars;

namespace QuariNex.Controls
{
    public class BarSubItemLink : DevExpress.Xpf.Bars.BarSubItemLink
    {
        public BarSubItemLink()
        {
        }
    }
}
