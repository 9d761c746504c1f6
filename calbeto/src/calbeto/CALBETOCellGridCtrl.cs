using System;
using System.Runtime.InteropServices;
using ATL;
using MFC;
using System.Windows.Forms;
using QuariNex.Controls.Wpf;

namespace calbeto
{
    using UINT = UInt32;
    using HWND = IntPtr;
    using LPARAM = Int32;
    using WPARAM = Int32;
    using LRESULT = Int32;

    unsafe partial class CALBETOCellGridCtrl : CWnd
    {
        private const uint WM_KEYDOWN = 0x0100;

        [DllImport("user32.dll")]
        private static extern short GetAsyncKeyState(int vKey);

        #region overrides

        int PreTranslateMessage(tagMSG* pMsg)
        {
            if (CalbetoCellGridFormsControl != null && pMsg->message == WM_KEYDOWN)
            {
                uint keyCode;
                keyCode = (uint)pMsg->wParam;
                switch (keyCode)
                {
                    case (uint)Keys.C:
                        if ((GetAsyncKeyState((int)Keys.ControlKey) & 0x8000) != 0)
                        {
                            CalbetoCellGridFormsControl.Copy();
                            return 1;
                        }
                        break;
                    case (uint)Keys.V:
                        if ((GetAsyncKeyState((int)Keys.ControlKey) & 0x8000) != 0)
                        {
                            CalbetoCellGridFormsControl.Paste();
                            return 1;
                        }
                        break;
                    case (uint)Keys.X:
                        if ((GetAsyncKeyState((int)Keys.ControlKey) & 0x8000) != 0)
                        {
                            CalbetoCellGridFormsControl.Cut();
                            return 1;
                        }
                        break;
                    case (uint)Keys.F3:
                        CalbetoCellGridFormsControl.OpenFindDialog();
                        return 1;
                    case (uint)Keys.F5:
                        CalbetoCellGridFormsControl.RunAllFormulas();
                        return 1;
                }
            }
            return base.PreTranslateMessage(pMsg);
        }

        #endregion

        public void OpenFindDialog()
        {
            CalbetoCellGridFormsControl.OpenFindDialog();
        }
        
		public void OpenFindReplaceDialog()
        {
            CalbetoCellGridFormsControl.OpenFindReplaceDialog();
        }
        
		public void AddSheet()
        {
            CalbetoCellGridFormsControl.AddSheet();
        }

        public void DeleteActiveSheet()
        {
            CalbetoCellGridFormsControl.DeleteActiveSheet();
        }

        public void DeleteSheet(int nIndex)
        {
            CalbetoCellGridFormsControl.DeleteSheet(nIndex);
        }

        public int GetActiveSheetIndex()
        {
            return CalbetoCellGridFormsControl.GetActiveSheetIndex();
        }

        public void SetActiveSheet(int nIndex)
        {
            CalbetoCellGridFormsControl.SetActiveSheet(nIndex);
        }

        public void ChangeProtectionOfActualSheet()
        {
            CalbetoCellGridFormsControl.ChangeProtectionOfActualSheet();
        }

        public bool GetActiveSheetProtected()
        {
            return CalbetoCellGridFormsControl.GetActiveSheetProtected();
        }

        public void SetCellValue(int nCellValue, int nSheetIndex, int nRowIndex, int nColumnIndex)
        {
            CalbetoCellGridFormsControl.SetCellValue(nCellValue, nSheetIndex, nRowIndex, nColumnIndex);
        }

        public void SetCellValue(double dCellValue, int nSheetIndex, int nRowIndex, int nColumnIndex)
        {
            CalbetoCellGridFormsControl.SetCellValue(dCellValue, nSheetIndex, nRowIndex, nColumnIndex);
        }

        public void SetCellProtected(
            int nSheetIndex, 
            int nRowIndex, 
            int nColumnIndex, 
            bool bIsProtected)
        {
            CalbetoCellGridFormsControl.SetCellProtected(nSheetIndex, nRowIndex, nColumnIndex, bIsProtected);
        }

        public void RemoveCellNamesToSheet(int sheetIndex)
        {
            CalbetoCellGridFormsControl.RemoveCellNamesToSheet(sheetIndex);
        }

        public void SetCellNumberFormat(
            int nNumberFormat,
            int nSheetIndex,
            int nRowIndex,
            int nColumnIndex)
        {
            CalbetoCellGridFormsControl.SetCellNumberFormat(nNumberFormat, nSheetIndex, nRowIndex, nColumnIndex);
        }

        public double GetCellValue(int nSheet, int nRow, int nCol)
        {
            object oResult = null;

            CalbetoCellGridFormsControl formsControl = null;

            oResult = null;
            double dReturn = 0.0;

            try
            {
                formsControl = CalbetoCellGridFormsControl;
                if (formsControl != null)
                {
                    oResult = formsControl.GetCellValue(nSheet, nRow, nCol);
                    if (oResult != null)
                    {
                        dReturn = (System.Double)oResult;
                    }
                }
            }
            catch(System.InvalidCastException)
            {

            }

            return dReturn;
        }


        public int GetCellValueString(int nSheet, int nRow, int nCol)
        {
            object oResult = null;

            CalbetoCellGridFormsControl formsControl = null;

            oResult = null;
            int nReturn = 0;

            try
            {
                formsControl = CalbetoCellGridFormsControl;
                if (formsControl != null)
                {
                    oResult = formsControl.GetCellValue(nSheet, nRow, nCol);
                    if (oResult != null)
                    {
                        nReturn = (System.Int32)oResult;
                    }
                }
            }
            catch (System.InvalidCastException)
            {

            }

            return nReturn;
        }

        public void ImportExcelFile(Byte* pFileBytes, int nLength)
        {
            Byte[] _fileBytes;

            _fileBytes = new Byte[nLength];
            IntPtr StringPointer = new IntPtr(pFileBytes);

            Marshal.Copy(StringPointer, _fileBytes, 0, nLength);

            CalbetoCellGridFormsControl.ImportExcelFile(_fileBytes);
        }
        

        public void SaveExcelFile(CString* szFileName)
        {
            System.String strFilename = new System.String(szFileName->GetString());

            CalbetoCellGridFormsControl.SaveExcelFile(strFilename);
        }


        public void LoadExcelFile(CString* szFileName)
        {   
            System.String strFilename = new System.String(szFileName->GetString());

            CalbetoCellGridFormsControl.LoadExcelFile(strFilename);
        }

        public void CopySheet(Byte* pFileBytes, int nLength, int nSheetIndex)
        {
            Byte[] _fileBytes;

            _fileBytes = new Byte[nLength];
            IntPtr StringPointer = new IntPtr(pFileBytes);

            Marshal.Copy(StringPointer, _fileBytes, 0, nLength);

            CalbetoCellGridFormsControl.CopySheet(_fileBytes, nSheetIndex);
        }

        public void ClearSheet(int nSheetIndex)
        {
            CalbetoCellGridFormsControl.ClearSheet(nSheetIndex);
        }


        public void RunAllFormulas()
        {
            CalbetoCellGridFormsControl.RunAllFormulas();
        }

        public bool GetRecalculateFormulas()
        {
            return CalbetoCellGridFormsControl.GetRecalculateFormulas();
        }

        public void SetRecalculateFormulas(bool bRecalculateFormulas)
        {
            CalbetoCellGridFormsControl.SetRecalculateFormulas(bRecalculateFormulas);
        }

        public void SetProtected(bool bIsProtected)
        {
            CalbetoCellGridFormsControl.SetProtected(bIsProtected);
        }

        public bool GetSheetProtected(int nSheetIndex)
        {
            return CalbetoCellGridFormsControl.GetSheetProtected(nSheetIndex);
        }

        public void SetSheetProtected(int nSheetIndex, bool bIsProtected)
        {
            CalbetoCellGridFormsControl.SetSheetProtected(nSheetIndex, bIsProtected);
        }

        public void InsertEmptyRow(
            int nSheetIndex,
            int nRowIndex)
        {
            CalbetoCellGridFormsControl.InsertEmptyRows(nSheetIndex, nRowIndex, 1);
        }

        public void InsertEmptyRows(
            int nSheetIndex, 
            int nRowIndex, 
            int nNumber)
        {
            CalbetoCellGridFormsControl.InsertEmptyRows(nSheetIndex, nRowIndex, nNumber);
        }

        public void InsertEmptyCol(
            int nSheetIndex,
            int nColIndex)
        {
            CalbetoCellGridFormsControl.InsertEmptyCols(nSheetIndex, nColIndex, 1);
        }

        public void InsertEmptyCols(
            int nSheetIndex,
            int nColIndex,
            int nNumber)
        {
            CalbetoCellGridFormsControl.InsertEmptyCols(nSheetIndex, nColIndex, nNumber);
        }


        public void ClearCells(
            int nSheetIndex,
            int nFirstRow, 
            int nLastRow, 
            int nFirstCol, 
            int nLastCol)
        {
            CalbetoCellGridFormsControl.ClearCells(nSheetIndex, nFirstRow, nLastRow, nFirstCol, nLastCol);
        }

        public void ProtectWorksheets(bool bProtect)
        {
            CalbetoCellGridFormsControl.ProtectWorksheets(bProtect);
        }
    }
}
