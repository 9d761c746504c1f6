/*
 * Extends the grid so that cut, copy and paste also carry each cell's value or formula, font, font
 * color and style. After the base cut or copy, ResetClipboard rebuilds the clipboard without the
 * grid's own formats and adds a two-dimensional CellCopy array of the last selection. After the
 * base paste, SetCellFromClipboard writes that array back, starting at the focused cell. The three
 * actions are reached through the public methods, the Ctrl+X, Ctrl+C and Ctrl+V shortcuts in
 * ProcessCmdKey, and the first three context menu items. Every path runs the grid's own action
 * before touching the snapshot.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Aspose.Cells.GridDesktop;

namespace QuariNex.Controls.Wpf
{
	/// <summary>
	/// Extends Aspose grid control by copy and past of cell values and styles.
	/// </summary>
	internal class GridDesktopEx : GridDesktop
	{
		/// <summary>
		/// Represents a cell by its value, font, font color and style.
		/// </summary>
		[Serializable]
		private class CellCopy
		{
			public object Value { get; set; }
			public Font Font { get; set; }
			public Color FontColor { get; set; }
			public StyleCopy Style { get; set; }

			/// <summary>
			/// A formula cell stores its formula text, so pasting assigns the formula again rather
			/// than its last computed value.
			/// </summary>
			public CellCopy(GridCell cell)
			{
				Font = cell.GetFont();
				FontColor = cell.GetFontColor();
				Style = new StyleCopy(cell.GetStyle());
				if (cell.IsFormula())
				{
					Value = cell.Formula;
				}
				else
				{
					Value = cell.Value;
				}
			}

			public void SetCell(GridCell cell)
			{
				cell.Value = Value;
				cell.SetFont(Font);
				cell.SetFontColor(FontColor);
				// A new style bound to the target's grid is filled from the snapshot and set,
				// replacing the target cell's previous style.
				var cellStyle = new Style(cell.Worksheet.GridDesktop);
				Style.SetStyle(cellStyle);
				cell.SetStyle(cellStyle);
			}
		}

		/// <summary>
		/// Represents a style by the different elements defining its look.
		/// </summary>
		[Serializable]
		private class StyleCopy
		{
			public bool CellLocked { get; set; }
			public Color Color { get; set; }
			public string Custom { get; set; }
			public bool FormulaHidden { get; set; }
			public HorizontalAlignmentType HAlignment { get; set; }
			public int Indent { get; set; }
			public string Name { get; set; }
			public int NumberFormat { get; set; }
			public Color PatternColor { get; set; }
			public int Rotation { get; set; }
			public bool Shrink { get; set; }
			public TextDirectionType TextDirection { get; set; }
			public bool TextWrapped { get; set; }
			public VerticalAlignmentType VAlignment { get; set; }
			public Dictionary<BorderType, Color> BorderColors { get; set; }
			public Dictionary<BorderType, BorderLineType> BorderLineTypes { get; set; }

			/// <summary>
			/// Copies each style setting as a plain value, plus a color and a line type for every
			/// BorderType value. The snapshot therefore does not depend on the source Style object.
			/// </summary>
			public StyleCopy(Style style)
			{
				CellLocked = style.CellLocked;
				Color = style.Color;
				Custom = style.Custom;
				FormulaHidden = style.FormulaHidden;
				HAlignment = style.HAlignment;
				Indent = style.Indent;
				Name = style.Name;
				NumberFormat = style.NumberFormat;
				PatternColor = style.PatternColor;
				Rotation = style.Rotation;
				Shrink = style.Shrink;
				TextDirection = style.TextDirection;
				TextWrapped = style.TextWrapped;
				VAlignment = style.VAlignment;
				BorderColors = new Dictionary<BorderType, Color>();
				foreach (BorderType borderType in Enum.GetValues(typeof(BorderType)))
				{
					BorderColors.Add(borderType, style.GetBorderColor(borderType));
				}
				BorderLineTypes = new Dictionary<BorderType, BorderLineType>();
				foreach (BorderType borderType in Enum.GetValues(typeof(BorderType)))
				{
					BorderLineTypes.Add(borderType, style.GetBorderLine(borderType));
				}
			}

			public void SetStyle(Style style)
			{
				style.CellLocked = CellLocked;
				style.Color = Color;
				// Custom and NumberFormat are assigned only when they differ from the new style's
				// current values.
				if (style.Custom != Custom)
				{
					style.Custom = Custom;
				}
				style.FormulaHidden = FormulaHidden;
				style.HAlignment = HAlignment;
				style.Indent = Indent;
				style.Name = Name;
				if (style.NumberFormat != NumberFormat)
				{
					style.NumberFormat = NumberFormat;
				}
				style.PatternColor = PatternColor;
				style.Rotation = Rotation;
				style.Shrink = Shrink;
				style.TextDirection = TextDirection;
				style.TextWrapped = TextWrapped;
				style.VAlignment = VAlignment;
				// Null dictionaries leave the borders as the new style has them.
				if (BorderColors != null)
				{
					foreach (var borderColor in BorderColors)
					{
						style.SetBorderColor(borderColor.Key, borderColor.Value);
					}
				}
				if (BorderLineTypes != null)
				{
					foreach (var borderLineType in BorderLineTypes)
					{
						style.SetBorderLine(borderLineType.Key, borderLineType.Value);
					}
				}
			}
		}

		/// <summary>
		/// Initializes a new instance of the GridDesktopEx class.
		/// </summary>
		public GridDesktopEx()
		{
		}

		/// <summary>
		/// Performs cut and save result in clipboard.
		/// </summary>
		public new void Cut()
		{
			// The base action runs first, so its clipboard content exists before it is rebuilt
			// with the cell snapshot.
			base.Cut();

			// Store cell content
			ResetClipboard();
		}

		/// <summary>
		/// Performs copy and save result in clipboard.
		/// </summary>
		public new void Copy()
		{
			base.Copy();

			// Store cell content
			ResetClipboard();
		}

		/// <summary>
		/// Performs paste and updates cells in tabe.
		/// </summary>
		public new void Paste()
		{
			base.Paste();

			// Update cell content
			SetCellFromClipboard();
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);

			// Items 0, 1 and 2 are taken as cut, copy and paste. These handlers run in addition to
			// the grid's own handling.
			var menuItems = ContextMenuManager.ContextMenu.MenuItems;

			var cutMenuItem = menuItems[0];
			cutMenuItem.Click += OnCutClick;

			var copyMenuItem = menuItems[1];
			copyMenuItem.Click += OnCopyClick;

			var pasteMenuItem = menuItems[2];
			pasteMenuItem.Click += OnPasteClick;
		}

		protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
		{
			// The grid handles the key first. The exact-match tests below then store or apply the
			// snapshot, and a key such as Ctrl+Shift+C matches none of them. The base result is
			// returned unchanged.
			bool res = base.ProcessCmdKey(ref msg, keyData);

			// Shortcuts
			if (keyData == (Keys.X | Keys.Control))
			{
				// Cut: store cell content
				ResetClipboard();
			}
			else if (keyData == (Keys.C | Keys.Control))
			{
				// Copy: store cell content 
				ResetClipboard();
			}
			else if (keyData == (Keys.V | Keys.Control))
			{
				// Paste: update cell content
				SetCellFromClipboard();
			}

			return res;
		}

		private void OnCutClick(object sender, System.EventArgs e)
		{
			// Store cell content
			ResetClipboard();
		}

		private void OnCopyClick(object sender, System.EventArgs e)
		{
			// Store cell content
			ResetClipboard();
		}

		private void OnPasteClick(object sender, System.EventArgs e)
		{
			// Update cell content
			SetCellFromClipboard();
		}

		private void ResetClipboard()
		{
			// Every clipboard format except those starting with Aspose.Cells.GridDesktop is copied
			// into a new data object. This drops the grid's own format while keeping text and
			// other formats.
			IDataObject originalObject = Clipboard.GetDataObject();
			string[] formats = originalObject.GetFormats();
			IDataObject newObject = new DataObject();
			foreach (string format in formats)
			{
				if (!format.StartsWith("Aspose.Cells.GridDesktop"))
				{
					if (originalObject.GetDataPresent(format))
					{
						newObject.SetData(format, originalObject.GetData(format));
					}
				}
			}

			var worksheet = GetActiveWorksheet();
			var range = worksheet.GetLastSelection();
			// The selection bounds are inclusive: rows 2 to 4 and columns 1 to 2 give a 3 by 2
			// array.
			int rowCount = range.EndRow - range.StartRow + 1;
			int colCount = range.EndColumn - range.StartColumn + 1;
			var cellCopy = new CellCopy[rowCount, colCount];
			for (int rowIndex = 0; rowIndex < rowCount; rowIndex++)
			{
				for (int colIndex = 0; colIndex < colCount; colIndex++)
				{
					cellCopy[rowIndex, colIndex] = new CellCopy(worksheet.Cells[range.StartRow + rowIndex, range.StartColumn + colIndex]);
				}
			}
			// Stored with the array's type as its format, which is what SetCellFromClipboard asks
			// for with typeof(CellCopy[,]).
			newObject.SetData(cellCopy);
			Clipboard.SetDataObject(newObject);
		}

		/// <summary>
		/// Sets gid cells from clipboard.
		/// </summary>
		private void SetCellFromClipboard()
		{
			var clipboardObject = Clipboard.GetDataObject();
			object data = clipboardObject.GetData(typeof(CellCopy[,]));
			CellCopy[,] cellCopy = data as CellCopy[,];
			// Does nothing when the clipboard holds no cell snapshot, for example text copied from
			// another program.
			if ((cellCopy != null) && (cellCopy.Rank > 1))
			{
				var worksheet = GetActiveWorksheet();
				var focusedCell = worksheet.GetFocusedCell();
				// The paste is anchored at the focused cell, not at the selection.
				int startRow = focusedCell.Row;
				int startCol = focusedCell.Column;
				for (int rIdx = 0; rIdx < cellCopy.GetLength(0); rIdx++)
				{
					int row = startRow + rIdx;
					// Rows and columns are appended while the target index is not less than the
					// current count.
					while (row >= worksheet.RowsCount)
					{
						worksheet.AddRow();
					}
					for (int cIdx = 0; cIdx < cellCopy.GetLength(1); cIdx++)
					{
						int col = startCol + cIdx;
						while (col >= worksheet.ColumnsCount)
						{
							worksheet.AddColumn();
						}
						var cellCopyItem = cellCopy[rIdx, cIdx];
						// Applied after the base paste, so the snapshot's value, font and style
						// override what the paste wrote.
						cellCopyItem.SetCell(worksheet.Cells[row, col]);
					}
				}
			}
		}
	}
}
