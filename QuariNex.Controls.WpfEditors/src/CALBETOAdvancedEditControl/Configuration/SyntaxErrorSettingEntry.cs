using System.Windows.Media;

namespace QuariNex.Controls.WpfEditors.CALBETOAdvancedEditControl.Configuration
{
    /// <summary>
    /// The style of syntax errors: the colour of the wave line under them.
    /// </summary>
    public class SyntaxErrorSettingEntry
    {
        public Brush WaveLineColor { get; set; }
    }
}
