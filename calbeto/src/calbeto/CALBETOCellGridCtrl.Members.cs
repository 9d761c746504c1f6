using System.Runtime.InteropServices;
using QuariNex.Controls.Wpf;

namespace calbeto
{
    // The other half of the cell grid control: the forms control it hosts and its message map.
    unsafe partial class CALBETOCellGridCtrl
    {
        private static readonly AFX_MSGMAP* _messageMap = (AFX_MSGMAP*)Marshal.AllocHGlobal(sizeof(AFX_MSGMAP));

        private byte* _longerFormulaString;

        public CalbetoCellGridFormsControl CalbetoCellGridFormsControl { get; set; }

        static AFX_MSGMAP* GetThisMessageMap()
        {
            return _messageMap;
        }

        // The focused cell as a formula reference (Sheet!$A$1), zero-terminated UTF-8; nLength receives its byte count.
        public byte* GetLongerFormulaString(ref int nLength)
        {
            byte[] bytes = System.Text.Encoding.UTF8.GetBytes(CalbetoCellGridFormsControl.GetFocusedCellLocation());
            Marshal.FreeHGlobal((System.IntPtr)_longerFormulaString);
            _longerFormulaString = (byte*)Marshal.AllocHGlobal(bytes.Length + 1);
            Marshal.Copy(bytes, 0, (System.IntPtr)_longerFormulaString, bytes.Length);
            _longerFormulaString[bytes.Length] = 0;
            nLength = bytes.Length;
            return _longerFormulaString;
        }
    }
}
