/*
 * Wraps an Aspose GridDesktop as a WPF control, hosting it through Windows Forms interop below a
 * formula bar, and offers index-based operations on its sheets, cells, names and workbook streams.
 * Most cell setters and getters first append empty sheets until the requested index exists, so the
 * sheet indexer is only reached for existing sheets. Names are matched by their RefersTo text with
 * any leading '=' stripped, and GetColumnTitle builds the column letters for those texts. After a
 * workbook is imported from bytes or a sheet is copied in, SetDefaultRowColumns pads every sheet
 * to a minimum size. Formulas are recalculated on F5 and whenever the formula bar loses focus.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms.Integration;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows;
using System.Windows.Controls;
using Aspose.Cells.GridDesktop;
using Aspose.Cells.GridDesktop.ToolBar;

namespace QuariNex.Controls.Wpf
{
	/// <summary>
	/// Grid control based on ASPOSE.
	/// </summary>
	public partial class CALBETOCellGridControl : UserControl
	{
		/// <summary>
		/// Lower bounds that SetDefaultRowColumns pads every sheet up to after an import from bytes
		/// or a sheet copy.
		/// </summary>
		private readonly int MinColumnNumber = 64;
		private readonly int MinRowNumber = 256;

        /// <summary>
        /// Initializes a new instance of the CALBETOCellGridControl class.
        /// </summary>
		public CALBETOCellGridControl()
		{
			// Interop is enabled and the license activated before InitializeComponent builds the
			// hosted formula bar and grid.
			WindowsFormsHost.EnableWindowsFormsInterop();

			CALBETOAsposeCellsLicenseManager.ActivateLicense();

			InitializeComponent();
			gridDesktop.CellDataChanged += OnCellDataChanged;
            
			// The formula bar's child controls are looked up once the control is loaded.
			// ConnectFormulaBar unhooks before hooking, so repeated Loaded events leave a single
			// handler.
			Loaded += (s, e) =>
				{
					// Register
					ConnectFormulaBar();
				};
			PreviewKeyDown += CALBETOCellGridControl_PreviewKeyDown;
		}

		private void CALBETOCellGridControl_PreviewKeyDown(object sender, KeyEventArgs e)
		{
			// F3 is accepted with any modifiers, while F must come with exactly Control, so
			// Ctrl+Shift+F does not open the dialog.
			if (e.Key == Key.F3 || (e.Key == Key.F && e.KeyboardDevice.Modifiers == ModifierKeys.Control))
			{
				// Marking the key handled stops further WPF routing of it.
				e.Handled = true;
				OpenFindDialog();
			}
			else if (e.Key == Key.F5)
			{
				e.Handled = true;
				RunAllFormulas();
			}
		}

		private void ConnectFormulaBar()
		{
			// Binds the formula bar to the grid, then walks to the first child of its first child
			// control and hooks that control's LostFocus. If either level has no children, nothing
			// is hooked.
			formulaBar.GridDesktop = (GridDesktop)gridDesktop;
			System.Windows.Forms.Control.ControlCollection formulaControls = formulaBar.Controls;
			if ((formulaControls != null) && (formulaControls.Count > 0))
			{
				System.Windows.Forms.Control control = formulaControls[0];
				if ((control != null) && (control.Controls.Count > 0))
				{
					System.Windows.Forms.Control innerControl = control.Controls[0];
					if (innerControl != null)
					{
						// Removing before adding keeps exactly one subscription when this method
						// runs again.
						innerControl.LostFocus -= OnFormulaControlLostFocus;
						innerControl.LostFocus += OnFormulaControlLostFocus;
					}
				}
			}
		}

        /// <summary>
        /// Adds new sheet.
        /// </summary>
		public void AddSheet()
		{
			gridDesktop.Worksheets.Add();
		}

        /// <summary>
        /// Deletes active sheet.
        /// </summary>
		public void DeleteActiveSheet()
		{
			// Passes whatever ActiveSheetIndex holds. DeleteSheet ignores indices at or beyond the
			// sheet count.
			DeleteSheet(GetActiveSheetIndex());
		}

        /// <summary>
        /// Deletes sheet at index.
        /// </summary>
		public void DeleteSheet(int sheetIndex)
		{
			if (gridDesktop.Worksheets.Count <= sheetIndex)
			{
				return;
			}
			gridDesktop.Worksheets.Remove(sheetIndex);
		}

        /// <summary>
        /// Creates sheet at index.
        /// </summary>
        /// <remarks>Sheet in-between will be created if not exist.</remarks>
		public void CreateSheet(string sheetName, int sheetIndex)
		{
			// Appends sheets until the index exists, then renames only that sheet. For example,
			// with one sheet and sheetIndex 3, sheets 1 to 3 are added and only sheet 3 gets the
			// name.
			while (gridDesktop.Worksheets.Count <= sheetIndex)
			{
				gridDesktop.Worksheets.Add();
			}
			gridDesktop.Worksheets[sheetIndex].Name = sheetName;
		}

		public void RenameSheet(string sheetName, int sheetIndex)
		{
			// An index at or beyond the count is ignored rather than adding sheets.
			if (gridDesktop.Worksheets.Count > sheetIndex)
			{
				var sheet = gridDesktop.Worksheets[sheetIndex];
				if (sheet != null)
				{
					sheet.Name = sheetName;
				}
			}
		}

		public int GetActiveSheetIndex()
		{
			return gridDesktop.ActiveSheetIndex;
		}

        /// <summary>
        /// Makes sheet active if exists at index.
        /// </summary>
		public void SetActiveSheet(int sheetIndex)
		{
			// Out-of-range indices leave the active sheet unchanged.
			if ((sheetIndex >= 0) && (sheetIndex < gridDesktop.Worksheets.Count))
			{
				gridDesktop.ActiveSheetIndex = sheetIndex;
			}
		}

		public string GetSheetName(int sheetIndex)
		{
			string result = string.Empty;
			// Returns an empty string for an index at or beyond the sheet count.
			if (gridDesktop.Worksheets.Count > sheetIndex)
			{
				result = gridDesktop.Worksheets[sheetIndex].Name;
			}
			return result;
		}

		public void SetCellValue(object cellValue, int sheetIndex, int rowIndex, int columnIndex)
		{
			// Like the other cell accessors, this first appends any missing sheets up to
			// sheetIndex.
			while (gridDesktop.Worksheets.Count <= sheetIndex)
			{
				gridDesktop.Worksheets.Add();
			}
			gridDesktop.Worksheets[sheetIndex].Cells[rowIndex, columnIndex].Value = cellValue;
		}
		
		public void SetCellFormat(string format, int sheetIndex, int rowIndex, int columnIndex)
		{
			while (gridDesktop.Worksheets.Count <= sheetIndex)
			{
				gridDesktop.Worksheets.Add();
			}
			
			var cell = gridDesktop.Worksheets[sheetIndex].Cells[rowIndex, columnIndex];
			if (cell != null)
			{
				// The style is read, changed and written back, so the cell's other style settings
				// stay as they were.
				var style = cell.GetStyle();
				style.Custom = format;
				cell.SetStyle(style);
			}
		}
		
		public void SetCellProtected(int sheetIndex, int rowIndex, int columnIndex, bool isProtected)
		{
			while (gridDesktop.Worksheets.Count <= sheetIndex)
			{
				gridDesktop.Worksheets.Add();
			}

			var cell = gridDesktop.Worksheets[sheetIndex].Cells[rowIndex, columnIndex];
			cell.Protected = isProtected;
		}

		/// <summary>
		/// Sets name for cell.
		/// </summary>
		public void SetCellName(string cellName, int sheetIndex, int rowIndex, int columnIndex)
		{
			// Add empty sheets if they do not exist yet
			while (gridDesktop.Worksheets.Count <= sheetIndex)
			{
				gridDesktop.Worksheets.Add();
			}

			// The sheet name, column letters and one-based row number make up the A1-style
			// reference. For example, sheet Data, row 4, column 2 gives C5 on Data.
			string sheetName = gridDesktop.Worksheets[sheetIndex].Name;
			string columnName = GetColumnTitle(columnIndex);
			string rowName = (rowIndex + 1).ToString();
			System.Diagnostics.Debug.WriteLine(
				string.Format("Sheetname for setting cell name is {0}!\n", sheetName));

			// Remove old name definition to the same cell
			string formerRefersTo = string.Format("={0}!{1}{2}", sheetName, columnName, rowName);
			// A name may refer to the cell with a quoted or unquoted sheet name, with or without
			// '$' and a leading '='. Each spelling is passed to RemoveCellName before the new name
			// is set.
			RemoveCellName(formerRefersTo);
			formerRefersTo = string.Format("='{0}'!{1}{2}", sheetName, columnName, rowName);
			RemoveCellName(formerRefersTo);
			formerRefersTo = string.Format("={0}!${1}${2}", sheetName, columnName, rowName);
			RemoveCellName(formerRefersTo);
			formerRefersTo = string.Format("='{0}'!${1}${2}", sheetName, columnName, rowName);
			RemoveCellName(formerRefersTo);
			formerRefersTo = string.Format("{0}!{1}{2}", sheetName, columnName, rowName);
			RemoveCellName(formerRefersTo);
			formerRefersTo = string.Format("'{0}'!{1}{2}", sheetName, columnName, rowName);
			RemoveCellName(formerRefersTo);
			formerRefersTo = string.Format("'{0}'!${1}${2}", sheetName, columnName, rowName);
			RemoveCellName(formerRefersTo);
			// The unquoted absolute form, e.g. Data!$C$5, is the spelling the new name is stored
			// with. SetCellName also removes any name already referring to it.
			formerRefersTo = string.Format("{0}!${1}${2}", sheetName, columnName, rowName);
			
			// Set new cell name
			SetCellName(cellName, formerRefersTo);
		}

		/// <summary>
		/// Sets name for referal.
		/// </summary>
		public void SetCellName(string cellName, string refersTo)
		{
			// A null or empty reference does nothing. An empty cellName only removes the names
			// that refer to refersTo.
			if (string.IsNullOrEmpty(refersTo))
			{
				return;
			}
			if (string.IsNullOrEmpty(cellName))
			{
				System.Diagnostics.Debug.WriteLine(
					string.Format("Name refering to cell {0} is to be deleted\n", refersTo));
			}
			else
			{
				System.Diagnostics.Debug.WriteLine(
					string.Format("Name {0} refering to cell {1} is to be set\n", cellName, refersTo));
			}

			// Remove old name definitions to the same refers to
			RemoveCellName(refersTo);

			if (!string.IsNullOrEmpty(cellName))
			{
				// Added after the removal, so this reference is left with only the name given
				// here.
				gridDesktop.Names.Add(cellName, refersTo);
			}
		}

		/// <summary>
		/// Removes a name refering to referal.
		/// </summary>
		public void RemoveCellName(string refersTo)
		{
			if (string.IsNullOrEmpty(refersTo))
			{
				return;
			}
			// Walks from the end so RemoveAt does not shift entries that are still to be checked.
			for (int idx = gridDesktop.Names.Count - 1; idx >= 0; idx--)
			{
				var name = gridDesktop.Names[idx];
				var referTo = name.RefersTo;
				// A stored reference may begin with '='. That character is dropped before the
				// case-sensitive ordinal comparison with refersTo.
				if (!string.IsNullOrEmpty(referTo) && (referTo.IndexOf('=') == 0))
				{
					referTo = referTo.Remove(0, 1);
				}
				if (!string.IsNullOrEmpty(referTo) && string.Equals(referTo, refersTo))
				{
					gridDesktop.Names.RemoveAt(idx);
					System.Diagnostics.Debug.WriteLine(
						string.Format("Name {0} refering to cell {1} was deleted\n", name.Text, refersTo));
				}
			}
		}

		/// <summary>
		/// Removes all names refering to cells of sheet.
		/// </summary>
		public void RemoveCellNamesToSheet(int sheetIndex)
		{
			// An index at or beyond the sheet count, or an empty sheet name, removes nothing.
			string sheetName = null;
			if (gridDesktop.Worksheets.Count > sheetIndex)
			{
				sheetName = gridDesktop.Worksheets[sheetIndex].Name;
			}
			if (string.IsNullOrEmpty(sheetName))
			{
				return;
			}

			for (int idx = gridDesktop.Names.Count - 1; idx >= 0; idx--)
			{
				var name = gridDesktop.Names[idx];
				var referTo = name.RefersTo;
				if (!string.IsNullOrEmpty(referTo) && (referTo.IndexOf('=') == 0))
				{
					referTo = referTo.Remove(0, 1);
				}
				if (!string.IsNullOrEmpty(referTo))
				{
					// The part before the first '!' is taken as the sheet, e.g. =Data!$C$5 gives
					// Data, and is compared exactly with the sheet name. A reference without '!'
					// is compared as a whole.
					var addresses = referTo.Split('!');
					if (addresses.Length > 1)
					{
						referTo = addresses[0];
					}
					if (string.Equals(referTo, sheetName))
					{
						gridDesktop.Names.RemoveAt(idx);
					}
				}
			}
		}

		/// <summary>
		/// http://msdn.microsoft.com/en-us/library/ee501540(office.12).aspx
		/// </summary>
		public void SetCellNumberFormat(int cellNumberFormat, int sheetIndex, int rowIndex, int columnIndex)
		{
			// NumberFormat takes a built-in number format index, whereas SetCellFormat sets a
			// custom format string.
			while (gridDesktop.Worksheets.Count <= sheetIndex)
			{
				gridDesktop.Worksheets.Add();
			}

			var cell = gridDesktop.Worksheets[sheetIndex].Cells[rowIndex, columnIndex];
			if (cell != null)
			{
				var style = cell.GetStyle();
				style.NumberFormat = cellNumberFormat;
				cell.SetStyle(style);
			}
		}

		public object GetCellValue(string sheetName, string cellName)
		{
			try
			{
				// Any exception, such as one from an unknown sheet or cell name, turns into a null
				// result.
				var sheet = gridDesktop.Worksheets[sheetName];
				return sheet.Cells[cellName].Value;
			}
			catch (Exception)
			{
				return null;
			}
		}

		public object GetCellValue(int sheetIndex, int rowIndex, int columnIndex)
		{
			// Even this read appends empty sheets up to sheetIndex.
			while (gridDesktop.Worksheets.Count <= sheetIndex)
			{
				gridDesktop.Worksheets.Add();
			}
			return gridDesktop.Worksheets[sheetIndex].Cells[rowIndex, columnIndex].Value;
		}
		
		public string GetCellFormula(int sheetIndex, int rowIndex, int columnIndex)
		{
			while (gridDesktop.Worksheets.Count <= sheetIndex)
			{
				gridDesktop.Worksheets.Add();
			}
			
			return gridDesktop.Worksheets[sheetIndex].Cells[rowIndex, columnIndex].Formula;
		}
		
		public string GetFocusedCellLocation()
		{
			string result = string.Empty;
			// Returns an empty string when there is no active sheet.
			Worksheet currentWorksheet = gridDesktop.GetActiveWorksheet();
			if( currentWorksheet != null)
			{
				var focusedCell = currentWorksheet.GetFocusedCellLocation();
				// Builds the same SheetName!$Col$Row form that SetCellName stores, e.g. Data!$C$5
				// for row 4, column 2. The result can therefore be passed to SetCellName as
				// refersTo.
				result = string.Format("{0}!${1}${2}", currentWorksheet.Name, GetColumnTitle( focusedCell.Column), focusedCell.Row + 1);
			}
			return result;
		}
		
		public List<KeyValuePair<string, string>> GetCellNames()
		{
			// Names with refering string
			var resultList = new List<KeyValuePair<string, string>>();
			// Pairs each name's text with its reference without the leading '='. Names with an
			// empty reference are skipped.
			for (int nameIdx = 0; nameIdx < gridDesktop.Names.Count; nameIdx++)
			{
				var name = gridDesktop.Names[nameIdx];
				var refersTo = name.RefersTo;
				if (!string.IsNullOrEmpty(refersTo) && (refersTo.IndexOf('=') == 0))
				{
					refersTo = refersTo.Remove(0, 1);
				}
				if (!string.IsNullOrEmpty(refersTo))
				{
					resultList.Add(new KeyValuePair<string, string>(name.Text, refersTo));
				}
			}
			return resultList;
		}

		/// <summary>
		/// Export to excel file
		/// </summary>
		/// <returns>File stream as byte array.</returns>
		public byte[] ExportExcelFile()
		{
			MemoryStream outputStream = new MemoryStream();
			// The workbook is always written as Excel 2007 xlsx, and the stream's whole contents
			// become the returned bytes.
			gridDesktop.ExportExcelFile(outputStream, FileFormatType.Excel2007Xlsx);
			return outputStream.ToArray();
		}
		
		/// <summary>
		/// Imports excel file content.
		/// </summary>
		public void ImportExcelFile(byte[] fileBytes)
		{
			MemoryStream inputStream = new MemoryStream();
			// A null array throws here when Length is read.
			inputStream.Write(fileBytes, 0, fileBytes.Length);
			inputStream.Position = 0;
			// After the import, every sheet is padded to the minimum size, the first sheet is
			// activated and its top-left cell gets the focus.
			gridDesktop.ImportExcelFile(inputStream, true);
			SetDefaultRowColumns();
			gridDesktop.ActiveSheetIndex = 0;
			gridDesktop.Worksheets[0].SetFocusedCell(0, 0);
		}

		/// <summary>
		/// Saves grid content to excel file.
		/// </summary>
		public void SaveExcelFile(string fileName)
		{
			// A null or empty file name is ignored, as is a missing file in LoadExcelFile.
			if (string.IsNullOrEmpty(fileName))
			{
				return;
			}
			gridDesktop.ExportExcelFile(fileName, FileFormatType.Excel2007Xlsx);
		}
		
		/// <summary>
		/// Loads excel file content
		/// </summary>
		public void LoadExcelFile(string fileName)
		{
			if (string.IsNullOrEmpty(fileName))
			{
				return;
			}
			if (!File.Exists(fileName))
			{
				return;
			}
			// Unlike ImportExcelFile, loading from a file does not pad sheets, change the active
			// sheet or move the focus.
			gridDesktop.ImportExcelFile(fileName, false);
		}
		
		/// <summary>
		/// Adds a copied worksheet to the existing worksheets.
		/// </summary>
		/// <param name="fileBytes">Workbook to copy sheet from.</param>
		/// <param name="sheetIndex">Index of sheet to copy to existing workbook.</param>
		public void CopySheet(byte[] fileBytes, int sheetIndex)
		{
			MemoryStream auditInputStream = new MemoryStream();
			auditInputStream.Write(fileBytes, 0, fileBytes.Length);
			auditInputStream.Position = 0;
			// The source workbook is read with Aspose.Cells. An out-of-range sheetIndex leaves the
			// grid untouched.
			Aspose.Cells.Workbook auditWorkbook = new Aspose.Cells.Workbook(auditInputStream); 
			if (auditWorkbook.Worksheets.Count > sheetIndex)
			{
                Aspose.Cells.Worksheet copyAuditSheet = auditWorkbook.Worksheets[sheetIndex];
                MemoryStream outputStream = new MemoryStream();
				// The grid's workbook is exported and loaded as an Aspose.Cells workbook. One new
				// sheet copies the source sheet, and the result is imported back whole. The copied
				// sheet therefore ends up last and becomes active.
				gridDesktop.ExportExcelFile(outputStream);
				outputStream.Position = 0;
                Aspose.Cells.Workbook combinedWorkbook = new Aspose.Cells.Workbook(outputStream);
                combinedWorkbook.Worksheets.Add();
                combinedWorkbook.Worksheets[combinedWorkbook.Worksheets.Count - 1].Copy(copyAuditSheet);
                outputStream = combinedWorkbook.SaveToStream();
				gridDesktop.ImportExcelFile(outputStream);
				gridDesktop.ActiveSheetIndex = gridDesktop.Worksheets.Count - 1;
				SetDefaultRowColumns();
			}
		}
		
		/// <summary>
		/// Clears sheet at index.
		/// </summary>
		public void ClearSheet(int sheetIndex)
		{
			if (gridDesktop.Worksheets.Count <= sheetIndex)
			{
				return;
			}
            // Clears the sheet by deleting it and inserting a new one with the same name at the
            // same index. Names referring to the sheet are not touched here;
            // RemoveCellNamesToSheet handles those.
            string oldSheetName = gridDesktop.Worksheets[sheetIndex].Name;
            DeleteSheet(sheetIndex);
            gridDesktop.Worksheets.Insert(sheetIndex, oldSheetName);
		}

		/// <summary>
		/// Runs all formulas in the grids.
		/// </summary>
		public void RunAllFormulas()
		{
			gridDesktop.RunAllFormulas();
			// Repaints so the recalculated values are shown.
			gridDesktop.Refresh();
		}

		/// <summary>
		/// Returns value to indicate if formula in cell should be calculated when a cell is filled with a new value.
		/// </summary>
        /// <remarks>Formula in cell is calculated in any case if cell is on focus in cell grid; so switching pages is not size sufficient for calculation.</remarks>
		public bool GetRecalculateFormulas()
		{
			return gridDesktop.RecalculateFormulas;
		}
		
		/// <summary>
		/// Defines if formula in cell should be calculated when a cell is filled with a new value.
		/// </summary>
        /// <remarks>Formula in cell is calculated in any case if cell is on focus in cell grid; so switching pages is not size sufficient for calculation.</remarks>
        /// <param name="recalculateFormulas">Value to indicate if formulas should be recalculated.</param>
		public void SetRecalculateFormulas(bool recalculateFormulas)
		{
			gridDesktop.RecalculateFormulas = recalculateFormulas;
		}

		/// <summary>
		/// Protects or unprotects all worksheets.
		/// </summary>
		public void SetProtected(bool isProtected)
		{
			// Applies only to the sheets that exist now. Sheets added later keep their own
			// setting.
			for (int sheetIdx = 0; sheetIdx < gridDesktop.Worksheets.Count; sheetIdx++)
			{
				SetSheetProtected(sheetIdx, isProtected);
			}
		}
		
		public bool GetSheetProtected(int sheetIndex)
		{
			bool result = false;
			// Returns false for an index at or beyond the sheet count.
			if (gridDesktop.Worksheets.Count > sheetIndex)
			{
				var sheet = gridDesktop.Worksheets[sheetIndex];
				if (sheet != null)
				{
					result = sheet.Protected;
				}
			}
			return result;
		}
		
		/// <summary>
		/// Protects or unprotects a single worksheet of existing ones.
		/// </summary>
		public void SetSheetProtected(int sheetIndex, bool isProtected)
		{
			if (gridDesktop.Worksheets.Count <= sheetIndex)
			{
				return;
			}
			var sheet = gridDesktop.Worksheets[sheetIndex];
			if (sheet != null)
			{
				sheet.Protected = isProtected;
			}
		}

		public void InsertEmptyRows(int nSheetIndex, int nRowIndex, int nNumber)
		{
			var sheet = gridDesktop.Worksheets[nSheetIndex];
			if (sheet != null)
			{
				// Every insert goes in at the same index, pushing earlier inserts down. For
				// example, nRowIndex 5 and nNumber 3 leave rows 5 to 7 empty. A zero or negative
				// nNumber inserts nothing.
				for (; nNumber > 0; nNumber--)
				{
					sheet.InsertRow(nRowIndex);
				}
			}
		}

		public void InsertEmptyCols(int nSheetIndex, int nColIndex, int nNumber)
		{
			var sheet = gridDesktop.Worksheets[nSheetIndex];
			if (sheet != null)
			{
				// Works like InsertEmptyRows, but inserts columns.
				for (; nNumber > 0; nNumber--)
				{
					sheet.InsertColumn(nColIndex);
				}
			}
		}

		/// <summary>
		/// Clears cells from first rom and column up to last row and column in a sheet.
		/// </summary>
		public void ClearCells(int sheetIndex, int firstRow, int lastRow, int firstCol, int lastCol)
		{
			// The bounds are inclusive: rows 2 to 3 and columns 0 to 1 clear four cells.
			Worksheet sheet = null;
			if (gridDesktop.Worksheets.Count > sheetIndex)
			{
				sheet = gridDesktop.Worksheets[sheetIndex];
			}

			// Sheet must exist and rows 
			if (sheet != null && (firstRow <= lastRow) && (firstCol <= lastCol))
			{
				for (int rowIdx = firstRow; rowIdx <= lastRow; rowIdx++)
				{
					for (int colIdx = firstCol; colIdx <= lastCol; colIdx++)
					{
						var cell = sheet.Cells[rowIdx, colIdx];
						if (cell != null)
						{
							// The cell is unprotected before its value is replaced with an empty
							// string.
							cell.Protected = false;
							cell.Value = string.Empty;
						}
						else
						{
							System.Diagnostics.Debug.WriteLine(
								string.Format("Clear cells: On sheet {0} in row {1} and column {2} no cell was found\n", sheetIndex, rowIdx, colIdx));
						}
					}
				}
			}
			else
			{
				// Invalid input only writes debug messages. Nothing throws and nothing is cleared.
				if (sheet == null)
				{
					System.Diagnostics.Debug.WriteLine(
						string.Format("Clear cells: Sheet {0} does not exist\n", sheetIndex));
				}
				if (firstRow > lastRow)
				{
					System.Diagnostics.Debug.WriteLine(
						string.Format("Clear cells: First row {0} must be less or equal last row {1}\n", firstRow, lastRow));
				}
				if (firstCol > lastCol)
				{
					System.Diagnostics.Debug.WriteLine(
						string.Format("Clear cells: First column {0} must be less or equal last column {1}\n", firstCol, lastCol));
				}
			}
		}

		public event CellEventHandler CellDataChanged;

		private void OnCellDataChanged(object sender, CellEventArgs e)
		{
			if (CellDataChanged != null)
			{
				CellDataChanged(sender, e);
			}
		}

		/// <summary>
		/// Runs all formulas in cells on lost focus of formula bar.
		/// </summary>
		/// <remarks>Before cell is activated on cell grid lost focus of formula bar appears Excel formulas are recalculated.</remarks>
		private void OnFormulaControlLostFocus(object sender, System.EventArgs e)
		{
			// The formula bar loses focus before the grid cell is activated, so edits made in the
			// bar show computed results.
			RunAllFormulas();
		}

		/// <summary>
		/// Gets column title by number: 0 --> A, 25 --> Z and 26 --> AA.
		/// </summary>
		/// <param name="columnIndex">Column number beginning on 0.</param>
		private string GetColumnTitle(int columnIndex)
		{
			string result = string.Empty;
			// The remainder picks the last letter, and the quotient minus one gives the letters
			// before it. For example, 27 % 26 = 1 gives B, then 27 / 26 - 1 = 0 gives A, so the
			// title is AB. By the same steps, 701 gives ZZ.
			int modColIndex = columnIndex % 26;                                                             // Calculate the column number
			switch (modColIndex)                                                                            // Lookup the letter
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
			}

			if (columnIndex >= 26)
			{
				// subtract the column modifier
				columnIndex /= 26;
				// recurse to set the next letter(s)
				result = GetColumnTitle(columnIndex - 1) + result;
			}

			return result;
		}

		/// <summary>
		/// Adds rows and columns at least MinColumnNumber and MinRowNumber.
		/// </summary>
		/// <remarks>Needed to support scroll behaviour in both direction up to 256 rows and 64 colums.</remarks>
		private void SetDefaultRowColumns()
		{
			// Adds columns and rows one at a time until each sheet has at least 64 columns and 256
			// rows. Larger sheets are left as they are.
			for (int sheetIdx = 0; sheetIdx < gridDesktop.Worksheets.Count; sheetIdx++)
			{
				var sheet = gridDesktop.Worksheets[sheetIdx];
				if (sheet != null)
				{
					while (sheet.ColumnsCount < MinColumnNumber)
					{
						sheet.AddColumn();
					}
					while (sheet.RowsCount < MinRowNumber)
					{
						sheet.AddRow();
					}
				}
			}
		}

		/// <summary>
		/// Opens find dialog.
		/// </summary>
		public void OpenFindDialog()
		{
			gridDesktop.OpenFindReplaceDialog(true);
		}

        /// <summary>
        /// Opens find and replace dialog.
        /// </summary>
		public void OpenFindReplaceDialog()
		{
			gridDesktop.OpenFindReplaceDialog(false);
		}
	}
}
