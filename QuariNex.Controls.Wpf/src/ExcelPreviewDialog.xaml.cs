/*
 * Shows a spreadsheet file in a grid so the user can pick a sheet and cell, then reports the
 * choice through CellAddressChanged. sumPanel supplies the file and the starting address, and it
 * is kept in step with grid focus, while _selectedCellValue holds the chosen cell's text. OK
 * raises the event with the address and value only when that text is numeric. Any close other than
 * a successful OK or Close raises the event once with Cancel set.
 */
using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Shapes;

using LocalizationResources = QuariNex.Controls.Localization.Properties.Resources;

using Aspose.Cells.GridDesktop;

namespace QuariNex.Controls.Wpf
{
	public partial class ExcelPreviewDialog : Window
	{
		/// <summary>
		/// Must be set before the window loads: true shows OK and Cancel with the assign title, and
		/// false shows only Close with the preview title.
		/// </summary>
		public bool IsAssign { set; get; }

		private string _selectedCellValue;

		public event CellAddressChangedEventHandler CellAddressChanged;
		/// <summary>
		/// True when closing should not report a cancel; Window_Closed clears it after use.
		/// </summary>
		private bool _isOKPressed = false;

		public ExcelPreviewDialog()
		{
			InitializeComponent();
		}

		private void excelDesktop_CellClick(object sender, CellEventArgs e)
		{
			Worksheet sheet = excelDesktop.GetActiveWorksheet();
			GridCell cell = sheet.GetFocusedCell();

			sumPanel.ExcelSheet = sheet.Name;
			sumPanel.ExcelCell = cell.Name;

			_selectedCellValue = (cell.Value == null) ? string.Empty : cell.Value.ToString();
		}

		private void Window_Loaded(object sender, RoutedEventArgs e)
		{
			// If the file is missing, the grid stays empty, the title is unchanged and all three
			// buttons stay visible, but the grid handlers below are still attached.
			string excelFilePath = System.IO.Path.Combine(sumPanel.ExcelPath, sumPanel.ExcelFileName);
			if (File.Exists(excelFilePath))
			{
				//启用公式
				excelDesktop.Clear();
				excelDesktop.RunAllFormulas();
				excelDesktop.ImportExcelFile(excelFilePath);

				SetInitialAddress();

				if (IsAssign)
				{
					okBtn.Visibility = System.Windows.Visibility.Visible;
					cancelBtn.Visibility = System.Windows.Visibility.Visible;
					CloseBtn.Visibility = System.Windows.Visibility.Collapsed;
					this.Title += LocalizationResources.LinkEdit_Txt_Title_Preview_Assign;
				}
				else
				{
					okBtn.Visibility = System.Windows.Visibility.Collapsed;
					cancelBtn.Visibility = System.Windows.Visibility.Collapsed;
					CloseBtn.Visibility = System.Windows.Visibility.Visible;
					this.Title += LocalizationResources.LinkEdit_Txt_Title_Preview;
				}
			}
			// Attached after SetInitialAddress, so moving to the stored sheet and cell while
			// loading does not run these handlers.
			excelDesktop.SelectedSheetIndexChanged += new EventHandler(excelDesktop_SelectedSheetIndexChanged);
			excelDesktop.FocusedCellChanged += new CellEventHandler(excelDesktop_FocusedCellChanged);
			excelDesktop.CellClick += new CellEventHandler(excelDesktop_CellClick);
		}

		/// <summary>
		/// An empty or unknown sheet or cell name leaves the grid where the import left it, and a
		/// cell without a value keeps the previous _selectedCellValue rather than clearing it.
		/// </summary>
		private void SetInitialAddress()
		{
			string sheetName = sumPanel.ExcelSheet;
			string cellName = sumPanel.ExcelCell;

			if (!string.IsNullOrEmpty(sheetName))
			{
				Worksheet sheet = excelDesktop.Worksheets[sumPanel.ExcelSheet];
				if (sheet != null)
				{
					int sheetIndex = excelDesktop.Worksheets.IndexOf(sheet);
					excelDesktop.ActiveSheetIndex = sheetIndex;

					if (!string.IsNullOrEmpty(cellName))
					{
						GridCell gridCell = sheet.Cells[cellName];
						if (gridCell != null)
						{
							excelDesktop.Worksheets[sumPanel.ExcelSheet].SetFocusedCell(new CellLocation(gridCell.Row, gridCell.Column));

							if (gridCell.Value != null)
							{
								_selectedCellValue = gridCell.Value.ToString();
							}
						}
					}
				}
			}
		}

		private void excelDesktop_FocusedCellChanged(object sender, CellEventArgs e)
		{
			e.Cell.Protected = true;
			GridCell cell = e.Cell;
			Worksheet sheet = e.Cell.Worksheet;

			sumPanel.ExcelSheet = sheet.Name;
			sumPanel.ExcelCell = cell.Name;

			_selectedCellValue = (cell.Value == null) ? string.Empty : cell.Value.ToString();
		}

		/// <summary>
		/// Updates only the summary, not _selectedCellValue, which changes again only when a cell
		/// is focused or clicked.
		/// </summary>
		private void excelDesktop_SelectedSheetIndexChanged(object sender, EventArgs e)
		{
			Worksheet sheet = excelDesktop.GetActiveWorksheet();
			GridCell cell = sheet.GetFocusedCell();
			if (sheet != null)
			{
				sumPanel.ExcelSheet = sheet.Name;
			}
			if (cell != null)
			{
				sumPanel.ExcelCell = cell.Name;
			}
		}

		/// <summary>
		/// Nothing happens unless CellAddressChanged has a handler. A missing sheet or cell, or
		/// text that fails CheckLinkValue, shows a warning and clears the flag, so a later close
		/// reports a cancel.
		/// </summary>
		private void OKButton_Click(object sender, RoutedEventArgs e)
		{
			_isOKPressed = true;
			if (!string.IsNullOrEmpty(sumPanel.ExcelSheet) && !string.IsNullOrEmpty(sumPanel.ExcelCell))
			{
				if (CellAddressChanged != null)
				{
					PreviewConfirmArgs args = new PreviewConfirmArgs();
					args.CellName = sumPanel.ExcelCell;
					args.SheetName = sumPanel.ExcelSheet;
					args.Cancel = false;
					if (CheckLinkValue(_selectedCellValue))
					{
						args.LinkValue = _selectedCellValue;
						CellAddressChanged(this, args);
						this.Close();
					}
					else
					{
						_isOKPressed = false;
						UIService.ShowWarningMessage(LocalizationResources.LinkEdit_Txt_Choose_OK, LocalizationResources.LinkEdit_Txt_Warning);
					}
				}
			}
			else
			{
				_isOKPressed = false;
				UIService.ShowWarningMessage(LocalizationResources.LinkEdit_Txt_Choose_OK, LocalizationResources.LinkEdit_Txt_Warning);
			}
		}

		/// <summary>
		/// For example "42" passes, while empty, null or "abc" fails; the parsed number itself is
		/// discarded.
		/// </summary>
		public bool CheckLinkValue(string linkValue)
		{
			double value = 0;
			bool convertSuccess = double.TryParse(linkValue, out value);
			if (convertSuccess)
			{
				return true;
			}
			else
			{
				return false;
			}
		}

		private void CancelButton_Click(object sender, RoutedEventArgs e)
		{
			_isOKPressed = false;
			this.Close();
		}

		private void CloseButton_Click(object sender, RoutedEventArgs e)
		{
			_isOKPressed = true;
			this.Close();
		}

		private void Window_Closed(object sender, EventArgs e)
		{
			// Reached after Cancel or a title-bar close, and subscribers get args with only Cancel
			// set.
			if (!_isOKPressed)
			{
				if (CellAddressChanged != null)
				{
					PreviewConfirmArgs args = new PreviewConfirmArgs();
					args.Cancel = true;
					CellAddressChanged(this, args);
				}
			}
			else
			{
				_isOKPressed = false;
			}
		}
	}
}
