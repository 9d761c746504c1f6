/*
 * A MenuItem subclass whose only code makes it take its default style from its own type key.
 */
using System.Windows;
using System.Windows.Controls;

namespace QuariNex.Controls.Wpf
{
    /// <include file='CodeDoc\NavItem.xml' path='//CodeDoc/class[@name="CALBETONavHeaderMenuItem"]/*' />
    [TemplatePart(Type = typeof(MenuItem))]
    public class CALBETONavHeaderMenuItem : MenuItem
    {
        static CALBETONavHeaderMenuItem()
        {
            // Without this override, the MenuItem style would apply instead of one keyed by this
            // type.
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(CALBETONavHeaderMenuItem), new FrameworkPropertyMetadata(typeof(CALBETONavHeaderMenuItem)));
        }
    }
}
