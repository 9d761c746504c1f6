/*
 * Connects an MFC window class, ZaldeVelChartCtrl, to a Visifire chart hosted through
 * ZaldeVelChartWrapper. Alongside it sit small MFC and C++ runtime helpers for rectangles, window
 * handles, error codes and categories, and character copying, plus field-by-field copies of
 * DataPoint and DataSeries records. A Create overload calls fqy, and OnCreate then sizes the
 * chart, stores the window handle in mObjectKey2 and asks ZaldeVelChartWrapper.GetHwnd for the
 * hosted chart window. mObjectKey2 is the shared key: most chart methods look up the wrapper with
 * GetInstance on it and act only when both the wrapper and its _wpfControl chart are non-null.
 */
using calbeto;
using System;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Media;

public static unsafe partial class Module1
{
    /// <summary>
    /// Leaves the archive untouched; nothing is read or written for the object.
    /// </summary>
    internal static void CObject_Serialize(CObject* b, CArchive* ar)
    {
    }
    
    /// <summary>
    /// Passes only the window to fqk and discards fqk's result; nType, cx and cy are not used here.
    /// ZaldeVelChartCtrl_OnSize calls this before it resizes the chart.
    /// </summary>
    internal static void CWnd_OnSize(CWnd* b, uint nType, int cx, int cy)
    {
        fqk(b);
    }
    
    /// <summary>
    /// Returns fqk's result for the window and does not read lpCreateStruct;
    /// ZaldeVelChartCtrl_OnCreate hands this value back as its own result.
    /// </summary>
    internal static int CWnd_OnCreate(CWnd* b, tagCREATESTRUCTW* lpCreateStruct)
    {
        return fqk(b);
    }
    
    internal static int CRect_Width(CRect* b)
    {
        // Not normalized: left 10 and right 110 give 100, but a rectangle with right below left
        // gives a negative width.
        return b->right - b->left;
    }
    
    internal static int CRect_Height(CRect* b)
    {
        // Same rule as the width: top 20 and bottom 70 give 50, and an inverted rectangle gives a
        // negative value.
        return b->bottom - b->top;
    }
    
    internal static tagRECT* CRect_ToLPRECT(CRect* b)
    {
        // Reinterprets the same memory rather than copying it, so it relies on CRect having the
        // tagRECT field layout, and writes through the result change the CRect.
        return (tagRECT*)b;
    }
    
    internal static void CWnd_GetClientRect(CWnd* b, tagRECT* lpRect)
    {
        // Reads the client area of the stored handle; the Win32 return value is discarded, so
        // callers cannot tell whether the rectangle was filled.
        GetClientRect(b->m_hWnd, lpRect);
    }
    
    /// <summary>
    /// All four edges start at zero, so CRect_Width and CRect_Height return 0 until the rectangle
    /// is set.
    /// </summary>
    internal static CRect* CRect_Construct(CRect* b)
    {
        b->left = 0;
        b->top = 0;
        b->right = 0;
        b->bottom = 0;
        return b;
    }
    
    internal static HWND__* CWnd_GetSafeHwnd(CWnd* b)
    {
        // A null object yields a null handle instead of dereferencing; a non-null object returns
        // m_hWnd exactly as stored.
        if (b == null) {
            return null;
        }
        return b->m_hWnd;
    }
    
    internal static CWinApp* AfxGetApp()
    {
        return AfxGetModuleState()->m_pCurrentWinApp;
    }
    
    /// <summary>
    /// The application pointer is ignored; a null instance handle makes LoadCursorW look
    /// lpszCursorName up among the system's predefined cursors.
    /// </summary>
    internal static HICON__* CWinApp_LoadStandardCursor(CWinApp* b, char* lpszCursorName)
    {
        return LoadCursorW(null, lpszCursorName);
    }
    
    internal static HINSTANCE__* AfxGetInstanceHandle()
    {
        return AfxGetModuleState()->m_hCurrentInstanceHandle;
    }
    
    internal static void CObject_OperatorDelete(void* p)
    {
        delete(p);
    }
    
    internal static uint CharTraits_Length(sbyte* _First)
    {
        // An empty string returns 0 without calling strlen; longer strings have their length
        // narrowed to uint.
        if (*_First == 0) {
            return 0;
        }
        return (uint)strlen(_First);
    }
    
    internal static sbyte* CharTraits_Copy(sbyte* _First1, sbyte* _First2, uint _Count)
    {
        // A zero count returns the destination without touching memory; otherwise memcpy's result,
        // which is the destination, is returned. Ranges must not overlap here; CharTraits_Move
        // covers that case.
        if (_Count == 0) {
            return _First1;
        }
        return (sbyte*)memcpy((void*)_First1, (void*)_First2, _Count);
    }
    
    internal static sbyte* CharTraits_Move(sbyte* _First1, sbyte* _First2, uint _Count)
    {
        // Same contract as CharTraits_Copy, but memmove keeps the result correct when the two
        // ranges overlap.
        if (_Count == 0) {
            return _First1;
        }
        return (sbyte*)memmove((void*)_First1, (void*)_First2, _Count);
    }
    
    internal static void CharTraits_Assign(sbyte* _Left, sbyte* _Right)
    {
        *_Left = *_Right;
    }
    
    internal static void RuntimeError_Destruct(std.runtime_error* b)
    {
        // Destruction of a runtime_error is handed to frf on its exception base;
        // SystemError_Destruct and IosBaseFailure_Destruct end up here.
        frf((std.exception*)b);
    }
    
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool ErrorCategory_Equals(std.error_category* b, std.error_category* _Right)
    {
        // Categories compare by identity only: two distinct category objects are never equal, even
        // if they behave alike.
        if (b == _Right) {
            return true;
        }
        return false;
    }
    
    internal static int ErrorCode_Value(std.error_code* b)
    {
        return (int)b->_Myval;
    }
    
    internal static std.error_category* ErrorCode_Category(std.error_code* b)
    {
        return b->_Mycat;
    }
    
    internal static std.error_condition* ErrorCondition_Construct(std.error_condition* b, int _Val, std.error_category* _Cat)
    {
        // Sets value and category together and returns b, so callers can fill and return the same
        // condition in one expression.
        b->_Myval = (int)_Val;
        b->_Mycat = _Cat;
        return b;
    }
    
    internal static int ErrorCondition_Value(std.error_condition* b)
    {
        return (int)b->_Myval;
    }
    
    internal static std.error_category* ErrorCondition_Category(std.error_condition* b)
    {
        return b->_Mycat;
    }
    
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool ErrorCondition_Equals(std.error_condition* b, std.error_condition* _Right)
    {
        // Both parts must match: value 5 in two different category objects compares unequal, and
        // so do values 5 and 6 in the same category.
        if (ErrorCategory_Equals(ErrorCondition_Category(b), ErrorCondition_Category(_Right)) && ErrorCondition_Value(b) == ErrorCondition_Value(_Right)) {
            return true;
        }
        return false;
    }

    internal static std.error_condition* ErrorCategory_DefaultErrorCondition(std.error_category* b, std.error_condition* c, int _Errval)
    {
        // The default mapping keeps the error value unchanged and names this category itself as
        // the condition's category.
        ErrorCondition_Construct(c, _Errval, b);
        return c;
    }
    
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool ErrorCategory_Equivalent(std.error_category* b, std.error_code* _Code, int _Errval)
    {
        // True only when the code belongs to this very category object and its value equals
        // _Errval; a code from another category never counts as equivalent.
        if (ErrorCategory_Equals(b, ErrorCode_Category(_Code)) && ErrorCode_Value(_Code) == _Errval) {
            return true;
        }
        return false;
    }
    
    internal static void SystemError_Destruct(std.system_error* b)
    {
        // The destructor chain runs system_error to runtime_error to frf.
        RuntimeError_Destruct((std.runtime_error*)b);
    }
    
    internal static void GenericErrorCategory_Destruct(std._Generic_error_category* b)
    {
        // Both _Iostream_error_category and _System_error_category destruct through here, ending
        // in dcg on the error_category base.
        dcg((std.error_category*)b);
    }
    
    internal static void IostreamErrorCategory_Destruct(std._Iostream_error_category* b)
    {
        GenericErrorCategory_Destruct((std._Generic_error_category*)b);
    }
    
    internal static std.error_condition* SystemErrorCategory_DefaultErrorCondition(std._System_error_category* b, std.error_condition* c, int _Errval)
    {
        // The value is kept either way; only the category differs: ddj()'s category when frd
        // returns non-null for _Errval, otherwise ddk()'s.
        if (frd(_Errval) != null) {
            ErrorCondition_Construct(c, _Errval, ddj());
            return c;
        }
        ErrorCondition_Construct(c, _Errval, ddk());
        return c;
    }
    
    internal static void SystemErrorCategory_Destruct(std._System_error_category* b)
    {
        GenericErrorCategory_Destruct((std._Generic_error_category*)b);
    }
    
    internal static void IosBaseFailure_Destruct(std.ios_base.failure* b)
    {
        SystemError_Destruct((std.system_error*)b);
    }
    
    /// <summary>
    /// Copies the RefCounted base through fra, then each member by byte offset: the members at 8,
    /// 12, 16, 32 and 36 go through fpw, the double at 24 and the bytes at 40 and 41 are copied
    /// directly. The offsets must match DataPoint's layout, so adding or moving a member means
    /// changing this list too.
    /// </summary>
    internal static DataPoint* DataPoint_Copy(DataPoint* b, DataPoint* A_0)
    {
        byte* target = (byte*)b;
        byte* source = (byte*)A_0;
        fra((RefCounted*)b, (RefCounted*)A_0);
        fpw((ATL.bi*)(target + 8), (ATL.bi*)(source + 8));
        fpw((ATL.bi*)(target + 12), (ATL.bi*)(source + 12));
        fpw((ATL.bi*)(target + 16), (ATL.bi*)(source + 16));
        *(double*)(target + 24) = *(double*)(source + 24);
        fpw((ATL.bi*)(target + 32), (ATL.bi*)(source + 32));
        fpw((ATL.bi*)(target + 36), (ATL.bi*)(source + 36));
        target[40] = source[40];
        target[41] = source[41];
        return b;
    }
    
    /// <summary>
    /// Runs the destructor through ddp, then frees memory only when bit 0 of A_0 is set. For
    /// example, A_0 = 1 destroys and frees, while A_0 = 0 only destroys. The returned pointer must
    /// not be dereferenced after a freeing call.
    /// </summary>
    internal static void* DataPoint_DeletingDestructor(DataPoint* b, uint A_0)
    {
        ddp(b);
        if ((A_0 & 1) != 0) {
            delete((void*)b);
        }
        return (void*)b;
    }
    
    /// <summary>
    /// Copies the RefCounted base through fra, then DataSeries member by member at fixed byte
    /// offsets. Members at 8, 32, 44, 60, 64 and 68 go through fpw, the one at 80 through dgr, and
    /// the ints, the double at 24 and the single bytes are copied directly. Any layout change must
    /// be mirrored here.
    /// </summary>
    internal static DataSeries* DataSeries_Copy(DataSeries* b, DataSeries* A_0)
    {
        byte* target = (byte*)b;
        byte* source = (byte*)A_0;
        fra((RefCounted*)b, (RefCounted*)A_0);
        fpw((ATL.bi*)(target + 8), (ATL.bi*)(source + 8));
        *(int*)(target + 12) = *(int*)(source + 12);
        // Copies seven single bytes, offsets 16 through 22 inclusive.
        for (int offset = 16; offset <= 22; offset++)
        {
            target[offset] = source[offset];
        }
        *(double*)(target + 24) = *(double*)(source + 24);
        fpw((ATL.bi*)(target + 32), (ATL.bi*)(source + 32));
        *(int*)(target + 36) = *(int*)(source + 36);
        *(int*)(target + 40) = *(int*)(source + 40);
        fpw((ATL.bi*)(target + 44), (ATL.bi*)(source + 44));
        *(int*)(target + 48) = *(int*)(source + 48);
        target[52] = source[52];
        target[53] = source[53];
        *(int*)(target + 56) = *(int*)(source + 56);
        fpw((ATL.bi*)(target + 60), (ATL.bi*)(source + 60));
        fpw((ATL.bi*)(target + 64), (ATL.bi*)(source + 64));
        fpw((ATL.bi*)(target + 68), (ATL.bi*)(source + 68));
        *(int*)(target + 72) = *(int*)(source + 72);
        *(int*)(target + 76) = *(int*)(source + 76);
        dgr((std.ju*)(target + 80), (std.ju*)(source + 80));
        return b;
    }
    
    internal static void* DataSeries_DeletingDestructor(DataSeries* b, uint A_0)
    {
        // Same pattern as DataPoint_DeletingDestructor, with ddv as the destructor; bit 0 of A_0
        // decides whether the memory is freed.
        ddv(b);
        if ((A_0 & 1) != 0) {
            delete((void*)b);
        }
        return (void*)b;
    }
    

    internal static void* ZaldeVelChartCtrl_DeletingDestructor(ZaldeVelChartCtrl* b, uint A_0)
    {
        // Destroys through dep, and when bit 0 of A_0 is set frees through CObject_OperatorDelete,
        // which passes the pointer on to delete.
        dep(b);
        if ((A_0 & 1) != 0) {
            CObject_OperatorDelete((void*)b);
        }
        return (void*)b;
    }
    
    /// <summary>
    /// Does nothing with its CaldaRoWndClass argument.
    /// </summary>
    internal static void ded(CaldaRoWndClass* b)
    {
    }
    
    internal static CRuntimeClass* deh()
    {
        return fqs();
    }
    
    /// <summary>
    /// Ignores the instance and returns del()'s map, so every ZaldeVelChartCtrl shares one message
    /// map.
    /// </summary>
    internal static AFX_MSGMAP* ZaldeVelChartCtrl_GetMessageMap(ZaldeVelChartCtrl* b)
    {
        return del();
    }

    /// <summary>
    /// Hands b to dix and returns the same pointer for chaining.
    /// </summary>
    internal static iv* den(iv* b)
    {
        dix((la*)b);
        return b;
    }
    
    internal static void deo(iv* b)
    {
        diy((la*)b);
    }
    
    /// <summary>
    /// Short form: uses a fixed style with no class name, no window name and no create context. It
    /// does not write _pmdata.mpPCD, so OnCreate copies a chart only if that field already holds a
    /// nonzero key.
    /// </summary>
    internal static int ZaldeVelChartCtrl_Create(ZaldeVelChartCtrl* b, tagRECT* rect, CWnd* pParentWnd, uint nID)
    {
        uint dwStyle_2 = 1375731712;
        return fqy((CWnd*)b, null, null, dwStyle_2, rect, pParentWnd, nID, null);
    }
    
    /// <summary>
    /// Stores key in _pmdata.mpPCD before calling fqy, so the value is in place if OnCreate runs
    /// during window creation and decides whether to copy another chart. The key is narrowed to
    /// int.
    /// </summary>
    internal static int ZaldeVelChartCtrl_Create(ZaldeVelChartCtrl* b, char* lpszClassName, char* lpszWindowName, uint dwStyle, tagRECT* rect, CWnd* pParentWnd, uint nID, uint key, CCreateContext* pContext)
    {
        int Return;
        b->_pmdata.mpPCD = (int)key;
        Return = fqy((CWnd*)b, lpszClassName, lpszWindowName, dwStyle, rect, pParentWnd, nID, pContext);
        // A zero result from fqy means creation failed; it is returned as is and fqx is skipped.
        if (Return == 0) {
            return Return;
        }
        // After successful creation, fqx is called with the new handle and fixed arguments; its
        // result is ignored and 1 is always returned.
        fqx(CWnd_GetSafeHwnd((CWnd*)b), 8388608, 0, 0);
        Return = 1;
        return Return;
    }
    
    internal static void des(ZaldeVelChartCtrl* b)
    {
        fqw((CWnd*)b);
    }
    
    internal static int ZaldeVelChartCtrl_OnCreate(ZaldeVelChartCtrl* b, tagCREATESTRUCTW* lpCreateStruct)
    {
        int width;
        int height;
        HDC__* ScreenDc;
        System.Windows.Interop.HwndSource wpfSource = default;
        // Base creation runs first; its result is returned at the end whatever happens to the
        // chart.
        int result = CWnd_OnCreate((CWnd*)b, lpCreateStruct);
        ScreenDc = GetDC(null);
        // Converts pixels to units of 1/96 using a screen device capability (88 for width, 90 for
        // height). At a value of 96 the size is unchanged. At 144, a cx of 300 gives 300 * 96 /
        // 144 = 200, and 301 gives 200.67, which truncates to 200.
        width = (int)(((double)lpCreateStruct->cx * 96) / GetDeviceCaps(ScreenDc, 88));
        height = (int)(((double)lpCreateStruct->cy * 96) / GetDeviceCaps(ScreenDc, 90));
        ReleaseDC(null, ScreenDc);
        // The window handle becomes the instance key; every chart method finds its wrapper through
        // mObjectKey2, so this must be set before the wrapper is created below.
        b->mObjectKey2 = CWnd_GetSafeHwnd((CWnd*)b);
        // Creates or fetches the hosted chart window for this key, at origin 0,0 with the scaled
        // size.
        HWND__* value = ZaldeVelChartWrapper.GetHwnd((int)b->mObjectKey2, 0, 0, width, height);
        // A nonzero creation key makes this control share the chart registered under that key; see
        // ZaldeVelChartCtrl_CopyChart.
        if (b->_pmdata.mpPCD != 0) {
            ZaldeVelChartCtrl_CopyChart(b, (uint)b->_pmdata.mpPCD, (uint)b->mObjectKey2);
        }
        
        System.IntPtr ptr = new System.IntPtr((void*)value);
        
        // FromHwnd returns null when the hosted handle is not backed by a WPF HwndSource; only
        // when one is found does the source size itself to its content.
        wpfSource = System.Windows.Interop.HwndSource.FromHwnd(ptr);

        if (wpfSource != null)
        {
            wpfSource.SizeToContent = SizeToContent.WidthAndHeight;
        }

        return result;
    }
    
    internal static void ZaldeVelChartCtrl_OnSize(ZaldeVelChartCtrl* b, uint nType, int cx, int cy)
    {
        CWnd_OnSize((CWnd*)b, nType, cx, cy);
        // Note the argument order: height (cy) comes before width (cx). A negative size converted
        // to uint becomes a very large value, for example -1 becomes 4294967295.
        ZaldeVelChartCtrl_SetSize(b, (uint)cy, (uint)cx);
    }
    
    internal static void dev(ZaldeVelChartCtrl* b, uint nChar, uint nRepCnt, uint nFlags)
    {
        // Forwards the key message unchanged to dli with the window as CWnd.
        dli((CWnd*)b, nChar, nRepCnt, nFlags);
    }
    
    /// <summary>
    /// Switches the chart between 3D and 2D views; nothing happens when no wrapper or chart exists
    /// for mObjectKey2.
    /// </summary>
    internal static void dew(ZaldeVelChartCtrl* b, [MarshalAs(UnmanagedType.U1)] bool isTrue)
    {
        Visifire.Charts.Chart chart_1;
        ZaldeVelChartWrapper wrapper = default;
        Visifire.Charts.Chart chart = default;
        wrapper = null;
        chart_1 = null;
        chart = null;
        wrapper = ZaldeVelChartWrapper.GetInstance((uint)b->mObjectKey2);
        if (wrapper != null)
        {
            chart = wrapper._wpfControl;
        }
        
        chart_1 = chart;
        if (chart_1 != null)
        {
            chart_1.View3D = isTrue;
        }
    }
    
    /// <summary>
    /// Applies one render type to every series currently in the chart. The int is cast straight to
    /// RenderAs, so the caller's numbering must match that enum. Series added later keep their own
    /// setting.
    /// </summary>
    internal static void ZaldeVelChartCtrl_SetRenderAs(ZaldeVelChartCtrl* b, int render)
    {
        int i;
        Visifire.Charts.Chart Chart;
        ZaldeVelChartWrapper Wrapper = default;
        Visifire.Charts.Chart wrapperChart = default;
        Wrapper = null;
        Chart = null;
        wrapperChart = null;
        Wrapper = ZaldeVelChartWrapper.GetInstance((uint)b->mObjectKey2);
        if (Wrapper != null)
        {
            wrapperChart = Wrapper._wpfControl;
        }
        
        Chart = wrapperChart;
        if (Chart != null)
        {
            for (i = 0; i < Chart.Series.Count; i++)
            {
                Chart.Series[i].RenderAs = (Visifire.Charts.RenderAs)render;
            }
        }
    }
    
    internal static int ZaldeVelChartCtrl_PreTranslateMessage(ZaldeVelChartCtrl* b, tagMSG* pMsg)
    {
        return fqn((CWnd*)b, pMsg);
    }
    
    /// <summary>
    /// Points the wrapper under copyKey at the very same Chart object held by the wrapper under
    /// baseKey; nothing is cloned, so later changes made through either key affect the one shared
    /// chart. Both keys must have registered wrappers, and b is not used.
    /// </summary>
    internal static void ZaldeVelChartCtrl_CopyChart(ZaldeVelChartCtrl* b, uint baseKey, uint copyKey)
    {
        ZaldeVelChartWrapper chartCopy = default;
        ZaldeVelChartWrapper chartBase = default;
        chartCopy = null;
        chartBase = ZaldeVelChartWrapper.GetInstance(baseKey);
        chartCopy = ZaldeVelChartWrapper.GetInstance(copyKey);
        chartCopy._wpfControl = chartBase._wpfControl;
    }

    /// <summary>
    /// Removes every series from the chart while leaving axes, legends and chart settings in place.
    /// </summary>
    internal static void dfe(ZaldeVelChartCtrl* b)
    {
        Visifire.Charts.Chart chart;
        ZaldeVelChartWrapper wrapper = default;
        wrapper = null;
        chart = null;
        wrapper = ZaldeVelChartWrapper.GetInstance((uint)b->mObjectKey2);
        if (wrapper != null)
        {
            chart = wrapper._wpfControl;
            if (chart != null)
            {
                chart.Series.Clear();
            }
        }
    }
    
    /// <summary>
    /// Same effect as dfe: clears the chart's series collection when the wrapper and chart exist.
    /// </summary>
    internal static void dfg(ZaldeVelChartCtrl* b)
    {
        Visifire.Charts.Chart chart;
        ZaldeVelChartWrapper wrapper = default;
        wrapper = null;
        chart = null;
        wrapper = ZaldeVelChartWrapper.GetInstance((uint)b->mObjectKey2);
        if (wrapper != null)
        {
            chart = wrapper._wpfControl;
            if (chart != null)
            {
                chart.Series.Clear();
            }
        }
    }
    
    internal static void ZaldeVelChartCtrl_SetSize(ZaldeVelChartCtrl* b, uint nHeight, uint nWidth)
    {
        Visifire.Charts.Chart chart;
        HDC__* hdc;
        ZaldeVelChartWrapper wrapper = default;
        wrapper = null;
        chart = null;
        wrapper = ZaldeVelChartWrapper.GetInstance((uint)b->mObjectKey2);
        if (wrapper != null)
        {
            chart = wrapper._wpfControl;
            if (chart != null)
            {
                hdc = GetDC(null);
                // Uses the same pixel-to-1/96 scaling as OnCreate but keeps the fraction. For
                // example, 301 pixels at a capability value of 144 gives 200.67 rather than 200.
                double fW = ((double)nWidth * 96) / GetDeviceCaps(hdc, 88);
                double fH = ((double)nHeight * 96) / GetDeviceCaps(hdc, 90);
                ReleaseDC(null, hdc);
                chart.Width = fW;
                chart.Height = fH;
            }
        }
    }
    
    /// <summary>
    /// Integer form: only exactly 1 shows the series in the legend; any other value, including 2 or
    /// -1, hides them. Each series present now is updated, and series added later keep their own
    /// setting.
    /// </summary>
    internal static void ZaldeVelChartCtrl_ShowLegend(ZaldeVelChartCtrl* b, int bShow)
    {
        System.Collections.Generic.IEnumerator<Visifire.Charts.DataSeries> e;
        Visifire.Charts.Chart Chart;
        ZaldeVelChartWrapper Wrapper = default;
        Wrapper = null;
        Chart = null;
        e = default;
        Visifire.Charts.DataSeries wpfDataSeriesPtr = default;
        Wrapper = ZaldeVelChartWrapper.GetInstance((uint)b->mObjectKey2);
        if (Wrapper != null)
        {
            Chart = Wrapper._wpfControl;
            if (Chart != null)
            {
                e = Chart.Series.GetEnumerator();
                while (e.MoveNext())
                {
                    wpfDataSeriesPtr = e.Current;
                    if (bShow == 1)
                    {
                        wpfDataSeriesPtr.ShowInLegend = true;
                    }
                    
                    else
                    {
                        wpfDataSeriesPtr.ShowInLegend = false;
                    }
                }
            }
        }
    }
    
    /// <summary>
    /// Places every legend in chart.Legends. Value 1 means right and centered, 2 left and centered,
    /// 16 centered at the top, 17 right at the top, and 32 centered at the bottom. Any other value
    /// leaves the legend alignment as it was.
    /// </summary>
    internal static void ZaldeVelChartCtrl_SetLegendPlacement(ZaldeVelChartCtrl* b, ZalraRo_LegendPlacement placement)
    {
        Visifire.Charts.Legend wpfLegendPtr;
        System.Collections.Generic.IEnumerator<Visifire.Charts.Legend> enumerator;
        Visifire.Charts.Chart chart;
        ZaldeVelChartWrapper wrapper = default;
        wrapper = null;
        chart = null;
        enumerator = default;
        wpfLegendPtr = null;
        wrapper = ZaldeVelChartWrapper.GetInstance((uint)b->mObjectKey2);
        if (wrapper != null)
        {
            chart = wrapper._wpfControl;
            if (chart != null)
            {
                enumerator = chart.Legends.GetEnumerator();
                while (enumerator.MoveNext())
                {
                    wpfLegendPtr = enumerator.Current;
                    switch ((int)placement)
                    {
                        case 1:
                            wpfLegendPtr.HorizontalAlignment = HorizontalAlignment.Right;
                            wpfLegendPtr.VerticalAlignment = VerticalAlignment.Center;
                            break;
                        
                        case 2:
                            wpfLegendPtr.HorizontalAlignment = HorizontalAlignment.Left;
                            wpfLegendPtr.VerticalAlignment = VerticalAlignment.Center;
                            break;
                        
                        case 16:
                            wpfLegendPtr.HorizontalAlignment = HorizontalAlignment.Center;
                            wpfLegendPtr.VerticalAlignment = VerticalAlignment.Top;
                            break;
                        
                        case 17:
                            wpfLegendPtr.HorizontalAlignment = HorizontalAlignment.Right;
                            wpfLegendPtr.VerticalAlignment = VerticalAlignment.Top;
                            break;
                        
                        case 32:
                            wpfLegendPtr.HorizontalAlignment = HorizontalAlignment.Center;
                            wpfLegendPtr.VerticalAlignment = VerticalAlignment.Bottom;
                            break;
                    }
                }
            }
        }
    }
    
    /// <summary>
    /// Each X axis gets a brand-new AxisLabels object, so any label settings made earlier through
    /// other code are replaced. The labels are rotated to 90 degrees only when bVertical is true;
    /// otherwise the angle keeps the AxisLabels default.
    /// </summary>
    internal static void ZaldeVelChartCtrl_EnableXAxisLabels(ZaldeVelChartCtrl* b, [MarshalAs(UnmanagedType.U1)] bool bEnable, [MarshalAs(UnmanagedType.U1)] bool bVertical)
    {
        Visifire.Charts.AxisLabels wpfAxisLabel;
        System.Collections.Generic.IEnumerator<Visifire.Charts.Axis> enumerator;
        Visifire.Charts.Chart chart;
        ZaldeVelChartWrapper wrapper = default;
        wrapper = null;
        chart = null;
        enumerator = default;
        Visifire.Charts.Axis Axis = default;
        wpfAxisLabel = null;
        wrapper = ZaldeVelChartWrapper.GetInstance((uint)b->mObjectKey2);
        if (wrapper != null)
        {
            chart = wrapper._wpfControl;
            if (chart != null)
            {
                enumerator = chart.AxesX.GetEnumerator();
                while (enumerator.MoveNext())
                {
                    Axis = enumerator.Current;
                    wpfAxisLabel = new Visifire.Charts.AxisLabels();
                    if (bVertical)
                    {
                        wpfAxisLabel.Angle = 90d;
                    }
                    
                    wpfAxisLabel.Enabled = bEnable;
                    Axis.AxisLabels = wpfAxisLabel;
                }
            }
        }
    }
    
    /// <summary>
    /// Like the X-axis version but without rotation: each Y axis gets a fresh AxisLabels whose
    /// Enabled flag is bEnable.
    /// </summary>
    internal static void ZaldeVelChartCtrl_EnableYAxisLabels(ZaldeVelChartCtrl* b, [MarshalAs(UnmanagedType.U1)] bool bEnable)
    {
        Visifire.Charts.AxisLabels wpfAxisLabel;
        System.Collections.Generic.IEnumerator<Visifire.Charts.Axis> enumerator;
        Visifire.Charts.Chart chart;
        ZaldeVelChartWrapper wrapper = default;
        wrapper = null;
        chart = null;
        enumerator = default;
        Visifire.Charts.Axis Axis = default;
        wpfAxisLabel = null;
        wrapper = ZaldeVelChartWrapper.GetInstance((uint)b->mObjectKey2);
        if (wrapper != null)
        {
            chart = wrapper._wpfControl;
            if (chart != null)
            {
                enumerator = chart.AxesY.GetEnumerator();
                while (enumerator.MoveNext())
                {
                    Axis = enumerator.Current;
                    wpfAxisLabel = new Visifire.Charts.AxisLabels();
                    wpfAxisLabel.Enabled = bEnable;
                    Axis.AxisLabels = wpfAxisLabel;
                }
            }
        }
    }
    
    internal static void dfp(ZaldeVelChartCtrl* b, uint bkColor)
    {
        Visifire.Charts.Chart chart;
        ZaldeVelChartWrapper wrapper = default;
        wrapper = null;
        chart = null;
        wrapper = ZaldeVelChartWrapper.GetInstance((uint)b->mObjectKey2);
        if (wrapper != null)
        {
            chart = wrapper._wpfControl;
            if (chart != null)
            {
                Color backColor = default;
                // The low byte becomes red, the next byte green and the third byte blue; the top
                // byte is ignored. For example, 16711680 gives red 0, green 0 and blue 255, and
                // 255 gives pure red.
                backColor = System.Windows.Media.Color.FromRgb((byte)(bkColor & 255), (byte)(((ushort)(bkColor)) >> 8 & 255), (byte)(bkColor >> 16 & 255));
                chart.Background = new SolidColorBrush(backColor);
            }
        }
    }
    
    /// <summary>
    /// Chooses the render type per series by its Y axis: Primary series get nRenderAsY1 and
    /// Secondary series get nRenderAsY2. The value is written only when it differs from the current
    /// one, so unchanged series are not reassigned. Series on any other axis type are left alone.
    /// </summary>
    internal static void ZaldeVelChartCtrl_SetAxisRenderAs(ZaldeVelChartCtrl* b, int nRenderAsY1, int nRenderAsY2)
    {
        int i;
        Visifire.Charts.Chart Chart;
        ZaldeVelChartWrapper Wrapper = default;
        Wrapper = null;
        Chart = null;
        Wrapper = ZaldeVelChartWrapper.GetInstance((uint)b->mObjectKey2);
        if (Wrapper != null)
        {
            Chart = Wrapper._wpfControl;
            if (Chart != null)
            {
                for (i = 0; i < Chart.Series.Count; i++)
                {
                    if (Chart.Series[i].AxisYType == Visifire.Charts.AxisTypes.Primary)
                    {
                        if ((int)Chart.Series[i].RenderAs != nRenderAsY1)
                        {
                            Chart.Series[i].RenderAs = (Visifire.Charts.RenderAs)nRenderAsY1;
                        }
                    }
                    
                    else
                    {
                        if (Chart.Series[i].AxisYType == Visifire.Charts.AxisTypes.Secondary)
                        {
                            if ((int)Chart.Series[i].RenderAs != nRenderAsY2)
                            {
                                Chart.Series[i].RenderAs = (Visifire.Charts.RenderAs)nRenderAsY2;
                            }
                        }
                    }
                }
            }
        }
    }
    
    /// <summary>
    /// Sets View3D from A_0; nothing happens without a wrapper and chart.
    /// </summary>
    internal static void dfr(ZaldeVelChartCtrl* b, [MarshalAs(UnmanagedType.U1)] bool A_0)
    {
        Visifire.Charts.Chart chart;
        ZaldeVelChartWrapper wrapper = default;
        wrapper = null;
        chart = null;
        wrapper = ZaldeVelChartWrapper.GetInstance((uint)b->mObjectKey2);
        if (wrapper != null)
        {
            chart = wrapper._wpfControl;
            if (chart != null)
            {
                chart.View3D = A_0;
            }
        }
    }
    
    /// <summary>
    /// One flag drives both the initial animation and animated updates, so they are always on or
    /// off together.
    /// </summary>
    internal static void ZaldeVelChartCtrl_EnableAnimation(ZaldeVelChartCtrl* b, [MarshalAs(UnmanagedType.U1)] bool A_0)
    {
        Visifire.Charts.Chart chart;
        ZaldeVelChartWrapper wrapper = default;
        wrapper = null;
        chart = null;
        wrapper = ZaldeVelChartWrapper.GetInstance((uint)b->mObjectKey2);
        if (wrapper != null)
        {
            chart = wrapper._wpfControl;
            if (chart != null)
            {
                chart.AnimationEnabled = A_0;
                chart.AnimatedUpdate = A_0;
            }
        }
    }
    
    /// <summary>
    /// Passes A_0 to the chart's UniqueColors flag when the wrapper and chart exist.
    /// </summary>
    internal static void ZaldeVelChartCtrl_SetUniqueColors(ZaldeVelChartCtrl* b, [MarshalAs(UnmanagedType.U1)] bool A_0)
    {
        Visifire.Charts.Chart chart;
        ZaldeVelChartWrapper wrapper = default;
        wrapper = null;
        chart = null;
        wrapper = ZaldeVelChartWrapper.GetInstance((uint)b->mObjectKey2);
        if (wrapper != null)
        {
            chart = wrapper._wpfControl;
            if (chart != null)
            {
                chart.UniqueColors = A_0;
            }
        }
    }
     
    internal static void dfw(ZaldeVelChartCtrl* b, uint A_0)
    {
        Visifire.Charts.Chart chart;
        ZaldeVelChartWrapper wrapper = default;
        wrapper = null;
        chart = null;
        wrapper = ZaldeVelChartWrapper.GetInstance((uint)b->mObjectKey2);
        if (wrapper != null)
        {
            chart = wrapper._wpfControl;
            if (chart != null)
            {
                Color backColor = default;
                // Same color unpacking as dfp: 16711680 gives blue 255, 65280 gives green 255, and
                // the top byte is dropped.
                backColor = Color.FromRgb((byte)(A_0 & 255), (byte)(((ushort)(A_0)) >> 8 & 255), (byte)(A_0 >> 16 & 255));
                chart.Background = new SolidColorBrush(backColor);
            }
        }
    }
    
    /// <summary>
    /// Bool form: writes bShow directly to every series currently present, unlike the integer
    /// overload, which shows only for exactly 1.
    /// </summary>
    internal static void ZaldeVelChartCtrl_ShowLegend(ZaldeVelChartCtrl* b, [MarshalAs(UnmanagedType.U1)] bool bShow)
    {
        System.Collections.Generic.IEnumerator<Visifire.Charts.DataSeries> e;
        Visifire.Charts.Chart Chart;
        ZaldeVelChartWrapper Wrapper = default;
        Wrapper = null;
        Chart = null;
        e = default;
        Visifire.Charts.DataSeries wpfDataSeriesPtr = default;
        Wrapper = ZaldeVelChartWrapper.GetInstance((uint)b->mObjectKey2);
        if (Wrapper != null)
        {
            Chart = Wrapper._wpfControl;
            if (Chart != null)
            {
                e = Chart.Series.GetEnumerator();
                while (e.MoveNext())
                {
                    wpfDataSeriesPtr = e.Current;
                    wpfDataSeriesPtr.ShowInLegend = bShow;
                }
            }
        }
    }
    
}
