// Stand-in for the Aspose.Cells.GridDesktop grid control (the library is paid and not served):
// a WinForms control holding worksheets of cells in memory and drawing the active sheet's values;
// import and export go through the Aspose.Cells stand-in's plain XML workbook form.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace Aspose.Cells.GridDesktop
{
    public enum FileFormatType { Excel2007Xlsx, Xlsx = Excel2007Xlsx }
    public enum HorizontalAlignmentType { General, Left, Centred, Right }
    public enum VerticalAlignmentType { Top, Centred, Bottom }
    public enum TextDirectionType { Context, LeftToRight, RightToLeft }
    public enum BorderType { Top, Bottom, Left, Right }
    public enum BorderLineType { None, Thin, Medium, Thick, Dashed, Dotted, Double }

    public delegate void CellEventHandler(object sender, CellEventArgs e);

    public class CellEventArgs : EventArgs
    {
        public CellEventArgs(GridCell cell) { Cell = cell; }
        public GridCell Cell { get; private set; }
    }

    public class CellLocation
    {
        public CellLocation(int row, int column) { Row = row; Column = column; }
        public int Row { get; private set; }
        public int Column { get; private set; }
    }

    public class CellRange
    {
        public int StartRow { get; set; }
        public int EndRow { get; set; }
        public int StartColumn { get; set; }
        public int EndColumn { get; set; }
    }

    public class ContextMenuManager
    {
        public ContextMenu ContextMenu { get; } = new ContextMenu(new[] { new MenuItem("Cut"), new MenuItem("Copy"), new MenuItem("Paste") });
    }

    public class GridDesktop : UserControl
    {
        private int _activeSheetIndex;

        public GridDesktop()
        {
            Worksheets = new WorksheetCollection(this);
            Worksheets.Add();
            DoubleBuffered = true;
        }

        public WorksheetCollection Worksheets { get; private set; }
        public NameCollection Names { get; } = new NameCollection();
        public ContextMenuManager ContextMenuManager { get; } = new ContextMenuManager();
        public bool RecalculateFormulas { get; set; }
        public Font ActiveSheetNameFont { get; set; }
        public Font SheetNameFont { get; set; }
        public Font CommentDisplayingFont { get; set; }

        public event CellEventHandler CellClick;
        public event CellEventHandler FocusedCellChanged;
        public event CellEventHandler CellDataChanged;
        public event EventHandler SelectedSheetIndexChanged;

        public int ActiveSheetIndex
        {
            get { return _activeSheetIndex; }
            set
            {
                if (_activeSheetIndex == value) return;
                _activeSheetIndex = value;
                SelectedSheetIndexChanged?.Invoke(this, EventArgs.Empty);
                Invalidate();
            }
        }

        public Worksheet GetActiveWorksheet()
        {
            return _activeSheetIndex >= 0 && _activeSheetIndex < Worksheets.Count ? Worksheets[_activeSheetIndex] : null;
        }

        public void Clear()
        {
            Worksheets.Clear();
            Names.Clear();
            Worksheets.Add();
            _activeSheetIndex = 0;
        }

        /// <summary>
        /// RunAllFormulas does nothing in this stub, unlike GridDesktop, which calculates the
        /// grid's formulas; OpenFindReplaceDialog likewise shows no dialog here, where the library
        /// opens its find and replace dialog.
        /// </summary>
        public void RunAllFormulas() { }
        public void OpenFindReplaceDialog(bool replace) { }
        /// <summary>
        /// Cut only copies the focused cell's text here and leaves the cell as it was, unlike
        /// GridDesktop, which also clears what was cut.
        /// </summary>
        public void Cut() { Copy(); }
        public void Copy()
        {
            var cell = GetActiveWorksheet()?.GetFocusedCell();
            if (cell != null) Clipboard.SetText(Convert.ToString(cell.Value ?? ""));
        }
        public void Paste()
        {
            var cell = GetActiveWorksheet()?.GetFocusedCell();
            if (cell != null && Clipboard.ContainsText()) cell.Value = Clipboard.GetText();
        }

        public void ImportExcelFile(string fileName) { ImportExcelFile(fileName, true); }
        /// <summary>
        /// The runFormulas argument is ignored in this stub, unlike GridDesktop, which uses it to
        /// decide whether formulas are calculated on import.
        /// </summary>
        public void ImportExcelFile(string fileName, bool runFormulas)
        {
            Import(new Aspose.Cells.Workbook(fileName));
        }
        public void ImportExcelFile(Stream stream) { ImportExcelFile(stream, true); }
        public void ImportExcelFile(Stream stream, bool runFormulas)
        {
            Import(new Aspose.Cells.Workbook(stream));
        }

        public void ExportExcelFile(string fileName) { ExportExcelFile(fileName, FileFormatType.Xlsx); }
        public void ExportExcelFile(string fileName, FileFormatType format)
        {
            using (var stream = File.Create(fileName))
                ExportExcelFile(stream, format);
        }
        public void ExportExcelFile(Stream stream) { ExportExcelFile(stream, FileFormatType.Xlsx); }
        /// <summary>
        /// The format argument is ignored in this stub, and the workbook is always saved as
        /// Excel2007Xlsx, while GridDesktop writes the format asked for.
        /// </summary>
        public void ExportExcelFile(Stream stream, FileFormatType format)
        {
            var workbook = new Aspose.Cells.Workbook();
            for (int i = 0; i < Worksheets.Count; i++)
            {
                if (i >= workbook.Worksheets.Count) workbook.Worksheets.Add();
                var target = workbook.Worksheets[i];
                target.Name = Worksheets[i].Name;
                foreach (var cell in Worksheets[i].AllCells)
                {
                    target.Cells[cell.Row, cell.Column].Value = cell.Value;
                    target.Cells[cell.Row, cell.Column].Formula = cell.Formula;
                }
            }
            foreach (var name in Names)
                workbook.Worksheets.Names[workbook.Worksheets.Names.Add(name.Text)].RefersTo = name.RefersTo;
            workbook.Save(stream, Aspose.Cells.SaveFormat.Excel2007Xlsx);
        }

        private void Import(Aspose.Cells.Workbook workbook)
        {
            Worksheets.Clear();
            Names.Clear();
            foreach (var source in workbook.Worksheets)
            {
                var sheet = Worksheets.Add(source.Name);
                sheet.CopyFrom(source);
            }
            foreach (var name in workbook.Worksheets.Names)
                Names.Add(name.Text, name.RefersTo);
            _activeSheetIndex = 0;
            Invalidate();
        }

        internal void RaiseCellDataChanged(GridCell cell)
        {
            CellDataChanged?.Invoke(this, new CellEventArgs(cell));
            Invalidate();
        }

        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);
            var sheet = GetActiveWorksheet();
            if (sheet == null) return;
            sheet.SetFocusedCell(e.Y / 20, e.X / 80);
            CellClick?.Invoke(this, new CellEventArgs(sheet.GetFocusedCell()));
        }

        internal void RaiseFocusedCellChanged(GridCell cell)
        {
            FocusedCellChanged?.Invoke(this, new CellEventArgs(cell));
            Invalidate();
        }

        /// <summary>
        /// Only cell values are drawn here, on fixed cells 80 pixels wide and 20 high from the
        /// top-left corner, with no gridlines, headers, styles, font colours or sheet tabs, unlike
        /// GridDesktop, which draws all of these.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            var sheet = GetActiveWorksheet();
            if (sheet == null) return;
            foreach (var cell in sheet.AllCells)
                e.Graphics.DrawString(Convert.ToString(cell.Value), cell.GetFont() ?? Font, Brushes.Black, cell.Column * 80, cell.Row * 20);
        }
    }

    public class WorksheetCollection : IEnumerable<Worksheet>
    {
        private readonly List<Worksheet> _sheets = new List<Worksheet>();
        private readonly GridDesktop _grid;

        internal WorksheetCollection(GridDesktop grid) { _grid = grid; }

        public int Count { get { return _sheets.Count; } }
        public Worksheet this[int index] { get { return _sheets[index]; } }
        public Worksheet this[string name] { get { return _sheets.FirstOrDefault(s => string.Equals(s.Name, name, StringComparison.OrdinalIgnoreCase)); } }

        public Worksheet Add() { return Add("Sheet" + (_sheets.Count + 1)); }
        public Worksheet Add(string name)
        {
            var sheet = new Worksheet(_grid) { Name = name };
            _sheets.Add(sheet);
            return sheet;
        }
        public Worksheet Insert(int index, string name)
        {
            var sheet = new Worksheet(_grid) { Name = name };
            _sheets.Insert(index, sheet);
            return sheet;
        }
        public void Remove(int index) { _sheets.RemoveAt(index); }
        public int IndexOf(Worksheet sheet) { return _sheets.IndexOf(sheet); }
        internal void Clear() { _sheets.Clear(); }
        public IEnumerator<Worksheet> GetEnumerator() { return _sheets.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }

    public class Name
    {
        public string Text { get; internal set; }
        public string RefersTo { get; set; }
    }

    public class NameCollection : IEnumerable<Name>
    {
        private readonly List<Name> _names = new List<Name>();
        public int Count { get { return _names.Count; } }
        public Name this[int index] { get { return _names[index]; } }
        public int Add(string text, string refersTo)
        {
            _names.Add(new Name { Text = text, RefersTo = refersTo });
            return _names.Count - 1;
        }
        public void RemoveAt(int index) { _names.RemoveAt(index); }
        internal void Clear() { _names.Clear(); }
        public IEnumerator<Name> GetEnumerator() { return _names.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }
}
