/*
 * Wraps one Aspose.Cells workbook behind index-based calls for sheets, rows, columns, cell values,
 * formats, locking, formulas and workbook-level names. Every method works on the single private
 * workbook field; Load swaps in a workbook read from a stream, and Save writes whatever that field
 * holds as xlsx. Sheet, row and column arguments are zero-based indexes, except the string
 * overloads, which take a sheet key or an A1-style cell name. Named ranges are matched by their
 * RefersTo text, which SetCellName builds in the quoted-sheet, absolute form that
 * RemoveCellNamesToSheet later parses back.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using QuariNex.Controls.Wpf;

namespace QuariNex.iTWO.Office.Client.Common
{
    public class CALBETOCellWorkbook
    {
        /// <summary>
        /// The one workbook every method reads or changes; it is replaced wholesale by Load, so
        /// references to its sheets or cells from before a Load no longer belong to it.
        /// </summary>
        private Aspose.Cells.Workbook _workbook;

        public CALBETOCellWorkbook()
        {
            // The license is activated before the first Aspose workbook is created here, and Load
            // relies on that earlier activation rather than activating again.
            CALBETOAsposeCellsLicenseManager.ActivateLicense();
            _workbook = new Aspose.Cells.Workbook();
        }

        public void CalculateFormula()
        {
            // Recomputes every formula in the workbook, so values set through SetCellValue or
            // SetCellFormula are reflected in formula results before GetCellValue or Save.
            _workbook.CalculateFormula(true);
        }

        public void Save(Stream stream)
        {
            // The format is fixed to xlsx whatever was loaded.
            _workbook.Save(stream, Aspose.Cells.SaveFormat.Excel2007Xlsx);
        }

        public void Load(Stream stream)
        {
            _workbook = new Aspose.Cells.Workbook(stream);
        }

        public void ClearSheet(int index)
        {
            // An index outside the existing sheets is ignored silently; the sheet's cells are
            // cleared but the sheet itself stays.
            if (index>=0 && index<_workbook.Worksheets.Count)
            {
                _workbook.Worksheets[index].Cells.Clear();
            }
        }

        public void AssertSheet(string name, int index)
        {
            // Appends blank sheets until the index exists; for example, with one sheet and index
            // 3, three sheets are added and the last is named. An existing sheet at the index is
            // simply renamed.
            while (_workbook.Worksheets.Count<=index)
                _workbook.Worksheets.Add();
            _workbook.Worksheets[index].Name = name;
        }

        public void RenameSheet(string newName, int index)
        {
            // No range check, unlike ClearSheet and AssertSheet.
            _workbook.Worksheets[index].Name = newName;
        }

        public void InsertSheetAt(string name, int index)
        {
            _workbook.Worksheets.Insert(index, Aspose.Cells.SheetType.Worksheet, name);
        }


        #region Rows

        public void InsertRow(int sheet, int rowIndex)
        {
            _workbook.Worksheets[sheet].Cells.InsertRow(rowIndex);
        }
        //
        // Summary:
        //     Move a row to the destination.
        //
        // Parameters:
        //   sheet:           The sheet.
        //   sourceRowIndex:  The source row index.
        //   destRowIndex:    The destination row index.
        public void MoveRow(int sheet, int sourceRowIndex, int destRowIndex)
        {
            Aspose.Cells.Cells cells = _workbook.Worksheets[sheet].Cells;
            // Copying before deleting matters, since deleting first would lose the source.
            // Deleting the source row then shifts the rows below it up by one, so when
            // destRowIndex is greater than sourceRowIndex the copied row ends at destRowIndex - 1.
            cells.CopyRow(cells, sourceRowIndex, destRowIndex);
            cells.DeleteRow(sourceRowIndex);
        }

        public void CopyRow(int sheet, int sourceRowIndex, int destRowIndex)
        {
            Aspose.Cells.Cells cells = _workbook.Worksheets[sheet].Cells;
            cells.CopyRow(cells, sourceRowIndex, destRowIndex);
        }

        public void DeleteRow(int sheet, int row)
        {
            _workbook.Worksheets[sheet].Cells.DeleteRow(row);
        }

        #endregion Rows

        #region Cols

        public void InsertCol(int sheet, int columnIndex)
        {
            _workbook.Worksheets[sheet].Cells.InsertColumn(columnIndex,true);
        }
        //
        // Summary:
        //     Move a column to the destination.
        //
        // Parameters:
        //   sheet:            The sheet.
        //   sourceColumn:     The source column index.
        //   destCoulmn:       The destination column index.
        public void MoveCol(int sheet, int sourceColumn, int destCoulmn)
        {
            Aspose.Cells.Cells cells = _workbook.Worksheets[sheet].Cells;
            // Same copy-then-delete order as MoveRow; when destCoulmn is right of sourceColumn,
            // deleting the source shifts the copy one column left.
            cells.CopyColumn(cells, sourceColumn, destCoulmn);
            cells.DeleteColumn(sourceColumn);
        }

        public void CopyCol(int sheet, int sourceColumn, int destCoulmn)
        {
            Aspose.Cells.Cells cells = _workbook.Worksheets[sheet].Cells;
            cells.CopyColumn(cells, sourceColumn, destCoulmn);
        }

        public void DeleteCol(int sheet, int column)
        {
            _workbook.Worksheets[sheet].Cells.DeleteColumn(column, true);
        }


        #endregion Cols

        #region cell value

        public void SetCellValue(object cellValue, int sheetIndex, int rowIndex, int columnIndex)
        {
            _workbook.Worksheets[sheetIndex].Cells[rowIndex, columnIndex].Value = cellValue;
        }

        public object GetCellValue(int sheetIndex, int rowIndex, int columnIndex)
        {
            try
            {
                // Any failure, such as a sheet or cell index out of range, yields null, so a null
                // result cannot be told apart from an empty cell.
                return _workbook.Worksheets[sheetIndex].Cells[rowIndex, columnIndex].Value;
            }
            catch (Exception)
            {
                return null;
            }
        }

        public object GetCellValue(string sheetIndex, string cellName)
        {
            try
            {
                // Looks up the worksheet by the string key and the cell by its A1-style name; any
                // failure returns null.
                return _workbook.Worksheets[sheetIndex].Cells[cellName].Value;
            }
            catch (Exception)
            {
                return null;
            }
        }

        #endregion cell value

        #region cell number format

        public void SetCellNumberFormat(int cellNumberFormat, int sheetIndex, int rowIndex, int columnIndex)
        {
            Aspose.Cells.Cell cell = _workbook.Worksheets[sheetIndex].Cells[rowIndex, columnIndex];
            if(cell != null)
            {
                // The number value is a built-in format index. Only that field changes, and the
                // style is written back with SetStyle so the cell's other formatting is kept.
                Aspose.Cells.Style cellStyle = cell.GetStyle();
                cellStyle.Number = cellNumberFormat;
                cell.SetStyle(cellStyle);
            }
        }

        #endregion

        public void SetCellProtected(int sheetIndex, string cellName, bool isProtected)
        {
            Aspose.Cells.Cell cell = _workbook.Worksheets[sheetIndex].Cells[cellName];
            if (cell != null)
            {
                Aspose.Cells.Style cellStyle = cell.GetStyle();
                // Locking takes effect in Excel only once the worksheet itself is protected.
                cellStyle.IsLocked = isProtected;
                cell.SetStyle(cellStyle);
            }
        }

        public void SetCellProtected(int sheetIndex, int rowIndex, int columnIndex, bool isProtected)
        {
            Aspose.Cells.Cell cell = _workbook.Worksheets[sheetIndex].Cells[rowIndex, columnIndex];
            if (cell != null)
            {
                Aspose.Cells.Style cellStyle = cell.GetStyle();
                cellStyle.IsLocked = isProtected;
                cell.SetStyle(cellStyle);
            }
        }

        public void SetCellFormula(int sheetIndex, int rowIndex, int columnIndex, string formula)
        {
            _workbook.Worksheets[sheetIndex].Cells[rowIndex, columnIndex].Formula = formula;
        }

        public void SetCellFormula(int sheetIndex, string cellName, string formula)
        {
            _workbook.Worksheets[sheetIndex].Cells[cellName].Formula = formula;
        }

        #region  names

        public void SetCellName(string refName, int sheet, int row, int col)
        {
            string sheetName = _workbook.Worksheets[sheet].Name;
            string colStr = GetColumnTitle(col);
            string rowStr = (row + 1).ToString();
            // Builds an absolute reference with the sheet name quoted and inner apostrophes
            // doubled; for sheet Q1's, row 4 and column 2 this gives ='Q1''s'!$C$5.
            string refersTo = string.Format("='{0}'!${1}${2}", sheetName.Replace("'", "''"), colStr, rowStr);
            SetCellName(refName, refersTo);
        }

        public void SetCellName(string refName, string refersTo)
        {
            if (string.IsNullOrEmpty(refersTo))
                return;
            // Ensures the reference starts with '=', so RefersTo comparisons below and in
            // RemoveCellName use the same form.
            if (refersTo[0].CompareTo('=') != 0)
                refersTo = refersTo.Insert(0, "=");

            Aspose.Cells.Name cellName = null;
            try
            {
                // A lookup that throws is treated the same as a missing name, and the name is then
                // added.
                cellName = _workbook.Worksheets.Names[refName];
            }
            catch (Exception)
            {
                cellName = null;
            }
            if (cellName==null)
            {
                _workbook.Worksheets.Names.Add(refName);
                cellName = _workbook.Worksheets.Names[refName];
            }
            // Only a changed reference is written, and SheetIndex is reset to 0 only in that case;
            // a name already pointing at the same text keeps its SheetIndex.
            if (cellName != null && cellName.RefersTo != refersTo)
            {
                cellName.RefersTo = refersTo;
                cellName.SheetIndex = 0;
            }
        }

        public void RemoveCellName(string refersTo)
        {
            if (string.IsNullOrEmpty(refersTo))
                return;
            if (refersTo[0].CompareTo('=') != 0)
                refersTo = refersTo.Insert(0, "=");
  
            string strRefersTo;
            // Walks backwards so RemoveAt does not shift entries that are still to be checked;
            // every name whose reference equals the text exactly, including the leading '=', is
            // removed, duplicates included.
            for (int index = _workbook.Worksheets.Names.Count - 1; index >= 0; index--)
            {
                Aspose.Cells.Name cellName = _workbook.Worksheets.Names[index];
                strRefersTo = cellName.RefersTo;
                if (!string.IsNullOrEmpty(strRefersTo) &&
                    string.Equals(strRefersTo, refersTo))
                {
                    _workbook.Worksheets.Names.RemoveAt(index);
                }
            }
        }

        public void RemoveCellNamesToSheet(int sheetIndex)
        {
            string workSheetName = null;
            // A sheet index beyond the sheet count leaves the name null and the method returns
            // without removing anything.
            if (_workbook.Worksheets.Count > sheetIndex)
                workSheetName = _workbook.Worksheets[sheetIndex].Name;
            if (string.IsNullOrEmpty(workSheetName))
                return;

            for (int index = _workbook.Worksheets.Names.Count - 1; index >= 0; index--)
            {
                Aspose.Cells.Name cellName = _workbook.Worksheets.Names[index];
                string strRefersTo = cellName.RefersTo;
                if (!string.IsNullOrEmpty(strRefersTo) && strRefersTo.IndexOf('=') == 0)
                    strRefersTo = strRefersTo.Remove(0, 1);
                if (!string.IsNullOrEmpty(strRefersTo))
                {
                    // Keeps only the text before '!', the sheet part of the reference; a reference
                    // without '!' is compared whole.
                    string[] parts = strRefersTo.Split('!');
                    if (parts.Length > 1)
                        strRefersTo = parts[0];
                    // Matches both the bare sheet name and the quoted form SetCellName writes; for
                    // example, ='Q1''s'!$C$5 reduces to 'Q1''s' and matches sheet Q1's.
                    if (string.Equals(strRefersTo, workSheetName) ||
                        string.Equals(strRefersTo, "'" + workSheetName.Replace("'", "''") + "'"))
                    {
                        _workbook.Worksheets.Names.RemoveAt(index);
                    }
                }
            }
        }

        public List<KeyValuePair<string, string>> GetCellNames()
        {
            List<KeyValuePair<string,string>> cellNames = new List<KeyValuePair<string,string>>();
            string strRefersTo;
            foreach (Aspose.Cells.Name cellName in _workbook.Worksheets.Names)
            {
                strRefersTo = cellName.RefersTo;
                // Each pair holds the name's text and its reference with the leading '=' stripped;
                // names with an empty reference are left out.
                if (!string.IsNullOrEmpty(strRefersTo) && strRefersTo[0] == '=')
                    strRefersTo = strRefersTo.Remove(0, 1);
                if(!string.IsNullOrEmpty(strRefersTo))
                {
                    cellNames.Add(
                        new KeyValuePair<string,string>(cellName.Text, strRefersTo));
                }
            }
            return cellNames;
        }

        #endregion names

        #region help
        /// <summary>
        /// Converts a zero-based column index to Excel letters in bijective base 26. The remainder
        /// picks the last letter, and the quotient minus one is converted recursively for the
        /// letters before it: 0 gives A, 25 gives Z, 26 gives AA, 27 gives AB, 701 gives ZZ and 702
        /// gives AAA.
        /// </summary>
        private string GetColumnTitle(int columnIndex)
        {
            string text = string.Empty;
            switch (columnIndex % 26)
            {
                case 0:
                    text = "A";
                    break;
                case 1:
                    text = "B";
                    break;
                case 2:
                    text = "C";
                    break;
                case 3:
                    text = "D";
                    break;
                case 4:
                    text = "E";
                    break;
                case 5:
                    text = "F";
                    break;
                case 6:
                    text = "G";
                    break;
                case 7:
                    text = "H";
                    break;
                case 8:
                    text = "I";
                    break;
                case 9:
                    text = "J";
                    break;
                case 10:
                    text = "K";
                    break;
                case 11:
                    text = "L";
                    break;
                case 12:
                    text = "M";
                    break;
                case 13:
                    text = "N";
                    break;
                case 14:
                    text = "O";
                    break;
                case 15:
                    text = "P";
                    break;
                case 16:
                    text = "Q";
                    break;
                case 17:
                    text = "R";
                    break;
                case 18:
                    text = "S";
                    break;
                case 19:
                    text = "T";
                    break;
                case 20:
                    text = "U";
                    break;
                case 21:
                    text = "V";
                    break;
                case 22:
                    text = "W";
                    break;
                case 23:
                    text = "X";
                    break;
                case 24:
                    text = "Y";
                    break;
                case 25:
                    text = "Z";
                    break;
            }
            // A negative index matches no case, skips this branch and returns an empty string.
            if (columnIndex >= 26)
            {
                columnIndex /= 26;
                text = this.GetColumnTitle(columnIndex - 1) + text;
            }
            return text;
        } 
        #endregion
    }
}
