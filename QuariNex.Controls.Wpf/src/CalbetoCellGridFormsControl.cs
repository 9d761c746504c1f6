using System;
using System.IO;
using System.Collections.Generic;

using Aspose.Cells.GridDesktop;
using Aspose.Cells.GridDesktop.ToolBar;

namespace QuariNex.Controls.Wpf
{
    public class CalbetoCellGridFormsControl : System.Windows.Forms.UserControl
    {
        #region CellDataChanged

        /// <summary>
        /// Occurs when the data in a cell has changed. 
        /// </summary>
        public event Aspose.Cells.GridDesktop.CellEventHandler CellDataChanged;
        #endregion

        #region Constructor

        public CalbetoCellGridFormsControl()
        {
            CALBETOAsposeCellsLicenseManager.ActivateLicense();
            InitializeComponent();
            this.formulaBar.GridDesktop = this.gridDesktopEx;            
            this.gridDesktopEx.CellClick += new Aspose.Cells.GridDesktop.CellEventHandler(gridDesktopEx_CellClick);
            this.gridDesktopEx.CellDataChanged += OnCellDataChanged;
        }
        #endregion

        #region Fields

        readonly int _minColumnNumber = 64;
        readonly int _minRowNumber = 256;
        private bool _worksheetIsProtected = true;
        #endregion

        #region Methods

        #region Protected Methods
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Event Handler
        private void gridDesktopEx_CellClick(object sender, Aspose.Cells.GridDesktop.CellEventArgs e)
        {
            ProtectWorksheets(_worksheetIsProtected);

            if (e.Cell.GetStyle().CellLocked)
            {
                this.formulaBar.Enabled = false;
            }
            else
            {
                this.formulaBar.Enabled = true;
            }
        }
        #endregion Event Handler
        #region Public Methods

        public void ProtectWorksheets(bool protect)
        {
            _worksheetIsProtected = protect;

            for (int ii = 0; ii < gridDesktopEx.Worksheets.Count; ii++)
            {
                gridDesktopEx.Worksheets[ii].Protected = protect;
            }
        }

        public void ChangeProtectionOfActualSheet()
        {
            Worksheet worksheet = gridDesktopEx.GetActiveWorksheet();
            if (worksheet != null)
            {
                worksheet.Protected = !worksheet.Protected;
            }
        }

        public bool GetActiveSheetProtected()
        {
            bool result = false;
            Worksheet worksheet = gridDesktopEx.GetActiveWorksheet();
            if (worksheet != null)
            {
                result = worksheet.Protected;
            }
            return result;
        }

        /// <summary>
        /// Add empty sheet.
        /// </summary>
        public void AddSheet()
        {
            gridDesktopEx.Worksheets.Add();
        }

        /// <summary>
        /// Delete actually shown sheet.
        /// </summary>
        public void DeleteActiveSheet()
        {
            DeleteSheet(GetActiveSheetIndex());
        }

        /// <summary>
        /// Delete the sheet with the given index.
        /// </summary>
        /// <param name="sheetIndex">Index of sheet</param>
        public void DeleteSheet(int sheetIndex)
        {
            if (gridDesktopEx.Worksheets.Count <= sheetIndex)
            {
                return;
            }
            gridDesktopEx.Worksheets.Remove(sheetIndex);
        }

        /// <summary>
        /// Create sheet with given name and index (if the index is too large, empty sheets will be added until the index had a valid value ...). 
        /// </summary>
        /// <param name="sheetName">Name of new sheet</param>
        /// <param name="sheetIndex">Index of new sheet</param>
        public void CreateSheet(string sheetName, int sheetIndex)
        {
            while (gridDesktopEx.Worksheets.Count <= sheetIndex)
            {
                gridDesktopEx.Worksheets.Add();
            }
            gridDesktopEx.Worksheets[sheetIndex].Name = sheetName;
        }

        /// <summary>
        /// Rename sheet with the given index.
        /// </summary>
        /// <param name="sheetName">New name of sheet</param>
        /// <param name="sheetIndex">Index of sheet</param>
        public void RenameSheet(string sheetName, int sheetIndex)
        {
            if (gridDesktopEx.Worksheets.Count > sheetIndex)
            {
                Worksheet worksheet = gridDesktopEx.Worksheets[sheetIndex];
                if (worksheet != null)
                {
                    worksheet.Name = sheetName;
                }
            }
        }

        /// <summary>
        /// Return index of active sheet.
        /// </summary>
        /// <returns>Index of active sheet</returns>
        public int GetActiveSheetIndex()
        {
            return gridDesktopEx.ActiveSheetIndex;
        }

        /// <summary>
        /// Set given sheet as actual sheet
        /// </summary>
        /// <param name="sheetIndex">Sheet index</param>
        public void SetActiveSheet(int sheetIndex)
        {
            if (sheetIndex >= 0 && sheetIndex < gridDesktopEx.Worksheets.Count)
            {
                gridDesktopEx.ActiveSheetIndex = sheetIndex;
            }
        }

        /// <summary>
        /// Return name of sheet with the given index.
        /// </summary>
        /// <param name="sheetIndex">Index of sheet</param>
        /// <returns>Return name of sheet</returns>
        public string GetSheetName(int sheetIndex)
        {
            string result = System.String.Empty;
            if (gridDesktopEx.Worksheets.Count > sheetIndex)
            {
                result = gridDesktopEx.Worksheets[sheetIndex].Name;
            }
            return result;
        }
        
        /// <summary>
        /// Insert sheet with indicated name and index (in between - no empty sheets will be created). 
        /// </summary>
        /// <param name="sheetName">Name of new sheet</param>
        /// <param name="sheetIndex">Index of new sheet</param>
        public void InsertSheetAt(string sheetName, int sheetIndex)
        {
            gridDesktopEx.Worksheets.Insert(sheetIndex, sheetName);
        }

        /// <summary>
        /// Set value of cell.
        /// </summary>
        /// <param name="cellValue">Value for cell</param>
        /// <param name="sheetIndex">Index of sheet</param>
        /// <param name="rowIndex">Index of row</param>
        /// <param name="columnIndex">Index of column</param>
        public void SetCellValue(object cellValue, int sheetIndex, int rowIndex, int columnIndex)
        {
            while (gridDesktopEx.Worksheets.Count <= sheetIndex)
            {
                gridDesktopEx.Worksheets.Add();
            }
            gridDesktopEx.Worksheets[sheetIndex].Cells[rowIndex, columnIndex].Value = cellValue;
        }

        /// <summary>
        /// Set custom format of cell (e.g. 0.00).
        /// </summary>
        /// <param name="format">Format of cell</param>
        /// <param name="sheetIndex">Index of sheet</param>
        /// <param name="rowIndex">Index of row</param>
        /// <param name="columnIndex">Index of column</param>
        public void SetCellFormat(string format, int sheetIndex, int rowIndex, int columnIndex)
        {
            while (gridDesktopEx.Worksheets.Count <= sheetIndex)
            {
                gridDesktopEx.Worksheets.Add();
            }
            GridCell cell = gridDesktopEx.Worksheets[sheetIndex].Cells[rowIndex, columnIndex];
            if (cell != null)
            {
                Style cellStyle = cell.GetStyle();
                cellStyle.Custom = format;
                cell.SetStyle(cellStyle);
            }
        }

        /// <summary>
        /// Set the given cell protected.
        /// </summary>
        /// <param name="sheetIndex">0-based index of sheet</param>
        /// <param name="rowIndex">0-based index of row</param>
        /// <param name="columnIndex">0-based index of column</param>
        /// <param name="isProtected">True, if cell has to be set to protected</param>
        public void SetCellProtected(int sheetIndex, int rowIndex, int columnIndex, bool isProtected)
        {
            while (gridDesktopEx.Worksheets.Count <= sheetIndex)
            {
                gridDesktopEx.Worksheets.Add();
            }
            GridCell keyCell = gridDesktopEx.Worksheets[sheetIndex].Cells[rowIndex, columnIndex];
            keyCell.Protected = isProtected;
        }

        /// <summary>
        /// Set cell name for cell specified by its indices.
        /// </summary>
        /// <param name="cellName">Name of cell</param>
        /// <param name="sheetIndex">0-based index of sheet</param>
        /// <param name="rowIndex">0-based index of row</param>
        /// <param name="columnIndex">0-based index of column</param>
        public void SetCellName(string cellName, int sheetIndex, int rowIndex, int columnIndex)
        {
            while (gridDesktopEx.Worksheets.Count <= sheetIndex)
            {
                gridDesktopEx.Worksheets.Add();
            }
            string sheetName = gridDesktopEx.Worksheets[sheetIndex].Name;
            string strColumn = this.GetColumnTitle(columnIndex);
            string strRow = (rowIndex + 1).ToString();
            string sdebuginfo = System.String.Format("Sheetname for setting cell name is {0}!\n", sheetName);
            string refersTo = System.String.Format("={0}!{1}{2}", sheetName, strColumn, strRow);
            this.RemoveCellName(refersTo);
            refersTo = System.String.Format("='{0}'!{1}{2}", sheetName, strColumn, strRow);
            this.RemoveCellName(refersTo);
            refersTo = System.String.Format("={0}!${1}${2}", sheetName, strColumn, strRow);
            this.RemoveCellName(refersTo);
            refersTo = System.String.Format("='{0}'!${1}${2}", sheetName, strColumn, strRow);
            this.RemoveCellName(refersTo);
            refersTo = System.String.Format("{0}!{1}{2}", sheetName, strColumn, strRow);
            this.RemoveCellName(refersTo);
            refersTo = System.String.Format("'{0}'!{1}{2}", sheetName, strColumn, strRow);
            this.RemoveCellName(refersTo);
            refersTo = System.String.Format("'{0}'!${1}${2}", sheetName, strColumn, strRow);
            this.RemoveCellName(refersTo);
            refersTo = System.String.Format("{0}!${1}${2}", sheetName, strColumn, strRow);
            this.SetCellName(cellName, refersTo);
        }

        /// <summary>
        /// Set cell name for cell specified by the formula.
        /// </summary>
        /// <param name="cellName">Name of cell</param>
        /// <param name="refersTo">Formula</param>
        public void SetCellName(string cellName, string refersTo)
        {
            if (System.String.IsNullOrEmpty(refersTo))
            {
                return;
            }
            if (System.String.IsNullOrEmpty(cellName))
            {
                System.String.Format("Name refering to cell {0} is to be deleted\n", refersTo);
            }
            else
            {
                System.String.Format("Name {0} refering to cell {1} is to be set\n", cellName, refersTo);
            }            
            this.RemoveCellName(refersTo);
            if (!System.String.IsNullOrEmpty(cellName))
            {
                gridDesktopEx.Names.Add(cellName, refersTo); 
            }
        }

        /// <summary>
        /// Remove cell name for cell specified by the formula.
        /// </summary>
        /// <param name="refersTo">Formula to cell</param>
        public void RemoveCellName(string refersTo)
        {
            if (System.String.IsNullOrEmpty(refersTo))
            {
                return;
            }
            
            for (int index = gridDesktopEx.Names.Count - 1; index >= 0; index--)
            {
                Name thatName = gridDesktopEx.Names[index];                
                string thatRefersTo = thatName.RefersTo;
                if (!System.String.IsNullOrEmpty(thatRefersTo))
                {
                    if (thatRefersTo.IndexOf('=') == 0)
                    {
                        thatRefersTo = thatRefersTo.Remove(0, 1);
                    }
                }
                if (!System.String.IsNullOrEmpty(thatRefersTo))
                {
                    if (System.String.Equals(thatRefersTo, refersTo))
                    {
                        gridDesktopEx.Names.RemoveAt(index);
                        System.String.Format("Name {0} refering to cell {1} was deleted\n", thatName.Text, refersTo);
                    }
                }
            }
        }

        /// <summary>
        /// Remove all cell names for all cells specified by the sheet index.
        /// </summary>
        /// <param name="sheetIndex">Sheet index</param>
        public void RemoveCellNamesToSheet(int sheetIndex)
        {
            string sheetName = null;
            if (gridDesktopEx.Worksheets.Count > sheetIndex)
            {
                sheetName = gridDesktopEx.Worksheets[sheetIndex].Name;
            }
            if(System.String.IsNullOrEmpty(sheetName))
            {
                return;
            }

            for (int index = gridDesktopEx.Names.Count - 1; index >= 0; index--)
            {
                Name thatName = gridDesktopEx.Names[index];
                string thatRefersTo = thatName.RefersTo;
                if (!System.String.IsNullOrEmpty(thatRefersTo))
                {
                    if (thatRefersTo.IndexOf('=') == 0)
                    {
                        thatRefersTo = thatRefersTo.Remove(0, 1);
                    }
                }
                if (!System.String.IsNullOrEmpty(thatRefersTo))
                {
                    string[] words = thatRefersTo.Split('!');
                    if (words.Length > 1)
                    {
                        thatRefersTo = words[0];
                    }
                    if (System.String.Equals(thatRefersTo, sheetName))
                    {
                        gridDesktopEx.Names.RemoveAt(index);
                    }
                }
            }
        }

        /// <summary>
        /// Set number format for the cell specified by the indices.
        /// </summary>
        /// <param name="cellNumberFormat">Number format used for the cell</param>
        /// <param name="sheetIndex">0-based index of sheet</param>
        /// <param name="rowIndex">0-based index of row</param>
        /// <param name="columnIndex">0-based index of column</param>
        public void SetCellNumberFormat(int cellNumberFormat, int sheetIndex, int rowIndex, int columnIndex)
        {
            while (gridDesktopEx.Worksheets.Count <= sheetIndex)
            {
                gridDesktopEx.Worksheets.Add();
            }
            GridCell cell = gridDesktopEx.Worksheets[sheetIndex].Cells[rowIndex, columnIndex];
            if (cell != null)
            {
                Style cellStyle = cell.GetStyle();
                cellStyle.NumberFormat = cellNumberFormat;
                cell.SetStyle(cellStyle);
            }
        }

       
        /// <summary>
        /// Return value of cell.
        /// </summary>
        /// <param name="sheetName">Name of sheet</param>
        /// <param name="cellName">Name of cell</param>
        /// <returns>Value of cell</returns>
        public object GetCellValue(string sheetName, string cellName)
        {
            try
            {
                Worksheet sheet = gridDesktopEx.Worksheets[sheetName];
                return sheet.Cells[cellName].Value;
            }
            catch(System.Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Return value of cell.
        /// </summary>
        /// <param name="sheetIndex">Index of sheet</param>
        /// <param name="rowIndex">Index of row</param>
        /// <param name="columnIndex">Index of column</param>
        /// <returns>Value of cell</returns>
        public object GetCellValue(int sheetIndex, int rowIndex, int columnIndex)
        {
            while (gridDesktopEx.Worksheets.Count <= sheetIndex)
            {
                gridDesktopEx.Worksheets.Add();
            }
            return gridDesktopEx.Worksheets[sheetIndex].Cells[rowIndex, columnIndex].Value;
        }

        /// <summary>
        /// Get formula of cell.
        /// </summary>
        /// <param name="sheetIndex">Index of sheet</param>
        /// <param name="rowIndex">Index of row</param>
        /// <param name="columnIndex">Index of column</param>
        /// <returns>Formula of the cell</returns>
        public string GetCellFormula(int sheetIndex, int rowIndex, int columnIndex)
        {
            while (gridDesktopEx.Worksheets.Count <= sheetIndex)
            {
                gridDesktopEx.Worksheets.Add();
            }
            return gridDesktopEx.Worksheets[sheetIndex].Cells[rowIndex, columnIndex].Formula;
        }

        /// <summary>
        /// Get the location of the focused cell.
        /// </summary>
        public string GetFocusedCellLocation()
        {
            string result = String.Empty;
            Worksheet worksheet = gridDesktopEx.GetActiveWorksheet();
            if (worksheet != null)
            {
                CellLocation location = worksheet.GetFocusedCellLocation();
                result = String.Format(
                    "{0}!${1}${2}",
                    worksheet.Name,
                    GetColumnTitle(location.Column),
                    location.Row + 1);
            }
            return result;
        }

        /// <summary>
        /// Return cell names as list.
        /// </summary>
        /// <returns>Cell names and according cell references as list</returns>
        public List<KeyValuePair<string, string>> GetCellNames()
        {
            List<KeyValuePair<string, string>> result = new List<KeyValuePair<string, string>>();
            for (int cellIndex = 0; cellIndex < gridDesktopEx.Names.Count; cellIndex++)
            {
                Name thatName = gridDesktopEx.Names[cellIndex];
                string thatRefersTo = thatName.RefersTo;
                if( !String.IsNullOrEmpty(thatRefersTo))
                {
                    if (thatRefersTo.IndexOf('=') == 0 )
                    {
                        thatRefersTo = thatRefersTo.Remove(0, 1);
                    }
                }
                if (!String.IsNullOrEmpty(thatRefersTo))
                {
                    result.Add(new KeyValuePair<string,string>(thatName.Text, thatRefersTo));
                }
            }
            return result;
        }
        
        /// <summary>
        /// Save the actual workbook to a byte array.
        /// </summary>
        /// <returns>Byte array containing the workbook</returns>
        public byte[] ExportExcelFile()
        {
            MemoryStream memoryStream = new MemoryStream();
            gridDesktopEx.ExportExcelFile(memoryStream, FileFormatType.Xlsx);
            return memoryStream.ToArray();
        }

        /// <summary>
        /// Load a workbook from a byte array.
        /// </summary>
        /// <param name="fileBytes">Byte array containing the workbook</param>
        public void ImportExcelFile(byte[] fileBytes)
        {
            MemoryStream memoryStream = new MemoryStream();
            memoryStream.Write(fileBytes, 0, fileBytes.Length);            
            memoryStream.Position = 0;
            gridDesktopEx.ImportExcelFile(memoryStream, true);
            this.SetDefaultRowColumns();
            gridDesktopEx.ActiveSheetIndex = 0;
            gridDesktopEx.Worksheets[0].SetFocusedCell(0, 0);
        }

        /// <summary>
        /// Save the actual workbook to a file.
        /// </summary>
        /// <param name="fileName">Name of the excel file to generate</param>
        public void SaveExcelFile(string fileName)
        {
            if (System.String.IsNullOrEmpty(fileName))
            {
                return;
            }
            gridDesktopEx.ExportExcelFile(fileName, FileFormatType.Xlsx);            
        }

        /// <summary>
        /// Load a workbook from a file.
        /// </summary>
        /// <param name="fileName">Name of the excel file to load</param>
        public void LoadExcelFile(string fileName)
        {
            if (System.String.IsNullOrEmpty(fileName))
            {
                return;
            }
            if (!System.IO.File.Exists(fileName))
            {
                return;
            }

            gridDesktopEx.ImportExcelFile(fileName, true);
        }

        /// <summary>
        /// Copy the sheet with the given index of the template and append it to the actual workbook.
        /// </summary>
        /// <param name="fileBytes">Byte array containing the workbook</param>
        /// <param name="sheetIndex">Index of the sheet to be copied</param>
        public void CopySheet(byte[] fileBytes, int sheetIndex)
        {
            MemoryStream memoryStream = new MemoryStream();
            memoryStream.Write(fileBytes, 0, fileBytes.Length);
            memoryStream.Position = 0;
            Aspose.Cells.Workbook workbook = new Aspose.Cells.Workbook(memoryStream);            

            if (workbook.Worksheets.Count > sheetIndex)
            {
                Aspose.Cells.Worksheet insertSheet = workbook.Worksheets[sheetIndex];
                
                MemoryStream memStream = new MemoryStream();
                gridDesktopEx.ExportExcelFile(memStream);                
                memStream.Position = 0;
                Aspose.Cells.Workbook targetWorkbook = new Aspose.Cells.Workbook(memStream);

                targetWorkbook.Worksheets.Add();
                targetWorkbook.Worksheets[targetWorkbook.Worksheets.Count - 1].Copy(insertSheet);

                memStream = targetWorkbook.SaveToStream();                
                gridDesktopEx.ImportExcelFile(memStream);
                gridDesktopEx.ActiveSheetIndex = gridDesktopEx.Worksheets.Count - 1;
                this.SetDefaultRowColumns();
            }
        }

        /// <summary>
        /// Clear all cells of the sheet with the given index by deleting the sheet and creating a new sheet with the same name at given position.
        /// </summary>
        /// <param name="sheetIndex">Index of the sheet to be cleared</param>
        public void ClearSheet(int sheetIndex)
        {
            if (gridDesktopEx.Worksheets.Count <= sheetIndex)
            {
                return;
            }
            string sheetName = gridDesktopEx.Worksheets[sheetIndex].Name;
                
            this.DeleteSheet(sheetIndex);
            gridDesktopEx.Worksheets.Insert(sheetIndex, sheetName);            
        }

        /// <summary>
        /// Clear the cells in the given range of the sheet with the given index.
        /// </summary>
        /// <param name="sheetIndex">Index of the sheet to be cleared</param>
        public void ClearCells(int sheetIndex, int firstRow, int lastRow, int firstCol, int lastCol)
        {
            Worksheet sheet = null;
            if (gridDesktopEx.Worksheets.Count > sheetIndex)
            {
                sheet = gridDesktopEx.Worksheets[sheetIndex];
            }
            if (sheet != null && firstRow <= lastRow && firstCol <= lastCol)
            {
                for (int ii = firstRow; ii <= lastRow; ii++)
                {
                    for (int jj = firstCol; jj <= lastCol; jj++)
                    {
                        GridCell cell = sheet.Cells[ii, jj];
                        if (cell != null)
                        {
                            cell.Protected = false;
                            cell.Value = @"";
                        }
                        else
                        {
                            System.String.Format("Clear cells: On sheet {0} in row {1} and column {2} no cell was found\n", sheetIndex, ii, jj);
                        }
                    }
                }
            }
            else
            {
                if (sheet == null)
                {
                    System.String.Format("Clear cells: Sheet {0} does not exist\n", sheetIndex);
                }
                if (firstRow > lastRow)
                {
                    System.String.Format("Clear cells: First row {0} must be less or equal last row {1}\n", firstRow, lastRow);
                }
                if (firstCol > lastCol)
                {
                    System.String.Format("Clear cells: First column {0} must be less or equal last column {1}\n", firstCol, lastCol);
                }
            }
        }
      
        /// <summary>
        /// Run all formula in the WorkBook.
        /// </summary>
        public void RunAllFormulas()
        {
            gridDesktopEx.RunAllFormulas();
            gridDesktopEx.Refresh();
        }

        /// <summary>
        /// Get flag specifying whether the workbook will be recalculated after each changed cell.
        /// </summary>
        /// <returns>True if workbook will be recalculated</returns>
        public bool GetRecalculateFormulas()
        {
            return gridDesktopEx.RecalculateFormulas;
        }

        /// <summary>
        /// Set flag specifying whether the workbook will be recalculated after each changed cell.
        /// </summary>
        /// <param name="recalculateFormulas">True if the workbook will be recalculated</param>
        public void SetRecalculateFormulas(bool recalculateFormulas)
        {
            gridDesktopEx.RecalculateFormulas = recalculateFormulas;
        }

        /// <summary>
        /// Set flag specifying whether all sheets are protected.
        /// </summary>
        public void SetProtected(bool isProtected)
        {
            ProtectWorksheets(isProtected);
        }

        /// <summary>
        /// Returns flag specifying whether the given sheet is protected.
        /// </summary>
        /// <param name="sheetIndex">0-based index of sheet</param>
        /// <returns>True if sheet is protected</returns>
        public bool GetSheetProtected(int sheetIndex)
        {
            bool result = false;
            if (gridDesktopEx.Worksheets.Count > sheetIndex)
            {
                Worksheet worksheet = gridDesktopEx.Worksheets[sheetIndex];
                if (worksheet != null)
                {
                    result = worksheet.Protected;
                }
            }
            return result;
        }

        /// <summary>
        /// Set flag specifying whether the sheet with the given index is protected.
        /// </summary>
        /// <param name="sheetIndex">0-based index of sheet</param>
        /// <param name="isProtected">True if sheet is to be set protected</param>
        public void SetSheetProtected(int sheetIndex, bool isProtected)
        {
            if (gridDesktopEx.Worksheets.Count <= sheetIndex)
            {
                return;
            }
            Worksheet worksheet = gridDesktopEx.Worksheets[sheetIndex];
            if (worksheet != null)
            {
                worksheet.Protected = isProtected;
            }
        }

        /// <summary>
        /// Add empty rows to a sheet given by index.
        /// </summary>
        /// <param name="nSheetIndex">Sheet index to add empty rows to.</param>
        /// <param name="nRowIndex">Row index where empty rows will be added (old rows with higher indices will be moved downwards).</param>
        /// <param name="nNumber">Number of rows to be added.</param>
        public void InsertEmptyRows(int nSheetIndex, int nRowIndex, int nNumber)
        {
            Worksheet sheet = gridDesktopEx.Worksheets[nSheetIndex];
            if (sheet != null)
            {
                for (; nNumber > 0; --nNumber)
                {
                    sheet.InsertRow(nRowIndex);                        
                }
            }
        }

        /// <summary>
        /// Add empty columns to a sheet given by index.
        /// </summary>
        /// <param name="nSheetIndex">Sheet index to add empty columns to.</param>        
        /// <param name="nColIndex">Column index where empty columns will be added (old columns with higher indices will be moved to the right).</param>        
        /// <param name="nNumber">Number of columns to be added.</param>
        public void InsertEmptyCols(int nSheetIndex, int nColIndex, int nNumber)
        {
            Worksheet sheet = gridDesktopEx.Worksheets[nSheetIndex];
            if (sheet != null)
            {
                for (; nNumber > 0; --nNumber)
                {
                    sheet.InsertColumn(nColIndex);
                }
            }
        }

        /// <summary>
        /// Raise the CellDataChanged event.
        /// </summary>
        /// <param name="sender">Sender of this event</param>
        /// <param name="e">Event data</param>
        private void OnCellDataChanged(object sender, CellEventArgs e)
        {
            if (CellDataChanged != null)
            {
                CellDataChanged(sender, e);
            }
        }

        #endregion

        #region Helper Methods

        /// <summary>
        /// Get title of column with the given index.
        /// </summary>
        /// <param name="columnIndex">Column index</param>
        private string GetColumnTitle(int columnIndex)
        {
            string result = System.String.Empty;
            int modulo = columnIndex % 26;
            switch (modulo)
            {
                case 0:
                    result = "A";
                    break;
                case 1:
                    result = "B";
                    break;
                case 2:
                    result = "C";
                    break;
                case 3:
                    result = "D";
                    break;
                case 4:
                    result = "E";
                    break;
                case 5:
                    result = "F";
                    break;
                case 6:
                    result = "G";
                    break;
                case 7:
                    result = "H";
                    break;
                case 8:
                    result = "I";
                    break;
                case 9:
                    result = "J";
                    break;
                case 10:
                    result = "K";
                    break;
                case 11:
                    result = "L";
                    break;
                case 12:
                    result = "M";
                    break;
                case 13:
                    result = "N";
                    break;
                case 14:
                    result = "O";
                    break;
                case 15:
                    result = "P";
                    break;
                case 16:
                    result = "Q";
                    break;
                case 17:
                    result = "R";
                    break;
                case 18:
                    result = "S";
                    break;
                case 19:
                    result = "T";
                    break;
                case 20:
                    result = "U";
                    break;
                case 21:
                    result = "V";
                    break;
                case 22:
                    result = "W";
                    break;
                case 23:
                    result = "X";
                    break;
                case 24:
                    result = "Y";
                    break;
                case 25:
                    result = "Z";
                    break;
                default:
                    result = "";
                    break;
            }
            if (columnIndex >= 26)
            {
                columnIndex = columnIndex / 26;
                result = GetColumnTitle(columnIndex - 1) + result;
            }
            return result;
        }

        private void SetDefaultRowColumns()
        {
            for (int sheetIndex = 0; sheetIndex < gridDesktopEx.Worksheets.Count; sheetIndex++)
            {
                Worksheet worksheet = gridDesktopEx.Worksheets[sheetIndex];
                if (worksheet != null)
                {
                    while (worksheet.ColumnsCount < _minColumnNumber)
                    {
                        worksheet.AddColumn();
                    }
                    while (worksheet.RowsCount < _minRowNumber)
                    {
                        worksheet.AddRow();
                    }
                }
            }
        }

        #endregion

        #region Edit Methods

        public void OpenFindDialog()
        {
            this.gridDesktopEx.OpenFindReplaceDialog(true);
        }

        public void OpenFindReplaceDialog()
        {
            gridDesktopEx.OpenFindReplaceDialog(false);
        }

        public bool CanCut()
        {
            if (this.Enabled && this.gridDesktopEx.ContainsFocus)
            {
                return true;
            }
            return false;
        }

        public void Cut()
        {
            if (this.Enabled && this.gridDesktopEx.ContainsFocus)
            {
                this.gridDesktopEx.Cut();
            }
        }

        public bool CanCopy()
        {
            if (this.Enabled && this.gridDesktopEx.ContainsFocus)
            {
                return true;
            }
            return false;
        }

        public void Copy()
        {
            if (this.Enabled && this.gridDesktopEx.ContainsFocus)
            {
                this.gridDesktopEx.Copy();
            }
        }

        public bool CanPaste()
        {
            if (this.Enabled && this.gridDesktopEx.ContainsFocus)
            {
                return true;
            }
            return false;
        }

        public void Paste()
        {
            if(this.Enabled 
                && this.gridDesktopEx.ContainsFocus
                && !this.gridDesktopEx.GetActiveWorksheet().GetFocusedCell().GetStyle().CellLocked)
            {
                this.gridDesktopEx.Paste();
            }
        }

        #endregion
        #endregion

        #region Component Designer generated code

        #region Variables
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private FormulaBar formulaBar;
        private GridDesktopEx gridDesktopEx;      
        #endregion Variables

        #region Initialize Component
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.formulaBar = new Aspose.Cells.GridDesktop.ToolBar.FormulaBar();
            this.gridDesktopEx = new QuariNex.Controls.Wpf.GridDesktopEx();
            this.SuspendLayout();
            // 
            // formulaBar
            // 
            this.formulaBar.Dock = System.Windows.Forms.DockStyle.Top;
            this.formulaBar.GridDesktop = this.gridDesktopEx;
            this.formulaBar.Location = new System.Drawing.Point(0, 0);
            this.formulaBar.Margin = new System.Windows.Forms.Padding(0);
            this.formulaBar.Name = "formulaBar";
            this.formulaBar.Size = new System.Drawing.Size(666, 25);
            this.formulaBar.TabIndex = 0;
            // 
            // gridDesktopEx
            // 
            this.gridDesktopEx.ActiveSheetIndex = 0;            
            this.gridDesktopEx.ActiveSheetNameFont = null;
            this.gridDesktopEx.CommentDisplayingFont = new System.Drawing.Font("Arial", 9F);
            this.gridDesktopEx.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridDesktopEx.Location = new System.Drawing.Point(0, 25);
            this.gridDesktopEx.Margin = new System.Windows.Forms.Padding(0);
            this.gridDesktopEx.Name = "gridDesktopEx";            
            this.gridDesktopEx.SheetNameFont = new System.Drawing.Font("Verdana", 8F);
            this.gridDesktopEx.Size = new System.Drawing.Size(666, 366);
            this.gridDesktopEx.TabIndex = 1;
            // 
            // CalbetoCellGridFormsControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.gridDesktopEx);
            this.Controls.Add(this.formulaBar);
            this.Name = "CalbetoCellGridFormsControl";
            this.Size = new System.Drawing.Size(666, 391);
            this.ResumeLayout(false);

        }
        #endregion Initialize Component
        #endregion
    }
}
