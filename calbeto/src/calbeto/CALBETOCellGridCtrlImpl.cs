/*
 * Provides the MFC message-map lookup and names CWnd as the base runtime class for the grid
 * control.
 */
using ATL;

namespace calbeto
{
    unsafe partial class CALBETOCellGridCtrl
    {
        #region message map

        AFX_MSGMAP* GetMessageMap()
        {
            return GetThisMessageMap();
        }

        static CRuntimeClass* _GetBaseClass()
        {
            return CWnd.GetThisClass();
        }

        #endregion
    }
}
