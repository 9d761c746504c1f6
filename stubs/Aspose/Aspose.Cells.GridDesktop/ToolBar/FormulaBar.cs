// Stand-in for the Aspose.Cells.GridDesktop formula bar (the library is paid and not served):
// a text box showing the focused cell's formula or value of the grid it is bound to.
using System;
using System.Windows.Forms;

namespace Aspose.Cells.GridDesktop.ToolBar
{
    public class FormulaBar : UserControl
    {
        private readonly TextBox _text = new TextBox { Dock = DockStyle.Fill, ReadOnly = true };
        private GridDesktop _grid;

        public FormulaBar() { Controls.Add(_text); }

        public GridDesktop GridDesktop
        {
            get { return _grid; }
            set
            {
                if (_grid != null) _grid.FocusedCellChanged -= OnFocusedCellChanged;
                _grid = value;
                if (_grid != null) _grid.FocusedCellChanged += OnFocusedCellChanged;
            }
        }

        private void OnFocusedCellChanged(object sender, CellEventArgs e)
        {
            _text.Text = e.Cell.IsFormula() ? e.Cell.Formula : Convert.ToString(e.Cell.Value);
        }
    }
}
