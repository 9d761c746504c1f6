/*
 * Native MFC window objects are bridged here to managed WinForms and WPF controls, with GDI and
 * window-style helpers alongside. The cell grid forwards editing commands to a WinForms control
 * reached through a site pointer stored in the native object. The column-browse control instead
 * looks up a managed wrapper keyed by its own HWND and forwards to that wrapper's WPF column
 * browser, converting between device pixels and 96-per-inch WPF units. Managed delegates and
 * helpers are held from native memory as GCHandle values in a single 32-bit slot, and call stubs
 * are held in smart-pointer slots that take a reference on the new stub before releasing the old
 * one. The navigator toolbar keeps a child control pointer, a float flag and a cached value at
 * fixed offsets.
 */
using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;
using System.Windows;
using Microsoft.VisualC.MFC;
using QuariNex.Controls.Wpf;
using calbeto;
using std;
using a;

internal partial class Module1
{
    /// <summary>
    /// Dereferences the result of WinFormsControl_GetControl without a check, so it throws
    /// NullReferenceException when no control site is attached yet.
    /// </summary>
    internal static unsafe void CALBETOCellGridCtrl_InsertEmptyCols(CALBETOCellGridCtrl* b, int nSheetIndex, int nColIndex, int nNumber)
    {
        WinFormsControl_GetControl((yh*)b).InsertEmptyCols(nSheetIndex, nColIndex, nNumber);
    }

    /// <summary>
    /// A base creation failure (-1) is passed straight back so window creation aborts; dzl runs
    /// only after the base window exists.
    /// </summary>
    internal static unsafe int CALBETOCellGridCtrl_OnCreate(CALBETOCellGridCtrl* b, tagCREATESTRUCTW* lpCreateStruct)
    {
        int result;
        if (CWnd_OnCreate((CWnd*)b, lpCreateStruct) == -1)
        {
            result = -1;
        }
        else
        {
            // The int at offset 128 is passed to dzl here and to dzm in OnDestroy, so the two
            // calls are paired around the window's lifetime.
            dzl(*(int*)((byte*)b + 128));
            result = 0;
        }

        return result;
    }

    internal static unsafe void CALBETOCellGridCtrl_OnSize(CALBETOCellGridCtrl* b, uint nType, int cx, int cy)
    {
        CWnd_OnSize((CWnd*)b, nType, cx, cy);
    }

    internal static unsafe void CALBETOCellGridCtrl_OnDestroy(CALBETOCellGridCtrl* b)
    {
        // dzm must run before fqj, while the window and the value at offset 128 are still valid.
        dzm(*(int*)((byte*)b + 128));
        fqj((CWnd*)b);
    }

    internal static unsafe void CALBETOCellGridCtrl_Cut(CALBETOCellGridCtrl* b)
    {
        WinFormsControl_GetControl((yh*)b).Cut();
    }

    internal static unsafe void CALBETOCellGridCtrl_Copy(CALBETOCellGridCtrl* b)
    {
        WinFormsControl_GetControl((yh*)b).Copy();
    }

    internal static unsafe void CALBETOCellGridCtrl_Paste(CALBETOCellGridCtrl* b)
    {
        WinFormsControl_GetControl((yh*)b).Paste();
    }

    [SecuritySafeCritical]
    internal static unsafe CWinFormsEventsHelper EventsHelperHandleGet(ye* b)
    {
        // The slot holds a GCHandle as a 32-bit integer; a zero slot makes GCHandle.FromIntPtr
        // throw InvalidOperationException, and a target of another type makes the cast throw
        // InvalidCastException.
        return (CWinFormsEventsHelper)GCHandle.FromIntPtr(new IntPtr(*(int*)b)).Target;
    }

    [SecuritySafeCritical]
    internal static unsafe CWinFormsEventsHelper EventsHelperHandleTarget(ye* b)
    {
        // Identical to EventsHelperHandleGet; both names resolve the same handle the same way.
        return (CWinFormsEventsHelper)GCHandle.FromIntPtr(new IntPtr(*(int*)b)).Target;
    }

    [DebuggerStepThrough]
    [SecuritySafeCritical]
    internal static unsafe zf* CellGridProxyHandleConstruct(zf* b)
    {
        *(int*)b = (int)GCHandle.ToIntPtr(GCHandle.Alloc(null));
        // The handle is allocated around null, so Get and Target return null until the slot's
        // target is set elsewhere.
        return b;
    }

    [SecurityCritical]
    [DebuggerStepThrough]
    internal static unsafe void CellGridProxyHandleDestruct(zf* b)
    {
        // Frees the handle and then zeroes the slot; any later Get or Target call on this slot
        // reads zero and throws, so this must be the last call on it.
        GCHandle.FromIntPtr(new IntPtr(*(int*)b)).Free();
        *(int*)b = 0;
    }

    [SecuritySafeCritical]
    internal static unsafe CALBETOCellGridCtrlImpl.delegate_proxy_type CellGridProxyHandleGet(zf* b)
    {
        return (CALBETOCellGridCtrlImpl.delegate_proxy_type)GCHandle.FromIntPtr(new IntPtr(*(int*)b)).Target;
    }

    [SecuritySafeCritical]
    internal static unsafe CALBETOCellGridCtrlImpl.delegate_proxy_type CellGridProxyHandleTarget(zf* b)
    {
        return (CALBETOCellGridCtrlImpl.delegate_proxy_type)GCHandle.FromIntPtr(new IntPtr(*(int*)b)).Target;
    }

    internal static unsafe CalbetoCellGridFormsControl WinFormsControl_GetControl(yh* b)
    {
        CalbetoCellGridFormsControl result = null;
        // Offset 108 holds the control-site pointer; a null site means no managed control is
        // attached.
        CWinFormsControlSite* ptr = *(CWinFormsControlSite**)((byte*)b + 108);
        result = null;
        if (ptr != null)
        {
            result = dzj(ptr);
        }

        return result;
    }

    internal static unsafe void ecq(CALBETOGlassCtrl* b)
    {
        // Passes 50 and 0 to ecv.
        ecv(b, 50, 0u);
    }

    internal static unsafe void* CALBETOGlassCtrl_DeletingDestructor(CALBETOGlassCtrl* b, uint A_0)
    {
        // Runs the destructor body first; memory is freed only when bit 0 of A_0 is set, so the
        // same routine serves both in-place destruction and delete.
        ecw(b);
        if ((A_0 & 1u) != 0)
        {
            CObject_OperatorDelete(b);
        }

        return b;
    }

    internal static unsafe AFX_MSGMAP* CALBETOGlassCtrl_GetMessageMap(CALBETOGlassCtrl* b)
    {
        return ecy();
    }

    internal static unsafe int ecz(CALBETOGlassCtrl* b)
    {
        // Offset 32 is the window handle. OR-ing 0x80000 (WS_EX_LAYERED) into the extended style
        // (index -20, GWL_EXSTYLE) is required before layered attributes can be applied.
        SetWindowLongW(*(int*)((byte*)b + 32), -20, GetWindowLongW(*(int*)((byte*)b + 32), -20) | 0x80000);
        int result;
        // The int at offset 128 is treated as a percentage and scaled to a 0–255 alpha with
        // integer division, for example 60 * 255 / 100 = 153; flag 2 is LWA_ALPHA, so crKey is
        // ignored.
        if (CWnd_SetLayeredWindowAttributes((CWnd*)b, 0u, (byte)(*(int*)((byte*)b + 128) * 255 / 100), 2u) == 0)
        {
            // On failure the layered bit is cleared again (-524289 is the complement of 0x80000),
            // so the window is not left layered with no attributes, and 0 is returned.
            SetWindowLongW(*(int*)((byte*)b + 32), -20, GetWindowLongW(*(int*)((byte*)b + 32), -20) & -524289);
            result = 0;
        }
        else
        {
            result = 1;
        }

        return result;
    }

    internal static unsafe void edc(CALBETOGlassCtrl* b, uint nFlags, CPoint point)
    {
        // The Event0 object at offset 116 is handed to fss before the base mouse handling in edq.
        fss((Event0*)((byte*)b + 116));
        edq((CWnd*)b, nFlags, point);
    }

    internal static unsafe int edf(CALBETOGlassCtrl* b)
    {
        // Returns the raw int stored at offset 164.
        return *(int*)((byte*)b + 164);
    }

    internal static unsafe void edg(CALBETOGlassCtrl* b, int bEnable)
    {
    }

    internal static unsafe int CWnd_ReleaseDC(CWnd* b, CDC* pDC)
    {
        // The window handle is read from offset 32 of the CWnd and the device-context handle from
        // offset 4 of the CDC.
        return ReleaseDC(*(int*)((byte*)b + 32), *(int*)((byte*)pDC + 4));
    }

    internal static unsafe int CDC_BitBlt(CDC* b, int x, int y, int nWidth, int nHeight, CDC* pSrcDC, int xSrc, int ySrc, uint dwRop)
    {
        // The destination HDC is read directly, but the source goes through CDC_GetSafeHdc, so a
        // null pSrcDC is passed as a zero HDC.
        return BitBlt(*(int*)((byte*)b + 4), x, y, nWidth, nHeight, CDC_GetSafeHdc(pSrcDC), xSrc, ySrc, dwRop);
    }

    internal static unsafe CBitmap* CDC_SelectObject(CDC* b, CBitmap* pBitmap)
    {
        return (CBitmap*)fsl(*(int*)((byte*)b + 4), dtd((CGdiObject*)pBitmap));
    }

    internal static unsafe int CDC_CreateCompatibleDC(CDC* b, CDC* pDC)
    {
        // Creates a memory DC compatible with pDC, or with the screen when pDC is null because its
        // safe HDC is then zero, and attaches it to b via fsm.
        return fsm(b, CreateCompatibleDC(CDC_GetSafeHdc(pDC)));
    }

    internal static unsafe CDC* CWnd_GetDC(CWnd* b)
    {
        return fsn(GetDC(*(int*)((byte*)b + 32)));
    }

    /// <summary>
    /// Null-tolerant accessor: a null CDC yields a zero HDC rather than a dereference.
    /// </summary>
    internal static unsafe HDC__* CDC_GetSafeHdc(CDC* b)
    {
        int hdc;
        if (b == null)
        {
            hdc = 0;
        }
        else
        {
            hdc = *(int*)((byte*)b + 4);
        }

        return (HDC__*)hdc;
    }

    internal static unsafe int CDC_StretchBlt(CDC* b, int x, int y, int nWidth, int nHeight, CDC* pSrcDC, int xSrc, int ySrc, int nSrcWidth, int nSrcHeight, uint dwRop)
    {
        // Source dimensions may differ from destination ones, so the source rectangle is scaled
        // into the destination; a null source DC becomes a zero HDC as in CDC_BitBlt.
        return StretchBlt(*(int*)((byte*)b + 4), x, y, nWidth, nHeight, CDC_GetSafeHdc(pSrcDC), xSrc, ySrc, nSrcWidth, nSrcHeight, dwRop);
    }

    internal static unsafe void edq(CWnd* b, uint nFlags, CPoint point)
    {
        fqk(b);
    }

    internal static unsafe int CWnd_OnEraseBkgnd(CWnd* b, CDC* pDC)
    {
        // Returns whatever fqk returns for this window.
        return fqk(b);
    }

    internal static unsafe void CDC_FillRect(CDC* b, tagRECT* lpRect, CBrush* pBrush)
    {
        // The brush handle comes from dtd on the CBrush as a GDI object.
        FillRect(*(int*)((byte*)b + 4), lpRect, (HBRUSH__*)dtd((CGdiObject*)pBrush));
    }

    internal static unsafe int CWnd_SetLayeredWindowAttributes(CWnd* b, uint crKey, byte bAlpha, uint dwFlags)
    {
        // Only affects windows that already carry WS_EX_LAYERED, which ecz sets beforehand.
        return SetLayeredWindowAttributes(*(int*)((byte*)b + 32), crKey, bAlpha, dwFlags);
    }

    internal static unsafe int CBrush_CreateSolidBrush(CBrush* b, uint crColor)
    {
        // CreateSolidBrush returns zero on failure; that value is passed to fst unchanged.
        return fst((CGdiObject*)b, (void*)CreateSolidBrush(crColor));
    }

    internal static unsafe CObject* edx(CObject* b)
    {
        return b;
    }

    internal static unsafe void eea(CObject* b)
    {
    }

    internal static unsafe void* CALBETONavigatorColumnBrowser_DeletingDestructor(CALBETONavigatorColumnBrowser* b, uint A_0)
    {
        // Same deletion pattern as the glass control: destroy via eel, then free only when bit 0
        // of A_0 is set.
        eel(b);
        if ((A_0 & 1u) != 0)
        {
            CObject_OperatorDelete(b);
        }

        return b;
    }

    internal static unsafe void eej(CALBETONavigatorColumnBrowseUCCtrl* b)
    {
        // Passes false to efk.
        efk(b, false);
    }

    internal static unsafe AFX_MSGMAP* CALBETONavigatorColumnBrowser_GetMessageMap(CALBETONavigatorColumnBrowser* b)
    {
        return een();
    }

    internal static unsafe int CALBETONavigatorColumnBrowser_OnCreate(CALBETONavigatorColumnBrowser* b, tagCREATESTRUCTW* lpCreateStruct)
    {
        int result;
        // Creation of the glass base (eda) must succeed first; its -1 aborts creation.
        if (eda((CALBETOGlassCtrl*)b, lpCreateStruct) == -1)
        {
            result = -1;
        }
        else
        {
            *(int*)((byte*)b + 168) = efq((CWnd*)b, 0u, true);
            result = 0;
        }

        return result;
    }

    internal static unsafe void eev(CALBETONavigatorColumnBrowser* b, int bShow, int bAll)
    {
        // The byte at offset 172 carries bAll only for the duration of the fsz call below.
        if (bAll != 0)
        {
            *(sbyte*)((byte*)b + 172) = 1;
        }
        else
        {
            *(sbyte*)((byte*)b + 172) = 0;
        }

        if (bShow != 0)
        {
            // fsz receives 5 when showing and 0 when hiding.
            fsz((CWnd*)b, 5);
        }
        else
        {
            fsz((CWnd*)b, 0);
        }

        *(sbyte*)((byte*)b + 172) = 1;
    }

    internal static unsafe void efc(CWnd* b, uint nFlags, CPoint point)
    {
        fqk(b);
    }

    internal static unsafe void efd(CWnd* b, uint nFlags, CPoint point)
    {
        fqk(b);
    }

    internal static unsafe void efe(CWnd* b, tagWINDOWPOS* lpwndpos)
    {
        fqk(b);
    }

    internal static unsafe void CWnd_OnShowWindow(CWnd* b, int bShow, uint nStatus)
    {
        fqk(b);
    }

    internal static unsafe void* CALBETONavigatorColumnBrowseUCCtrl_DeletingDestructor(CALBETONavigatorColumnBrowseUCCtrl* b, uint A_0)
    {
        efl(b);
        if ((A_0 & 1u) != 0)
        {
            CObject_OperatorDelete(b);
        }

        return b;
    }

    internal static unsafe void* CALBETONavigatorColumnBrowseUCCtrlEvents_DeletingDestructor(CALBETONavigatorColumnBrowseUCCtrlEvents* b, uint A_0)
    {
        // Unlike the window classes, this events object is released with delete rather than
        // CObject_OperatorDelete when bit 0 of A_0 is set.
        efn(b);
        if ((A_0 & 1u) != 0)
        {
            delete(b);
        }

        return b;
    }

    internal static unsafe AFX_MSGMAP* CALBETONavigatorColumnBrowseUCCtrl_GetMessageMap(CALBETONavigatorColumnBrowseUCCtrl* b)
    {
        return efp();
    }

    internal static unsafe void CALBETONavigatorColumnBrowseUCCtrl_OnSize(CALBETONavigatorColumnBrowseUCCtrl* b, uint nType, int cx, int cy)
    {
        CALBETONavigatorColumnBrowseUCWrapper calbeToNavigatorColumnBrowseUCWrapper = null;
        // The base resize runs first; the WPF browser is then sized from the same cx and cy.
        CWnd_OnSize((CWnd*)b, nType, cx, cy);
        // The wrapper registry is keyed by the HWND truncated to a 32-bit unsigned value; a
        // missing wrapper or browser makes the resize a no-op.
        uint instanceKey = (uint)CWnd_GetSafeHwnd((CWnd*)b);
        calbeToNavigatorColumnBrowseUCWrapper = CALBETONavigatorColumnBrowseUCWrapper.GetInstance(instanceKey);
        if (calbeToNavigatorColumnBrowseUCWrapper != null && calbeToNavigatorColumnBrowseUCWrapper._wpfcolumnbrowser != null)
        {
            HDC__* dC = GetDC(0);
            // Device pixels are converted to 96-per-inch units using the screen DPI (index 90 is
            // LOGPIXELSY, 88 is LOGPIXELSX): cy = 300 at 144 DPI gives 300 * 96 / 144 = 200.
            double height = cy * 96.0 / (double)GetDeviceCaps(dC, 90);
            double width = cx * 96.0 / (double)GetDeviceCaps(dC, 88);
            // The screen DC obtained with GetDC(0) is released before the layout pass.
            ReleaseDC(0, dC);
            calbeToNavigatorColumnBrowseUCWrapper._wpfcolumnbrowser.Width = width;
            calbeToNavigatorColumnBrowseUCWrapper._wpfcolumnbrowser.Height = height;
            ((UIElement)calbeToNavigatorColumnBrowseUCWrapper._wpfcolumnbrowser).UpdateLayout();
        }
    }

    internal static unsafe void CALBETONavigatorColumnBrowseUCCtrl_SetNavigator(CALBETONavigatorColumnBrowseUCCtrl* b, CALBETONavigatorToolbarCtrl* CALBETONavigator)
    {
        CALBETONavigatorColumnBrowseUCWrapper calbeToNavigatorColumnBrowseUCWrapper = null;
        CALBETONavigatorToolbarWrapper calbeToNavigatorToolbarWrapper = null;
        calbeToNavigatorColumnBrowseUCWrapper = null;
        // A null navigator leaves the current NavigatorView unchanged.
        if (CALBETONavigator == null)
        {
            return;
        }

        uint instanceKey = (uint)CWnd_GetSafeHwnd((CWnd*)CALBETONavigator);
        calbeToNavigatorToolbarWrapper = CALBETONavigatorToolbarWrapper.GetInstance(instanceKey);
        uint instanceKey2 = (uint)CWnd_GetSafeHwnd((CWnd*)b);
        calbeToNavigatorColumnBrowseUCWrapper = CALBETONavigatorColumnBrowseUCWrapper.GetInstance(instanceKey2);
        // All four objects must exist; if either wrapper or its WPF control is missing, nothing is
        // linked and no error is reported.
        if (calbeToNavigatorToolbarWrapper != null && calbeToNavigatorToolbarWrapper._wpfnavigator != null && calbeToNavigatorColumnBrowseUCWrapper != null && calbeToNavigatorColumnBrowseUCWrapper._wpfcolumnbrowser != null)
        {
            calbeToNavigatorColumnBrowseUCWrapper._wpfcolumnbrowser.NavigatorView = calbeToNavigatorToolbarWrapper._wpfnavigator;
        }
    }

    internal static unsafe double CALBETONavigatorColumnBrowseUCCtrl_GetNavigatorHeight(CALBETONavigatorColumnBrowseUCCtrl* b)
    {
        CALBETONavigatorColumnBrowseUCWrapper calbeToNavigatorColumnBrowseUCWrapper = null;
        // 250 is returned unconverted when no wrapper, browser or navigator view exists.
        int height = 250;
        uint instanceKey = (uint)CWnd_GetSafeHwnd((CWnd*)b);
        calbeToNavigatorColumnBrowseUCWrapper = CALBETONavigatorColumnBrowseUCWrapper.GetInstance(instanceKey);
        if (calbeToNavigatorColumnBrowseUCWrapper != null && calbeToNavigatorColumnBrowseUCWrapper._wpfcolumnbrowser != null && calbeToNavigatorColumnBrowseUCWrapper._wpfcolumnbrowser.NavigatorView != null)
        {
            // The WPF height is truncated to an int before scaling and truncated again after, so
            // 200.7 at 120 DPI becomes 200 then 200 / 96 * 120 = 250.
            height = (int)calbeToNavigatorColumnBrowseUCWrapper._wpfcolumnbrowser.NavigatorView.NavigatorHeight;
            HDC__* dC = GetDC(0);
            height = (int)((double)height / 96.0 * (double)GetDeviceCaps(dC, 90));
            ReleaseDC(0, dC);
        }

        return height;
    }

    internal static unsafe void CALBETONavigatorColumnBrowseUCCtrl_SetNavigatorVisibility(CALBETONavigatorColumnBrowseUCCtrl* b, [MarshalAs(UnmanagedType.U1)] bool bVisibility)
    {
        CALBETONavigatorColumnBrowseUCWrapper calbeToNavigatorColumnBrowseUCWrapper = null;
        uint instanceKey = (uint)CWnd_GetSafeHwnd((CWnd*)b);
        calbeToNavigatorColumnBrowseUCWrapper = CALBETONavigatorColumnBrowseUCWrapper.GetInstance(instanceKey);
        if (calbeToNavigatorColumnBrowseUCWrapper != null && calbeToNavigatorColumnBrowseUCWrapper._wpfcolumnbrowser != null)
        {
            calbeToNavigatorColumnBrowseUCWrapper._wpfcolumnbrowser.SetNavigatorVisibility(bVisibility);
        }
    }

    internal static unsafe void efy(CALBETONavigatorColumnBrowseUCCtrl* b)
    {
        // Sends message 512 (WM_MOUSEMOVE) with zero parameters to the window that ckk returns for
        // this control; SendMessage waits until that window has handled it.
        SendMessage(CWnd_GetSafeHwnd((CWnd*)ckk((CWnd*)b)), 512u, 0u, 0);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool CALBETONavigatorColumnBrowseUCCtrl_IsOpenedElementsShown(CALBETONavigatorColumnBrowseUCCtrl* b)
    {
        CALBETONavigatorColumnBrowseUCWrapper calbeToNavigatorColumnBrowseUCWrapper = null;
        // Reports false whenever the wrapper, browser or navigator view is missing, which callers
        // cannot tell apart from the view being hidden.
        bool isShown = false;
        uint instanceKey = (uint)CWnd_GetSafeHwnd((CWnd*)b);
        calbeToNavigatorColumnBrowseUCWrapper = CALBETONavigatorColumnBrowseUCWrapper.GetInstance(instanceKey);
        if (calbeToNavigatorColumnBrowseUCWrapper != null && calbeToNavigatorColumnBrowseUCWrapper._wpfcolumnbrowser != null && calbeToNavigatorColumnBrowseUCWrapper._wpfcolumnbrowser.NavigatorView != null)
        {
            isShown = calbeToNavigatorColumnBrowseUCWrapper._wpfcolumnbrowser.NavigatorView.IsOpenedElementsShown;
        }

        return isShown;
    }

    internal static unsafe void CALBETONavigatorColumnBrowseUCCtrl_SelectNext(CALBETONavigatorColumnBrowseUCCtrl* b)
    {
        // This and the forwarding methods below share one pattern: resolve the wrapper by HWND,
        // then call the WPF browser only if both exist, otherwise do nothing.
        CALBETONavigatorColumnBrowseUCWrapper calbeToNavigatorColumnBrowseUCWrapper = null;
        uint instanceKey = (uint)CWnd_GetSafeHwnd((CWnd*)b);
        calbeToNavigatorColumnBrowseUCWrapper = CALBETONavigatorColumnBrowseUCWrapper.GetInstance(instanceKey);
        if (calbeToNavigatorColumnBrowseUCWrapper != null && calbeToNavigatorColumnBrowseUCWrapper._wpfcolumnbrowser != null)
        {
            calbeToNavigatorColumnBrowseUCWrapper._wpfcolumnbrowser.SelectNext();
        }
    }

    internal static unsafe void CALBETONavigatorColumnBrowseUCCtrl_SelectPrevious(CALBETONavigatorColumnBrowseUCCtrl* b)
    {
        CALBETONavigatorColumnBrowseUCWrapper calbeToNavigatorColumnBrowseUCWrapper = null;
        uint instanceKey = (uint)CWnd_GetSafeHwnd((CWnd*)b);
        calbeToNavigatorColumnBrowseUCWrapper = CALBETONavigatorColumnBrowseUCWrapper.GetInstance(instanceKey);
        if (calbeToNavigatorColumnBrowseUCWrapper != null && calbeToNavigatorColumnBrowseUCWrapper._wpfcolumnbrowser != null)
        {
            calbeToNavigatorColumnBrowseUCWrapper._wpfcolumnbrowser.SelectPrevious();
        }
    }

    internal static unsafe void CALBETONavigatorColumnBrowseUCCtrl_Copy(CALBETONavigatorColumnBrowseUCCtrl* b)
    {
        CALBETONavigatorColumnBrowseUCWrapper calbeToNavigatorColumnBrowseUCWrapper = null;
        uint instanceKey = (uint)CWnd_GetSafeHwnd((CWnd*)b);
        calbeToNavigatorColumnBrowseUCWrapper = CALBETONavigatorColumnBrowseUCWrapper.GetInstance(instanceKey);
        if (calbeToNavigatorColumnBrowseUCWrapper != null && calbeToNavigatorColumnBrowseUCWrapper._wpfcolumnbrowser != null)
        {
            calbeToNavigatorColumnBrowseUCWrapper._wpfcolumnbrowser.Copy();
        }
    }

    internal static unsafe void CALBETONavigatorColumnBrowseUCCtrl_Paste(CALBETONavigatorColumnBrowseUCCtrl* b)
    {
        CALBETONavigatorColumnBrowseUCWrapper calbeToNavigatorColumnBrowseUCWrapper = null;
        uint instanceKey = (uint)CWnd_GetSafeHwnd((CWnd*)b);
        calbeToNavigatorColumnBrowseUCWrapper = CALBETONavigatorColumnBrowseUCWrapper.GetInstance(instanceKey);
        if (calbeToNavigatorColumnBrowseUCWrapper != null && calbeToNavigatorColumnBrowseUCWrapper._wpfcolumnbrowser != null)
        {
            calbeToNavigatorColumnBrowseUCWrapper._wpfcolumnbrowser.Paste();
        }
    }

    internal static unsafe void CALBETONavigatorColumnBrowseUCCtrl_OpenSelected(CALBETONavigatorColumnBrowseUCCtrl* b)
    {
        CALBETONavigatorColumnBrowseUCWrapper calbeToNavigatorColumnBrowseUCWrapper = null;
        uint instanceKey = (uint)CWnd_GetSafeHwnd((CWnd*)b);
        calbeToNavigatorColumnBrowseUCWrapper = CALBETONavigatorColumnBrowseUCWrapper.GetInstance(instanceKey);
        if (calbeToNavigatorColumnBrowseUCWrapper != null && calbeToNavigatorColumnBrowseUCWrapper._wpfcolumnbrowser != null)
        {
            calbeToNavigatorColumnBrowseUCWrapper._wpfcolumnbrowser.OpenSelected();
        }
    }

    [DebuggerStepThrough]
    [SecurityCritical]
    internal static unsafe void egh(aae* b)
    {
        // Same free-then-zero sequence as the other handle destructors; calling it twice throws on
        // the zeroed slot.
        GCHandle.FromIntPtr(new IntPtr(*(int*)b)).Free();
        *(int*)b = 0;
    }

    [SecurityCritical]
    [DebuggerStepThrough]
    internal static unsafe void ColumnBrowserEventsProxyHandleDestruct(aaf* b)
    {
        GCHandle.FromIntPtr(new IntPtr(*(int*)b)).Free();
        *(int*)b = 0;
    }

    [SecuritySafeCritical]
    internal static unsafe CALBETONavigatorColumnBrowseUCCtrlEvents.delegate_proxy_type ColumnBrowserEventsProxyHandleGet(aaf* b)
    {
        // Get and Target are identical; both cast the handle's target to the events proxy delegate
        // type.
        return (CALBETONavigatorColumnBrowseUCCtrlEvents.delegate_proxy_type)GCHandle.FromIntPtr(new IntPtr(*(int*)b)).Target;
    }

    [SecuritySafeCritical]
    internal static unsafe CALBETONavigatorColumnBrowseUCCtrlEvents.delegate_proxy_type ColumnBrowserEventsProxyHandleTarget(aaf* b)
    {
        return (CALBETONavigatorColumnBrowseUCCtrlEvents.delegate_proxy_type)GCHandle.FromIntPtr(new IntPtr(*(int*)b)).Target;
    }

    internal static unsafe aag* ColumnBrowserCallConstruct(aag* b, CALBETONavigatorColumnBrowseUCCtrl* pObject, aac pmfn)
    {
        // Construction only delegates to the init routine, which stores the object and
        // member-function pointer through egv.
        ColumnBrowserCallInit(b, pObject, pmfn);
        return b;
    }

    internal static unsafe void CallStubPtrDestruct(aah* b)
    {
        // Destruction unwinds the pointer layers down to SmartPtrRelease, which releases the held
        // stub if any.
        CallStubPtrBaseDestruct((aai*)b);
    }

    internal static unsafe void CallStubPtrBaseDestruct(aai* b)
    {
        SmartPtrDestruct((aal*)b);
    }

    internal static unsafe aag* ColumnBrowserCallInit(aag* b, CALBETONavigatorColumnBrowseUCCtrl* pObject, aac pmfn)
    {
        egv((aaj*)b, pObject, pmfn);
        return b;
    }

    internal static unsafe CallID* MemberCallGetId(aaj* b, CallID* c)
    {
        // The member call's identity is the pair of ints at offsets 0 and 4, copied into the
        // CallID through fqh.
        fqh(c, *(int*)b, *(int*)((byte*)b + 4));
        return c;
    }

    internal static unsafe void SmartPtrDestruct(aal* b)
    {
        SmartPtrRelease(b);
    }

    internal static unsafe aak* CreateCallStub(aag* rCall, aak* CallStubInterface)
    {
        // No default stub exists for this call type (GetDefaultCallStub returns null), so eha
        // receives null as its fallback.
        return (aak*)eha(rCall, CallStubInterface, GetDefaultCallStub(rCall));
    }

    internal static unsafe aah* CallStubPtrConstruct(aah* b, aak* pCallStub)
    {
        CallStubPtrBaseConstruct((aai*)b, pCallStub);
        return b;
    }

    internal static unsafe void SmartPtrRelease(aal* b)
    {
        // The slot is cleared before fqf is called, so the slot is already empty if fqf leads back
        // into this pointer.
        if (*(int*)b != 0)
        {
            aak* iCallStubImp = *(aak**)b;
            *(int*)b = 0;
            fqf((ICallStubImp*)iCallStubImp);
        }
    }

    internal static unsafe aak* GetDefaultCallStub(aag* A_0)
    {
        return null;
    }

    internal static unsafe CallID* CallStubGetId(aan* b, CallID* c)
    {
        // The stub's embedded call object starts 8 bytes into the stub, after its header.
        MemberCallGetId((aaj*)((byte*)b + 8), c);
        return c;
    }

    internal static unsafe DummyVoid* InvokingCallStubInvoke(aam* b, DummyVoid* c)
    {
        // Invocation forwards to the embedded call at offset 8 through ehf; c is returned for
        // chaining.
        ehf((aag*)((byte*)b + 8), c);
        return c;
    }

    internal static unsafe aai* CallStubPtrBaseConstruct(aai* b, aak* pCallStub)
    {
        SmartPtrConstruct((aal*)b, pCallStub);
        return b;
    }

    internal static unsafe aal* SmartPtrConstruct(aal* b, aak* pRefCounted)
    {
        *(int*)b = 0;
        SmartPtrReset(b, pRefCounted);
        return b;
    }

    internal static unsafe void CallStubRelease(aan* b)
    {
        CallStubInterfaceRelease((aak*)b);
    }

    internal static unsafe void CallStubImplRelease(aam* b)
    {
        CallStubRelease((aan*)b);
    }

    internal static unsafe void CallStubInterfaceRelease(aak* b)
    {
        frx((ICallStubImp*)b);
    }

    internal static unsafe void SmartPtrReset(aal* b, aak* pRefCounted)
    {
        // Resetting to the pointer already held does nothing, so the reference count is untouched
        // in that case.
        if (*(int*)b != (int)pRefCounted)
        {
            if (pRefCounted != null)
            {
                // fsd is called on the new stub before the old one goes to fqf, and only then is
                // the new pointer stored; null clears the slot.
                fsd((ICallStubImp*)pRefCounted);
            }

            SmartPtrRelease(b);
            *(int*)b = (int)pRefCounted;
        }
    }

    internal static unsafe uint ehs(CALBETONavigatorToolbar* b)
    {
        // Returns the value cached at offset 3332 by eiq.
        return (uint)(*(int*)((byte*)b + 3332));
    }

    internal static unsafe int CALBETONavigatorToolbar_CanFloat(CALBETONavigatorToolbar* b)
    {
        // Offset 3324 holds the float flag written by CALBETONavigatorToolbar_SetCanFloat; it is
        // stored and returned as given, not normalised.
        return *(int*)((byte*)b + 3324);
    }

    internal static unsafe void CALBETONavigatorToolbar_SetCanFloat(CALBETONavigatorToolbar* b, int bCanFloat)
    {
        *(int*)((byte*)b + 3324) = bCanFloat;
    }

    internal static unsafe void ehv(CALBETONavigatorToolbar* b)
    {
        // Passes true to eib.
        eib(b, true);
    }

    internal static unsafe void* CALBETONavigatorToolbar_DeletingDestructor(CALBETONavigatorToolbar* b, uint A_0)
    {
        eie(b);
        if ((A_0 & 1u) != 0)
        {
            CObject_OperatorDelete(b);
        }

        return b;
    }

    internal static unsafe CRuntimeClass* ehy()
    {
        return dpv();
    }

    internal static unsafe aau* eic(aau* b)
    {
        // The callback list's storage is initialised by ctx; eid tears it down through ejb.
        CallbackListConstruct((aav*)b);
        return b;
    }

    internal static unsafe void eid(aau* b)
    {
        ejb((aav*)b);
    }

    internal static unsafe AFX_MSGMAP* CALBETONavigatorToolbar_GetMessageMap(CALBETONavigatorToolbar* b)
    {
        return eig();
    }

    internal static unsafe void CALBETONavigatorToolbar_OnSize(CALBETONavigatorToolbar* b, uint nType, int cx, int cy)
    {
        // Base toolbar sizing runs first; the child at offset 3316 is then stretched to the full
        // new client size.
        fth((CMFCToolBar*)b, nType, cx, cy);
        if (*(int*)((byte*)b + 3316) != 0)
        {
            fsg(*(int*)((byte*)b + 3316), 0, 0, 0, cx, cy, 22u);
            // Skipped together with the resize when no child control pointer is stored.
            dte(*(int*)((byte*)b + 3316), 0, 0, 389u);
        }
    }

    internal static unsafe CALBETONavigatorToolbarCtrl* CALBETONavigatorToolbar_GetNavigatorToolbarCtrl(CALBETONavigatorToolbar* b)
    {
        // May return null when no child control has been attached at offset 3316.
        return *(CALBETONavigatorToolbarCtrl**)((byte*)b + 3316);
    }

    internal static unsafe void eiq(CALBETONavigatorToolbar* b, [MarshalAs(UnmanagedType.U1)] bool bShow)
    {
        *(uint*)((byte*)b + 3332) = (uint)elh(*(int*)((byte*)b + 3316));
        ejc((aau*)((byte*)b + 3304), bShow);
    }

    internal static unsafe void eiu(CALBETONavigatorToolbar* b)
    {
        if (*(int*)((byte*)b + 3316) != 0)
        {
            elo(*(int*)((byte*)b + 3316));
        }
    }

    internal static unsafe uint eix(CALBETONavigatorToolbar* b)
    {
        uint num = 0u;
        if (*(int*)((byte*)b + 3316) != 0)
        {
            // Returns 0 when there is no child control, otherwise whatever elt reports for it.
            num = elt(*(int*)((byte*)b + 3316));
        }

        return num;
    }

    internal static unsafe aav* CallbackListConstruct(aav* b)
    {
        ctx((fu*)b);
        return b;
    }

    internal static unsafe aaw* NavigatorToolbarCallConstruct(aaw* b, CALBETONavigatorToolbar* pObject, aat pmfn)
    {
        NavigatorToolbarCallInit(b, pObject, pmfn);
        return b;
    }

    [SpecialName]
    internal static unsafe aay* CallIdConstruct(aay* b, aay* A_0)
    {
        // Copy construction duplicates the other CallID through fqh.
        fqh((CallID*)b, (CallID*)A_0);
        return b;
    }

    internal static unsafe void CallStubPtrDestruct(aax* b)
    {
        CallStubPtrBaseDestruct((aaz*)b);
    }

    internal static unsafe void CallStubPtrBaseDestruct(aaz* b)
    {
        SmartPtrDestruct((abc*)b);
    }

    internal static unsafe aay* CallIdConstruct(aay* b, CallID* nID)
    {
        fqh((CallID*)b, nID);
        return b;
    }

    internal static unsafe void CallIdDestruct(aay* b)
    {
    }

    internal static unsafe void CallbackListRemoveAll(aav* b)
    {
        // Each non-null entry is destroyed with flag 1, which also frees its memory through fqg;
        // null entries are skipped, and cwo runs once after the loop.
        uint count = cwm((fu*)b);
        for (int i = 0; i < count; i++)
        {
            aax* iFactoryCopy = *(aax**)cwn((fu*)b, (uint)i);
            if (iFactoryCopy != null)
            {
                CallStubPtrDeletingDestructor(iFactoryCopy, 1u);
            }
        }

        cwo((fu*)b);
    }

    internal static unsafe aaw* NavigatorToolbarCallInit(aaw* b, CALBETONavigatorToolbar* pObject, aat pmfn)
    {
        ekd((abb*)b, pObject, pmfn);
        return b;
    }

    internal static unsafe CallID* MemberCallGetId(abb* b, CallID* c)
    {
        // Same identity extraction as the column-browser call: the ints at offsets 0 and 4.
        fqh(c, *(int*)b, *(int*)((byte*)b + 4));
        return c;
    }

    internal static unsafe void SmartPtrDestruct(abc* b)
    {
        SmartPtrRelease(b);
    }

    [SpecialName]
    internal static unsafe aax* CallStubPtrConstruct(aax* b, aax* A_0)
    {
        CallStubPtrBaseConstruct((aaz*)b, (aaz*)A_0);
        return b;
    }

    internal static unsafe void* CallStubPtrDeletingDestructor(aax* b, uint A_0)
    {
        CallStubPtrDestruct(b);
        if ((A_0 & 1u) != 0)
        {
            // Memory is freed through fqg only when bit 0 of A_0 is set, after the held stub has
            // been released.
            fqg(b);
        }

        return b;
    }

    [SpecialName]
    internal static unsafe aaz* CallStubPtrBaseConstruct(aaz* b, aaz* A_0)
    {
        // Copying shares the other pointer's stub through SmartPtrReset, so both pointers then
        // hold it.
        SmartPtrConstruct((abc*)b, (abc*)A_0);
        return b;
    }

    internal static unsafe aax* CallStubPtrConstruct(aax* b, aba* pCallStub)
    {
        CallStubPtrBaseConstruct((aaz*)b, pCallStub);
        return b;
    }

    [SpecialName]
    internal static unsafe abc* SmartPtrConstruct(abc* b, abc* rSmartPtr)
    {
        *(int*)b = 0;
        // A null source stub leaves this pointer empty.
        SmartPtrReset(b, *(aba**)rSmartPtr);
        return b;
    }

    internal static unsafe aba* SmartPtrGet(abc* b)
    {
        // SmartPtrGet and SmartPtrGetPointer both return the held stub, which may be null.
        return *(aba**)b;
    }

    internal static unsafe void SmartPtrRelease(abc* b)
    {
        if (*(int*)b != 0)
        {
            // Cleared before fqf so the slot is already empty if fqf leads back here.
            aba* iCallStubImp = *(aba**)b;
            *(int*)b = 0;
            fqf((ICallStubImp*)iCallStubImp);
        }
    }

    internal static unsafe aba* CreateCallStub(aaw* rCall, aba* CallStubInterface)
    {
        // The null default stub is passed to ekk as for the column-browser variant.
        return (aba*)ekk(rCall, CallStubInterface, GetDefaultCallStub(rCall));
    }

    internal static unsafe aaz* CallStubPtrBaseConstruct(aaz* b, aba* pCallStub)
    {
        SmartPtrConstruct((abc*)b, pCallStub);
        return b;
    }

    internal static unsafe aba* SmartPtrGetPointer(abc* b)
    {
        return *(aba**)b;
    }

    internal static unsafe void SmartPtrReset(abc* b, aba* pRefCounted)
    {
        // No change when the same stub is set again.
        if (*(int*)b != (int)pRefCounted)
        {
            if (pRefCounted != null)
            {
                // The new stub goes to fsd before the old one is released, so the pointer never
                // holds a stub without that call having been made.
                fsd((ICallStubImp*)pRefCounted);
            }

            SmartPtrRelease(b);
            *(int*)b = (int)pRefCounted;
        }
    }

    internal static unsafe aba* GetDefaultCallStub(aaw* A_0)
    {
        return null;
    }

    internal static unsafe CallID* CallStubGetId(abe* b, CallID* c)
    {
        MemberCallGetId((abb*)((byte*)b + 8), c);
        return c;
    }

    internal static unsafe DummyVoid* InvokingCallStubInvoke(abd* b, DummyVoid* c, [MarshalAs(UnmanagedType.U1)] bool arg1)
    {
        // The toolbar call at offset 8 is invoked through eko with the bool argument passed along
        // unchanged.
        eko((aaw*)((byte*)b + 8), c, arg1);
        return c;
    }

    internal static unsafe abc* SmartPtrConstruct(abc* b, aba* pRefCounted)
    {
        *(int*)b = 0;
        SmartPtrReset(b, pRefCounted);
        return b;
    }

    internal static unsafe void CallStubRelease(abe* b)
    {
        CallStubInterfaceRelease((aba*)b);
    }

    internal static unsafe void CallStubImplRelease(abd* b)
    {
        CallStubRelease((abe*)b);
    }

    internal static unsafe void CallStubInterfaceRelease(aba* b)
    {
        frx((ICallStubImp*)b);
    }

    internal static unsafe HBRUSH__* CBrush_ToHBRUSH(CBrush* b)
    {
        int handle;
        // Null-tolerant like CDC_GetSafeHdc: a null brush maps to a zero handle.
        if (b == null)
        {
            handle = 0;
        }
        else
        {
            handle = *(int*)((byte*)b + 4);
        }

        return (HBRUSH__*)handle;
    }

    internal static unsafe void eky(int bEnable)
    {
        *cev = bEnable;
    }

    internal static unsafe AFX_MSGMAP* CALBETONavigatorToolbarCtrl_GetMessageMap(CALBETONavigatorToolbarCtrl* b)
    {
        return elf();
    }
}
