// Stand-in for the Aspose.Cells.GridDesktop worksheet, cells and style (the library is paid and
// not served): cells kept in memory by row and column, each with a value, formula, font and style.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace Aspose.Cells.GridDesktop
{
    public class Worksheet
    {
        private readonly Dictionary<long, GridCell> _cells = new Dictionary<long, GridCell>();
        private CellLocation _focused = new CellLocation(0, 0);
        private CellRange _selection = new CellRange();

        internal Worksheet(GridDesktop grid)
        {
            GridDesktop = grid;
            Cells = new CellCollection(this);
            RowsCount = 256;
            ColumnsCount = 64;
        }

        public GridDesktop GridDesktop { get; private set; }
        public CellCollection Cells { get; private set; }
        public string Name { get; set; }
        public bool Protected { get; set; }
        public int RowsCount { get; private set; }
        public int ColumnsCount { get; private set; }

        internal IEnumerable<GridCell> AllCells { get { return _cells.Values.ToList(); } }

        internal GridCell GetCell(int row, int column)
        {
            GridCell cell;
            long key = ((long)row << 32) | (uint)column;
            if (!_cells.TryGetValue(key, out cell))
                _cells[key] = cell = new GridCell(this, row, column);
            return cell;
        }

        public void AddRow() { RowsCount++; }
        public void AddColumn() { ColumnsCount++; }
        public void InsertRow(int rowIndex) { Shift(c => c.Row >= rowIndex, c => GetCell(c.Row + 1, c.Column)); RowsCount++; }
        public void InsertColumn(int columnIndex) { Shift(c => c.Column >= columnIndex, c => GetCell(c.Row, c.Column + 1)); ColumnsCount++; }

        public void SetFocusedCell(CellLocation location) { SetFocusedCell(location.Row, location.Column); }
        public void SetFocusedCell(int row, int column)
        {
            _focused = new CellLocation(row, column);
            _selection = new CellRange { StartRow = row, EndRow = row, StartColumn = column, EndColumn = column };
            GridDesktop.RaiseFocusedCellChanged(GetFocusedCell());
        }
        public GridCell GetFocusedCell() { return GetCell(_focused.Row, _focused.Column); }
        public CellLocation GetFocusedCellLocation() { return _focused; }
        public CellRange GetLastSelection() { return _selection; }

        internal void CopyFrom(Aspose.Cells.Worksheet source)
        {
            foreach (var c in source.Cells.All)
            {
                var cell = GetCell(c.Row, c.Column);
                cell.SetValue(c.Value);
                cell.Formula = c.Formula;
            }
        }

        private void Shift(Func<GridCell, bool> moves, Func<GridCell, GridCell> target)
        {
            var moved = _cells.Values.Where(moves).OrderByDescending(c => c.Row + c.Column).ToList();
            foreach (var c in moved)
                _cells.Remove(((long)c.Row << 32) | (uint)c.Column);
            foreach (var c in moved)
                target(c).CopyFrom(c);
        }
    }

    public class CellCollection
    {
        private readonly Worksheet _sheet;
        internal CellCollection(Worksheet sheet) { _sheet = sheet; }

        public GridCell this[int row, int column] { get { return _sheet.GetCell(row, column); } }
        public GridCell this[string cellName]
        {
            get
            {
                int row, column;
                Aspose.Cells.CellsHelper.CellNameToIndex(cellName, out row, out column);
                return _sheet.GetCell(row, column);
            }
        }
    }

    public class GridCell
    {
        private object _value;
        private Font _font;
        private Color _fontColor = Color.Black;
        private Style _style;

        internal GridCell(Worksheet sheet, int row, int column)
        {
            Worksheet = sheet;
            Row = row;
            Column = column;
            _style = new Style(sheet.GridDesktop);
        }

        public Worksheet Worksheet { get; private set; }
        public int Row { get; private set; }
        public int Column { get; private set; }
        public string Name { get { return Aspose.Cells.CellsHelper.CellIndexToName(Row, Column); } }
        public string Formula { get; set; }
        public bool Protected { get; set; }

        public object Value
        {
            get { return _value; }
            set
            {
                // A string starting with "=" is kept as the formula and also stored unchanged as
                // the value, and this stub never calculates it, unlike GridDesktop, which shows
                // the formula's result.
                var text = value as string;
                if (text != null && text.StartsWith("="))
                    Formula = text;
                _value = value;
                Worksheet.GridDesktop.RaiseCellDataChanged(this);
            }
        }

        internal void SetValue(object value) { _value = value; }
        public bool IsFormula() { return !string.IsNullOrEmpty(Formula); }
        public Font GetFont() { return _font; }
        public void SetFont(Font font) { _font = font; }
        public Color GetFontColor() { return _fontColor; }
        public void SetFontColor(Color color) { _fontColor = color; }
        public Style GetStyle() { return _style.Clone(); }
        public void SetStyle(Style style) { _style = style.Clone(); }

        internal void CopyFrom(GridCell source)
        {
            _value = source._value;
            Formula = source.Formula;
            Protected = source.Protected;
            _font = source._font;
            _fontColor = source._fontColor;
            _style = source._style.Clone();
        }
    }

    public class Style
    {
        private Dictionary<BorderType, Color> _borderColors = new Dictionary<BorderType, Color>();
        private Dictionary<BorderType, BorderLineType> _borderLines = new Dictionary<BorderType, BorderLineType>();

        public Style(GridDesktop grid) { CellLocked = true; }

        public bool CellLocked { get; set; }
        public Color Color { get; set; }
        public string Custom { get; set; }
        public bool FormulaHidden { get; set; }
        public HorizontalAlignmentType HAlignment { get; set; }
        public VerticalAlignmentType VAlignment { get; set; }
        public int Indent { get; set; }
        public string Name { get; set; }
        public int NumberFormat { get; set; }
        public Color PatternColor { get; set; }
        public int Rotation { get; set; }
        public bool Shrink { get; set; }
        public TextDirectionType TextDirection { get; set; }
        public bool TextWrapped { get; set; }

        public Color GetBorderColor(BorderType type) { Color c; return _borderColors.TryGetValue(type, out c) ? c : Color.Empty; }
        public void SetBorderColor(BorderType type, Color color) { _borderColors[type] = color; }
        public BorderLineType GetBorderLine(BorderType type) { BorderLineType l; return _borderLines.TryGetValue(type, out l) ? l : BorderLineType.None; }
        public void SetBorderLine(BorderType type, BorderLineType line) { _borderLines[type] = line; }

        internal Style Clone()
        {
            var copy = (Style)MemberwiseClone();
            copy._borderColors = new Dictionary<BorderType, Color>(_borderColors);
            copy._borderLines = new Dictionary<BorderType, BorderLineType>(_borderLines);
            return copy;
        }
    }
}
