// Stand-in for the Aspose.Cells workbook model (the library is paid and not served): an in-memory
// workbook of sheets, cells and names, saved to and loaded from a plain XML form (not real xlsx).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;

[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("Aspose.Cells.GridDesktop")]

namespace Aspose.Cells
{
    public enum SaveFormat { Excel2007Xlsx, Xlsx = Excel2007Xlsx }
    public enum SheetType { Worksheet }

    public class Workbook
    {
        public WorksheetCollection Worksheets { get; private set; }

        public Workbook()
        {
            Worksheets = new WorksheetCollection();
            Worksheets.Add();
        }

        /// <summary>Reads the workbook from the start of a seekable stream.</summary>
        public Workbook(Stream stream)
        {
            Worksheets = new WorksheetCollection();
            if (stream.CanSeek)
                stream.Position = 0;
            Load(XDocument.Load(stream));
        }

        public Workbook(string fileName)
        {
            Worksheets = new WorksheetCollection();
            Load(XDocument.Load(fileName));
        }

        /// <summary>
        /// Does nothing in this stub, so cell values are never recomputed from their formulas. In
        /// Aspose.Cells, CalculateFormula works the formulas out and stores the results in the
        /// cells.
        /// </summary>
        public void CalculateFormula(bool ignoreError) { }

        /// <summary>
        /// The format argument is ignored, and cell styles are not written, so a workbook that is
        /// saved and loaded again comes back with default styles. Aspose.Cells writes the given
        /// format and keeps the styles.
        /// </summary>
        public void Save(Stream stream, SaveFormat format)
        {
            var root = new XElement("workbook",
                Worksheets.Select(s => new XElement("sheet", new XAttribute("name", s.Name),
                    s.Cells.All.Select(c => new XElement("cell", new XAttribute("row", c.Row), new XAttribute("column", c.Column),
                        c.Formula != null ? new XAttribute("formula", c.Formula) : null,
                        c.Value != null ? new XAttribute("type", c.Value.GetType().FullName) : null,
                        c.Value != null ? new XAttribute("value", Convert.ToString(c.Value, System.Globalization.CultureInfo.InvariantCulture)) : null)))),
                Worksheets.Names.Select(n => new XElement("name", new XAttribute("text", n.Text), new XAttribute("refersTo", n.RefersTo ?? ""))));
            root.Save(stream);
        }

        public MemoryStream SaveToStream()
        {
            var stream = new MemoryStream();
            Save(stream, SaveFormat.Excel2007Xlsx);
            stream.Position = 0;
            return stream;
        }

        public void Save(string fileName, SaveFormat format)
        {
            using (var stream = File.Create(fileName))
                Save(stream, format);
        }

        private void Load(XDocument doc)
        {
            foreach (var s in doc.Root.Elements("sheet"))
            {
                var sheet = Worksheets[Worksheets.Add()];
                sheet.Name = (string)s.Attribute("name");
                foreach (var c in s.Elements("cell"))
                {
                    var cell = sheet.Cells[(int)c.Attribute("row"), (int)c.Attribute("column")];
                    cell.Formula = (string)c.Attribute("formula");
                    var type = (string)c.Attribute("type");
                    if (type != null)
                        cell.Value = Convert.ChangeType((string)c.Attribute("value"), Type.GetType(type), System.Globalization.CultureInfo.InvariantCulture);
                }
            }
            foreach (var n in doc.Root.Elements("name"))
                Worksheets.Names[Worksheets.Names.Add((string)n.Attribute("text"))].RefersTo = (string)n.Attribute("refersTo");
        }
    }

    public class WorksheetCollection : IEnumerable<Worksheet>
    {
        private readonly List<Worksheet> _sheets = new List<Worksheet>();

        public NameCollection Names { get; } = new NameCollection();
        public int Count { get { return _sheets.Count; } }
        public Worksheet this[int index] { get { return _sheets[index]; } }
        public Worksheet this[string name] { get { return _sheets.FirstOrDefault(s => string.Equals(s.Name, name, StringComparison.OrdinalIgnoreCase)); } }

        public int Add()
        {
            return Add("Sheet" + (_sheets.Count + 1));
        }

        public int Add(string name)
        {
            _sheets.Add(new Worksheet(this) { Name = name });
            return _sheets.Count - 1;
        }

        public Worksheet Insert(int index, SheetType type, string name)
        {
            var sheet = new Worksheet(this) { Name = name };
            _sheets.Insert(index, sheet);
            return sheet;
        }

        public int IndexOf(Worksheet sheet) { return _sheets.IndexOf(sheet); }
        public IEnumerator<Worksheet> GetEnumerator() { return _sheets.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }

    public class Worksheet
    {
        internal Worksheet(WorksheetCollection owner) { Cells = new Cells(); Owner = owner; }

        internal WorksheetCollection Owner { get; private set; }
        public string Name { get; set; }
        public Cells Cells { get; private set; }

        public void Copy(Worksheet source)
        {
            Cells.Clear();
            foreach (var c in source.Cells.All)
            {
                var cell = Cells[c.Row, c.Column];
                cell.Value = c.Value;
                cell.Formula = c.Formula;
                cell.SetStyle(c.GetStyle());
            }
        }
    }

    public class Cells
    {
        private readonly Dictionary<long, Cell> _cells = new Dictionary<long, Cell>();

        internal IEnumerable<Cell> All { get { return _cells.Values.OrderBy(c => c.Row).ThenBy(c => c.Column).ToList(); } }

        public Cell this[int row, int column]
        {
            get
            {
                Cell cell;
                long key = ((long)row << 32) | (uint)column;
                if (!_cells.TryGetValue(key, out cell))
                    _cells[key] = cell = new Cell(row, column);
                return cell;
            }
        }

        public Cell this[string cellName]
        {
            get
            {
                int row, column;
                CellsHelper.CellNameToIndex(cellName, out row, out column);
                return this[row, column];
            }
        }

        public void Clear() { _cells.Clear(); }

        /// <summary>
        /// Inserting or deleting moves the cells, but formula text is left as it is and
        /// updateReference is ignored. Aspose.Cells adjusts references to the moved cells.
        /// </summary>
        public void InsertRow(int rowIndex) { Shift(c => c.Row >= rowIndex, c => new Cell(c.Row + 1, c.Column)); }
        public void DeleteRow(int rowIndex) { Shift(c => c.Row >= rowIndex, c => c.Row == rowIndex ? null : new Cell(c.Row - 1, c.Column)); }
        public void InsertColumn(int columnIndex, bool updateReference) { Shift(c => c.Column >= columnIndex, c => new Cell(c.Row, c.Column + 1)); }
        public void DeleteColumn(int columnIndex) { DeleteColumn(columnIndex, true); }
        public void DeleteColumn(int columnIndex, bool updateReference) { Shift(c => c.Column >= columnIndex, c => c.Column == columnIndex ? null : new Cell(c.Row, c.Column - 1)); }

        public void CopyRow(Cells source, int sourceRowIndex, int destinationRowIndex)
        {
            foreach (var c in source.All.Where(c => c.Row == sourceRowIndex))
                this[destinationRowIndex, c.Column].CopyFrom(c);
        }

        public void CopyColumn(Cells source, int sourceColumnIndex, int destinationColumnIndex)
        {
            foreach (var c in source.All.Where(c => c.Column == sourceColumnIndex))
                this[c.Row, destinationColumnIndex].CopyFrom(c);
        }

        private void Shift(Func<Cell, bool> moves, Func<Cell, Cell> target)
        {
            var moved = _cells.Values.Where(moves).ToList();
            foreach (var c in moved)
                _cells.Remove(((long)c.Row << 32) | (uint)c.Column);
            foreach (var c in moved)
            {
                var t = target(c);
                if (t != null)
                    this[t.Row, t.Column].CopyFrom(c);
            }
        }
    }

    public class Cell
    {
        private Style _style = new Style();

        internal Cell(int row, int column) { Row = row; Column = column; }

        public int Row { get; private set; }
        public int Column { get; private set; }
        public object Value { get; set; }
        public string Formula { get; set; }
        public string Name { get { return CellsHelper.CellIndexToName(Row, Column); } }

        public Style GetStyle() { return _style.Clone(); }
        public void SetStyle(Style style) { _style = style.Clone(); }

        internal void CopyFrom(Cell source)
        {
            Value = source.Value;
            Formula = source.Formula;
            _style = source._style.Clone();
        }
    }

    public class Style
    {
        public int Number { get; set; }
        public string Custom { get; set; }
        public bool IsLocked { get; set; } = true;
        internal Style Clone() { return (Style)MemberwiseClone(); }
    }

    public class Name
    {
        public string Text { get; internal set; }
        public string RefersTo { get; set; }
        public int SheetIndex { get; set; }
    }

    public class NameCollection : IEnumerable<Name>
    {
        private readonly List<Name> _names = new List<Name>();

        public int Count { get { return _names.Count; } }
        public Name this[int index] { get { return _names[index]; } }
        public Name this[string text] { get { return _names.FirstOrDefault(n => string.Equals(n.Text, text, StringComparison.OrdinalIgnoreCase)); } }

        public int Add(string text)
        {
            _names.Add(new Name { Text = text });
            return _names.Count - 1;
        }

        public void RemoveAt(int index) { _names.RemoveAt(index); }
        // Walks a copy, so the caller may remove names while walking.
        public IEnumerator<Name> GetEnumerator() { return _names.ToList().GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }

    public static class CellsHelper
    {
        public static void CellNameToIndex(string cellName, out int row, out int column)
        {
            int i = 0;
            column = 0;
            cellName = cellName.Replace("$", "").ToUpperInvariant();
            while (i < cellName.Length && char.IsLetter(cellName[i]))
                column = column * 26 + (cellName[i++] - 'A' + 1);
            column--;
            row = int.Parse(cellName.Substring(i)) - 1;
        }

        public static string CellIndexToName(int row, int column)
        {
            string letters = "";
            for (int c = column + 1; c > 0; c = (c - 1) / 26)
                letters = (char)('A' + (c - 1) % 26) + letters;
            return letters + (row + 1);
        }
    }
}
