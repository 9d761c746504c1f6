/*
 * Windows Forms user control hosting the web browser the WPF CALBETOWebBrowser drives.
 */
using System.Windows.Forms;

namespace QuariNex.Controls.Wpf
{
    public class Browser : UserControl
    {
        public Browser()
        {
            WebPageBrowser = new WebBrowser { Dock = DockStyle.Fill, ScriptErrorsSuppressed = true };
            Controls.Add(WebPageBrowser);
        }

        public WebBrowser WebPageBrowser { get; private set; }
    }
}
