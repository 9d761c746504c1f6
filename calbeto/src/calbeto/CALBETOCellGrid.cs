/*
 * Exposes spreadsheet operations on a CWnd by forwarding each one to the hosted
 * _calbetoCellGridCtrl. While that control is absent, commands do nothing and queries return a
 * fallback (-1, false or null). Size messages resize and repaint the hosted control so that it
 * fills this window. FireCellEvent passes a row and column index on to _cellEvent.
 */
using System;
using ATL;
using MFC;
using System.Windows.Forms;
using QuariNex.Controls.Wpf;

namespace calbeto
{
    using LRESULT = Int32;
    using LPARAM = Int32;
    using WPARAM = Int32;
    using BOOL = Boolean;
    using UINT = UInt32;



    unsafe partial class CALBETOCellGrid : CWnd
    {
        /// <summary>
        /// Standard Win32 SetWindowPos and RedrawWindow flag values, used together in OnSize.
        /// </summary>
        private const uint SWP_NOMOVE = 0x0002;
        private const uint SWP_NOZORDER = 0x0004;
        private const uint RDW_INVALIDATE = 0x0001;
        private const uint RDW_ERASE = 0x0004;
        private const uint RDW_ALLCHILDREN = 0x0080;
        private const uint RDW_UPDATENOW = 0x0100;

        #region properties


        public int GetDataValidationDropDownIndex(
            int nSheet,
            int nRow,
            int nCol)
        {
            // The -1 default tells the caller that there is no control. A present control whose
            // cell is empty or holds a non-integer value reads as 0 instead.
            int nDropDownIndex = -1;
            if (_calbetoCellGridCtrl != null)
            {
                // The integer cell value is taken as the drop-down index. For example, a cell
                // holding the boxed int 2 gives 2, and a cell holding a double gives 0 because
                // GetCellValueString treats a failed unbox as 0.
                nDropDownIndex = _calbetoCellGridCtrl.GetCellValueString(nSheet, nRow, nCol);
            }
            return nDropDownIndex;
        }

        public byte* GetLongerFormulaString(ref int nLength)
        {
            // Stays null when no control is hosted, and nLength is then left as the caller passed
            // it.
            byte* pReturn = null;
            if (_calbetoCellGridCtrl != null)
            {
                pReturn = _calbetoCellGridCtrl.GetLongerFormulaString(ref nLength);
            }
            return pReturn;
        }

        /// <summary>
        /// pFileBytes must point to at least nLength readable bytes. The control copies them into a
        /// managed array before importing, so the caller keeps ownership of the buffer.
        /// </summary>
        public void ImportExcelFile(byte* pFileBytes, int nLength)
        {
            if (_calbetoCellGridCtrl != null)
            {
                _calbetoCellGridCtrl.ImportExcelFile(pFileBytes, nLength);
            }
        }

        /// <summary>
        /// szFileName is dereferenced by the control without a null check, so it must point to a
        /// valid CString.
        /// </summary>
        public void SaveExcelFile(CString* szFileName)
        {
            if (_calbetoCellGridCtrl != null)
            {
                _calbetoCellGridCtrl.SaveExcelFile(szFileName);
            }
        }

        public void LoadExcelFile(CString* szFileName)
        {
            if (_calbetoCellGridCtrl != null)
            {
                _calbetoCellGridCtrl.LoadExcelFile(szFileName);
            }
        }

        #endregion

        #region public methods

        /// <summary>
        /// Copies from the file bytes under the given sheet index. The byte buffer follows the same
        /// rules as ImportExcelFile.
        /// </summary>
        public void CopySheet(byte* pFileBytes, int nLength, int nSheetIndex)
        {
            if (_calbetoCellGridCtrl != null)
            {
                _calbetoCellGridCtrl.CopySheet(pFileBytes, nLength, nSheetIndex);
            }
        }

        public void ClearSheet(int nSheetIndex)
        {
            if (_calbetoCellGridCtrl != null)
            {
                _calbetoCellGridCtrl.ClearSheet(nSheetIndex);
            }
        }


        public void RunAllFormulas()
        {
            if (_calbetoCellGridCtrl != null)
            {
                _calbetoCellGridCtrl.RunAllFormulas();
            }
        }

        /// <summary>
        /// Reads as false whenever no control is hosted, so false does not prove that automatic
        /// recalculation is off.
        /// </summary>
        public bool RecalculateFormulas
        {
            get
            {
                BOOL bReturn = false;
                if (_calbetoCellGridCtrl != null)
                {
                    bReturn = _calbetoCellGridCtrl.GetRecalculateFormulas();
                }
                return bReturn;
            }
            set
            {
                if (_calbetoCellGridCtrl != null)
                {
                    _calbetoCellGridCtrl.SetRecalculateFormulas(value);
                }
            }
        }

        /// <summary>
        /// Write-only: the protection state is sent to the control and not kept here.
        /// </summary>
        public bool IsProtected
        {
            set
            {
                if (_calbetoCellGridCtrl != null)
                {
                    _calbetoCellGridCtrl.SetProtected(value);
                }
            }
        }

        /// <summary>
        /// The default index 0 makes a call with no argument query the first sheet. The result is
        /// false when no control is hosted.
        /// </summary>
        public bool GetSheetIsProtected(int nSheetIndex = 0)
        {
            BOOL bReturn = false;
            if (_calbetoCellGridCtrl != null)
            {
                bReturn = _calbetoCellGridCtrl.GetSheetProtected(nSheetIndex);
            }
            return bReturn;
        }

        public void SetSheetIsProtected(int nSheetIndex, bool bIsProtected)
        {
            if (_calbetoCellGridCtrl != null)
            {
                _calbetoCellGridCtrl.SetSheetProtected(nSheetIndex, bIsProtected);
            }
        }

        /// <summary>
        /// The control turns this into InsertEmptyRows with a count of 1, so both methods share one
        /// insert path.
        /// </summary>
        public void InsertEmptyRow(int nSheetIndex, int nRowIndex)
        {
            if (_calbetoCellGridCtrl != null)
            {
                _calbetoCellGridCtrl.InsertEmptyRow(nSheetIndex, nRowIndex);
            }
        }

        public void InsertEmptyRows(int nSheetIndex, int nRowIndex, int nNumber)
        {
            if (_calbetoCellGridCtrl != null)
            {
                _calbetoCellGridCtrl.InsertEmptyRows(nSheetIndex, nRowIndex, nNumber);
            }
        }

        public void InsertEmptyCol(int nSheetIndex, int nColIndex)
        {
            if (_calbetoCellGridCtrl != null)
            {
                _calbetoCellGridCtrl.InsertEmptyCol(nSheetIndex, nColIndex);
            }
        }

        public void InsertEmptyCols(int nSheetIndex, int nColIndex, int nNumber)
        {
            if (_calbetoCellGridCtrl != null)
            {
                _calbetoCellGridCtrl.InsertEmptyCols(nSheetIndex, nColIndex, nNumber);
            }
        }

        /// <summary>
        /// The row and column bounds are passed through unchanged. Their ordering and inclusiveness
        /// are decided by the forms control.
        /// </summary>
        public void ClearCells(int nSheetIndex, int nFirstRow, int nLastRow, int nFirstCol, int nLastCol)
        {
            if (_calbetoCellGridCtrl != null)
            {
                _calbetoCellGridCtrl.ClearCells(nSheetIndex, nFirstRow, nLastRow, nFirstCol, nLastCol);
            }
        }

        public void ProtectWorksheets(bool bProtect)
        {
            if (_calbetoCellGridCtrl != null)
            {
                _calbetoCellGridCtrl.ProtectWorksheets(bProtect);
            }
        }

        #endregion

        #region message handlers

        /// <summary>
        /// The base handler runs first. The child then takes the new client size, while SWP_NOMOVE
        /// keeps its position and SWP_NOZORDER keeps its stacking order.
        /// </summary>
        void OnSize(uint nType, int cx, int cy)
        {
            base.OnSize(nType, cx, cy);
            if (_calbetoCellGridCtrl != null)
            {
                _calbetoCellGridCtrl.SetWindowPos(null, 0, 0, cx, cy, SWP_NOMOVE | SWP_NOZORDER);
                // Invalidates and erases this window and its children, and repaints at once rather
                // than waiting for a later WM_PAINT.
                _calbetoCellGridCtrl.RedrawWindow(null, null, RDW_INVALIDATE | RDW_ERASE | RDW_ALLCHILDREN | RDW_UPDATENOW);
            }
        }

        void FireCellEvent(int nRowIndex, int nColumnIndex)
        {
            // Sends the row and column to every listener registered on _cellEvent.
            _cellEvent.Fire(nRowIndex, nColumnIndex);
        }

        #endregion
    }
}
