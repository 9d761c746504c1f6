/*
 * Result of the spreadsheet preview: the chosen sheet and cell and the cell's value, or Cancel.
 */
using System;

namespace QuariNex.Controls.Wpf
{
    public class PreviewConfirmArgs : EventArgs
    {
        public bool Cancel { get; set; }
        public string SheetName { get; set; }
        public string CellName { get; set; }
        public string LinkValue { get; set; }
    }
}
