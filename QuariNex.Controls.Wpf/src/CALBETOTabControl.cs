/*
 * Tab control that tells listeners when a mouse press on one of its tab items is about to change
 * the selection (CALBETOTabItem forwards the press before TabItem selects itself).
 */
using System.Windows.Controls;
using System.Windows.Input;

namespace QuariNex.Controls.Wpf
{
    public class CALBETOTabControl : TabControl
    {
        public event MouseButtonEventHandler PreviewSelectionChanged;

        public void FirePreviewSelectionChangedEvent(MouseButtonEventArgs e)
        {
            if (PreviewSelectionChanged != null)
                PreviewSelectionChanged(this, e);
        }
    }
}
