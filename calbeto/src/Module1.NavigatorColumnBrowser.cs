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
    internal static unsafe void ebr(CALBETOCellGridCtrl* b, int nSheetIndex, int nColIndex, int nNumber)
    {
        ecl((yh*)b).InsertEmptyCols(nSheetIndex, nColIndex, nNumber);
    }

    internal static unsafe int ebs(CALBETOCellGridCtrl* b, tagCREATESTRUCTW* lpCreateStruct)
    {
        int num;
        if (dbm((CWnd*)b, lpCreateStruct) == -1)
        {
            num = -1;
        }
        else
        {
            dzl(*(int*)((byte*)b + 128));
            num = 0;
        }

        return num;
    }

    internal static unsafe void ebt(CALBETOCellGridCtrl* b, uint nType, int cx, int cy)
    {
        dbl((CWnd*)b, nType, cx, cy);
    }

    internal static unsafe void ebu(CALBETOCellGridCtrl* b)
    {
        dzm(*(int*)((byte*)b + 128));
        fqj((CWnd*)b);
    }

    internal static unsafe void eby(CALBETOCellGridCtrl* b)
    {
        ecl((yh*)b).Cut();
    }

    internal static unsafe void ebz(CALBETOCellGridCtrl* b)
    {
        ecl((yh*)b).Copy();
    }

    internal static unsafe void eca(CALBETOCellGridCtrl* b)
    {
        ecl((yh*)b).Paste();
    }

    [SecuritySafeCritical]
    internal static unsafe CWinFormsEventsHelper ecb(ye* b)
    {
        return (CWinFormsEventsHelper)GCHandle.FromIntPtr(new IntPtr(*(int*)b)).Target;
    }

    [SecuritySafeCritical]
    internal static unsafe CWinFormsEventsHelper ecc(ye* b)
    {
        return (CWinFormsEventsHelper)GCHandle.FromIntPtr(new IntPtr(*(int*)b)).Target;
    }

    [DebuggerStepThrough]
    [SecuritySafeCritical]
    internal static unsafe zf* ecg(zf* b)
    {
        *(int*)b = (int)GCHandle.ToIntPtr(GCHandle.Alloc(null));
        return b;
    }

    [SecurityCritical]
    [DebuggerStepThrough]
    internal static unsafe void ech(zf* b)
    {
        GCHandle.FromIntPtr(new IntPtr(*(int*)b)).Free();
        *(int*)b = 0;
    }

    [SecuritySafeCritical]
    internal static unsafe CALBETOCellGridCtrlImpl.delegate_proxy_type eci(zf* b)
    {
        return (CALBETOCellGridCtrlImpl.delegate_proxy_type)GCHandle.FromIntPtr(new IntPtr(*(int*)b)).Target;
    }

    [SecuritySafeCritical]
    internal static unsafe CALBETOCellGridCtrlImpl.delegate_proxy_type ecj(zf* b)
    {
        return (CALBETOCellGridCtrlImpl.delegate_proxy_type)GCHandle.FromIntPtr(new IntPtr(*(int*)b)).Target;
    }

    internal static unsafe CalbetoCellGridFormsControl ecl(yh* b)
    {
        CalbetoCellGridFormsControl result = null;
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
        ecv(b, 50, 0u);
    }

    internal static unsafe void* ecr(CALBETOGlassCtrl* b, uint A_0)
    {
        ecw(b);
        if ((A_0 & 1u) != 0)
        {
            dbu(b);
        }

        return b;
    }

    internal static unsafe AFX_MSGMAP* ecx(CALBETOGlassCtrl* b)
    {
        AFX_MSGMAP* result = ecy();
        return result;
    }

    internal static unsafe int ecz(CALBETOGlassCtrl* b)
    {
        SetWindowLongW(*(int*)((byte*)b + 32), -20, GetWindowLongW(*(int*)((byte*)b + 32), -20) | 0x80000);
        int num;
        if (edt((CWnd*)b, 0u, (byte)(*(int*)((byte*)b + 128) * 255 / 100), 2u) == 0)
        {
            SetWindowLongW(*(int*)((byte*)b + 32), -20, GetWindowLongW(*(int*)((byte*)b + 32), -20) & -524289);
            num = 0;
        }
        else
        {
            num = 1;
        }

        return num;
    }

    internal static unsafe void edc(CALBETOGlassCtrl* b, uint nFlags, CPoint point)
    {
        fss((Event0*)((byte*)b + 116));
        edq((CWnd*)b, nFlags, point);
    }

    internal static unsafe int edf(CALBETOGlassCtrl* b)
    {
        int result = *(int*)((byte*)b + 164);
        return result;
    }

    internal static unsafe void edg(CALBETOGlassCtrl* b, int bEnable)
    {
    }

    internal static unsafe int edi(CWnd* b, CDC* pDC)
    {
        int result = ReleaseDC(*(int*)((byte*)b + 32), *(int*)((byte*)pDC + 4));
        return result;
    }

    internal static unsafe int edj(CDC* b, int x, int y, int nWidth, int nHeight, CDC* pSrcDC, int xSrc, int ySrc, uint dwRop)
    {
        int result = BitBlt(*(int*)((byte*)b + 4), x, y, nWidth, nHeight, edo(pSrcDC), xSrc, ySrc, dwRop);
        return result;
    }

    internal static unsafe CBitmap* edk(CDC* b, CBitmap* pBitmap)
    {
        CBitmap* result = (CBitmap*)fsl(*(int*)((byte*)b + 4), dtd((CGdiObject*)pBitmap));
        return result;
    }

    internal static unsafe int edl(CDC* b, CDC* pDC)
    {
        int result = fsm(b, CreateCompatibleDC(edo(pDC)));
        return result;
    }

    internal static unsafe CDC* edm(CWnd* b)
    {
        CDC* result = fsn(GetDC(*(int*)((byte*)b + 32)));
        return result;
    }

    internal static unsafe HDC__* edo(CDC* b)
    {
        int num;
        if (b == null)
        {
            num = 0;
        }
        else
        {
            num = *(int*)((byte*)b + 4);
        }

        HDC__* result = (HDC__*)num;
        return result;
    }

    internal static unsafe int edp(CDC* b, int x, int y, int nWidth, int nHeight, CDC* pSrcDC, int xSrc, int ySrc, int nSrcWidth, int nSrcHeight, uint dwRop)
    {
        int result = StretchBlt(*(int*)((byte*)b + 4), x, y, nWidth, nHeight, edo(pSrcDC), xSrc, ySrc, nSrcWidth, nSrcHeight, dwRop);
        return result;
    }

    internal static unsafe void edq(CWnd* b, uint nFlags, CPoint point)
    {
        fqk(b);
    }

    internal static unsafe int edr(CWnd* b, CDC* pDC)
    {
        int result = fqk(b);
        return result;
    }

    internal static unsafe void eds(CDC* b, tagRECT* lpRect, CBrush* pBrush)
    {
        FillRect(*(int*)((byte*)b + 4), lpRect, (HBRUSH__*)dtd((CGdiObject*)pBrush));
    }

    internal static unsafe int edt(CWnd* b, uint crKey, byte bAlpha, uint dwFlags)
    {
        int result = SetLayeredWindowAttributes(*(int*)((byte*)b + 32), crKey, bAlpha, dwFlags);
        return result;
    }

    internal static unsafe int edw(CBrush* b, uint crColor)
    {
        int result = fst((CGdiObject*)b, (void*)CreateSolidBrush(crColor));
        return result;
    }

    internal static unsafe CObject* edx(CObject* b)
    {
        return b;
    }

    internal static unsafe void eea(CObject* b)
    {
    }

    internal static unsafe void* eeh(CALBETONavigatorColumnBrowser* b, uint A_0)
    {
        eel(b);
        if ((A_0 & 1u) != 0)
        {
            dbu(b);
        }

        return b;
    }

    internal static unsafe void eej(CALBETONavigatorColumnBrowseUCCtrl* b)
    {
        efk(b, false);
    }

    internal static unsafe AFX_MSGMAP* eem(CALBETONavigatorColumnBrowser* b)
    {
        AFX_MSGMAP* result = een();
        return result;
    }

    internal static unsafe int eep(CALBETONavigatorColumnBrowser* b, tagCREATESTRUCTW* lpCreateStruct)
    {
        int num;
        if (eda((CALBETOGlassCtrl*)b, lpCreateStruct) == -1)
        {
            num = -1;
        }
        else
        {
            *(int*)((byte*)b + 168) = efq((CWnd*)b, 0u, true);
            num = 0;
        }

        return num;
    }

    internal static unsafe void eev(CALBETONavigatorColumnBrowser* b, int bShow, int bAll)
    {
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

    internal static unsafe void eff(CWnd* b, int bShow, uint nStatus)
    {
        fqk(b);
    }

    internal static unsafe void* efg(CALBETONavigatorColumnBrowseUCCtrl* b, uint A_0)
    {
        efl(b);
        if ((A_0 & 1u) != 0)
        {
            dbu(b);
        }

        return b;
    }

    internal static unsafe void* efm(CALBETONavigatorColumnBrowseUCCtrlEvents* b, uint A_0)
    {
        efn(b);
        if ((A_0 & 1u) != 0)
        {
            delete(b);
        }

        return b;
    }

    internal static unsafe AFX_MSGMAP* efo(CALBETONavigatorColumnBrowseUCCtrl* b)
    {
        AFX_MSGMAP* result = efp();
        return result;
    }

    internal static unsafe void efs(CALBETONavigatorColumnBrowseUCCtrl* b, uint nType, int cx, int cy)
    {
        CALBETONavigatorColumnBrowseUCWrapper calbeToNavigatorColumnBrowseUCWrapper = null;
        dbl((CWnd*)b, nType, cx, cy);
        uint instanceKey = (uint)dbs((CWnd*)b);
        calbeToNavigatorColumnBrowseUCWrapper = CALBETONavigatorColumnBrowseUCWrapper.GetInstance(instanceKey);
        if (calbeToNavigatorColumnBrowseUCWrapper != null && calbeToNavigatorColumnBrowseUCWrapper._wpfcolumnbrowser != null)
        {
            HDC__* dC = GetDC(0);
            double height = cy * 96.0 / (double)GetDeviceCaps(dC, 90);
            double width = cx * 96.0 / (double)GetDeviceCaps(dC, 88);
            ReleaseDC(0, dC);
            calbeToNavigatorColumnBrowseUCWrapper._wpfcolumnbrowser.Width = width;
            calbeToNavigatorColumnBrowseUCWrapper._wpfcolumnbrowser.Height = height;
            ((UIElement)calbeToNavigatorColumnBrowseUCWrapper._wpfcolumnbrowser).UpdateLayout();
        }
    }

    internal static unsafe void eft(CALBETONavigatorColumnBrowseUCCtrl* b, CALBETONavigatorToolbarCtrl* CALBETONavigator)
    {
        CALBETONavigatorColumnBrowseUCWrapper calbeToNavigatorColumnBrowseUCWrapper = null;
        CALBETONavigatorToolbarWrapper calbeToNavigatorToolbarWrapper = null;
        calbeToNavigatorColumnBrowseUCWrapper = null;
        if (CALBETONavigator == null)
        {
            return;
        }

        uint instanceKey = (uint)dbs((CWnd*)CALBETONavigator);
        calbeToNavigatorToolbarWrapper = CALBETONavigatorToolbarWrapper.GetInstance(instanceKey);
        uint instanceKey2 = (uint)dbs((CWnd*)b);
        calbeToNavigatorColumnBrowseUCWrapper = CALBETONavigatorColumnBrowseUCWrapper.GetInstance(instanceKey2);
        if (calbeToNavigatorToolbarWrapper != null && calbeToNavigatorToolbarWrapper._wpfnavigator != null && calbeToNavigatorColumnBrowseUCWrapper != null && calbeToNavigatorColumnBrowseUCWrapper._wpfcolumnbrowser != null)
        {
            calbeToNavigatorColumnBrowseUCWrapper._wpfcolumnbrowser.NavigatorView = calbeToNavigatorToolbarWrapper._wpfnavigator;
        }
    }

    internal static unsafe double efu(CALBETONavigatorColumnBrowseUCCtrl* b)
    {
        CALBETONavigatorColumnBrowseUCWrapper calbeToNavigatorColumnBrowseUCWrapper = null;
        int num = 250;
        uint instanceKey = (uint)dbs((CWnd*)b);
        calbeToNavigatorColumnBrowseUCWrapper = CALBETONavigatorColumnBrowseUCWrapper.GetInstance(instanceKey);
        if (calbeToNavigatorColumnBrowseUCWrapper != null && calbeToNavigatorColumnBrowseUCWrapper._wpfcolumnbrowser != null && calbeToNavigatorColumnBrowseUCWrapper._wpfcolumnbrowser.NavigatorView != null)
        {
            num = (int)calbeToNavigatorColumnBrowseUCWrapper._wpfcolumnbrowser.NavigatorView.NavigatorHeight;
            HDC__* dC = GetDC(0);
            num = (int)((double)num / 96.0 * (double)GetDeviceCaps(dC, 90));
            ReleaseDC(0, dC);
        }

        return num;
    }

    internal static unsafe void efv(CALBETONavigatorColumnBrowseUCCtrl* b, [MarshalAs(UnmanagedType.U1)] bool bVisibility)
    {
        CALBETONavigatorColumnBrowseUCWrapper calbeToNavigatorColumnBrowseUCWrapper = null;
        uint instanceKey = (uint)dbs((CWnd*)b);
        calbeToNavigatorColumnBrowseUCWrapper = CALBETONavigatorColumnBrowseUCWrapper.GetInstance(instanceKey);
        if (calbeToNavigatorColumnBrowseUCWrapper != null && calbeToNavigatorColumnBrowseUCWrapper._wpfcolumnbrowser != null)
        {
            calbeToNavigatorColumnBrowseUCWrapper._wpfcolumnbrowser.SetNavigatorVisibility(bVisibility);
        }
    }

    internal static unsafe void efy(CALBETONavigatorColumnBrowseUCCtrl* b)
    {
        SendMessage(dbs((CWnd*)ckk((CWnd*)b)), 512u, 0u, 0);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool efz(CALBETONavigatorColumnBrowseUCCtrl* b)
    {
        CALBETONavigatorColumnBrowseUCWrapper calbeToNavigatorColumnBrowseUCWrapper = null;
        bool flag = false;
        uint instanceKey = (uint)dbs((CWnd*)b);
        calbeToNavigatorColumnBrowseUCWrapper = CALBETONavigatorColumnBrowseUCWrapper.GetInstance(instanceKey);
        if (calbeToNavigatorColumnBrowseUCWrapper != null && calbeToNavigatorColumnBrowseUCWrapper._wpfcolumnbrowser != null && calbeToNavigatorColumnBrowseUCWrapper._wpfcolumnbrowser.NavigatorView != null)
        {
            flag = calbeToNavigatorColumnBrowseUCWrapper._wpfcolumnbrowser.NavigatorView.IsOpenedElementsShown;
        }

        return flag;
    }

    internal static unsafe void ega(CALBETONavigatorColumnBrowseUCCtrl* b)
    {
        CALBETONavigatorColumnBrowseUCWrapper calbeToNavigatorColumnBrowseUCWrapper = null;
        uint instanceKey = (uint)dbs((CWnd*)b);
        calbeToNavigatorColumnBrowseUCWrapper = CALBETONavigatorColumnBrowseUCWrapper.GetInstance(instanceKey);
        if (calbeToNavigatorColumnBrowseUCWrapper != null && calbeToNavigatorColumnBrowseUCWrapper._wpfcolumnbrowser != null)
        {
            calbeToNavigatorColumnBrowseUCWrapper._wpfcolumnbrowser.SelectNext();
        }
    }

    internal static unsafe void egb(CALBETONavigatorColumnBrowseUCCtrl* b)
    {
        CALBETONavigatorColumnBrowseUCWrapper calbeToNavigatorColumnBrowseUCWrapper = null;
        uint instanceKey = (uint)dbs((CWnd*)b);
        calbeToNavigatorColumnBrowseUCWrapper = CALBETONavigatorColumnBrowseUCWrapper.GetInstance(instanceKey);
        if (calbeToNavigatorColumnBrowseUCWrapper != null && calbeToNavigatorColumnBrowseUCWrapper._wpfcolumnbrowser != null)
        {
            calbeToNavigatorColumnBrowseUCWrapper._wpfcolumnbrowser.SelectPrevious();
        }
    }

    internal static unsafe void egc(CALBETONavigatorColumnBrowseUCCtrl* b)
    {
        CALBETONavigatorColumnBrowseUCWrapper calbeToNavigatorColumnBrowseUCWrapper = null;
        uint instanceKey = (uint)dbs((CWnd*)b);
        calbeToNavigatorColumnBrowseUCWrapper = CALBETONavigatorColumnBrowseUCWrapper.GetInstance(instanceKey);
        if (calbeToNavigatorColumnBrowseUCWrapper != null && calbeToNavigatorColumnBrowseUCWrapper._wpfcolumnbrowser != null)
        {
            calbeToNavigatorColumnBrowseUCWrapper._wpfcolumnbrowser.Copy();
        }
    }

    internal static unsafe void egd(CALBETONavigatorColumnBrowseUCCtrl* b)
    {
        CALBETONavigatorColumnBrowseUCWrapper calbeToNavigatorColumnBrowseUCWrapper = null;
        uint instanceKey = (uint)dbs((CWnd*)b);
        calbeToNavigatorColumnBrowseUCWrapper = CALBETONavigatorColumnBrowseUCWrapper.GetInstance(instanceKey);
        if (calbeToNavigatorColumnBrowseUCWrapper != null && calbeToNavigatorColumnBrowseUCWrapper._wpfcolumnbrowser != null)
        {
            calbeToNavigatorColumnBrowseUCWrapper._wpfcolumnbrowser.Paste();
        }
    }

    internal static unsafe void ege(CALBETONavigatorColumnBrowseUCCtrl* b)
    {
        CALBETONavigatorColumnBrowseUCWrapper calbeToNavigatorColumnBrowseUCWrapper = null;
        uint instanceKey = (uint)dbs((CWnd*)b);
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
        GCHandle.FromIntPtr(new IntPtr(*(int*)b)).Free();
        *(int*)b = 0;
    }

    [SecurityCritical]
    [DebuggerStepThrough]
    internal static unsafe void egj(aaf* b)
    {
        GCHandle.FromIntPtr(new IntPtr(*(int*)b)).Free();
        *(int*)b = 0;
    }

    [SecuritySafeCritical]
    internal static unsafe CALBETONavigatorColumnBrowseUCCtrlEvents.delegate_proxy_type egk(aaf* b)
    {
        return (CALBETONavigatorColumnBrowseUCCtrlEvents.delegate_proxy_type)GCHandle.FromIntPtr(new IntPtr(*(int*)b)).Target;
    }

    [SecuritySafeCritical]
    internal static unsafe CALBETONavigatorColumnBrowseUCCtrlEvents.delegate_proxy_type egl(aaf* b)
    {
        return (CALBETONavigatorColumnBrowseUCCtrlEvents.delegate_proxy_type)GCHandle.FromIntPtr(new IntPtr(*(int*)b)).Target;
    }

    internal static unsafe aag* egm(aag* b, CALBETONavigatorColumnBrowseUCCtrl* pObject, aac pmfn)
    {
        egr(b, pObject, pmfn);
        return b;
    }

    internal static unsafe void egp(aah* b)
    {
        egq((aai*)b);
    }

    internal static unsafe void egq(aai* b)
    {
        egu((aal*)b);
    }

    internal static unsafe aag* egr(aag* b, CALBETONavigatorColumnBrowseUCCtrl* pObject, aac pmfn)
    {
        egv((aaj*)b, pObject, pmfn);
        return b;
    }

    internal static unsafe CallID* egs(aaj* b, CallID* c)
    {
        fqh(c, *(int*)b, *(int*)((byte*)b + 4));
        CallID* result = c;
        return result;
    }

    internal static unsafe void egu(aal* b)
    {
        egy(b);
    }

    internal static unsafe aak* egw(aag* rCall, aak* CallStubInterface)
    {
        aak* result = (aak*)eha(rCall, CallStubInterface, egz(rCall));
        return result;
    }

    internal static unsafe aah* egx(aah* b, aak* pCallStub)
    {
        ehd((aai*)b, pCallStub);
        return b;
    }

    internal static unsafe void egy(aal* b)
    {
        if (*(int*)b != 0)
        {
            aak* iCallStubImp = *(aak**)b;
            *(int*)b = 0;
            fqf((ICallStubImp*)iCallStubImp);
        }
    }

    internal static unsafe aak* egz(aag* A_0)
    {
        aak* result = null;
        return result;
    }

    internal static unsafe CallID* ehb(aan* b, CallID* c)
    {
        egs((aaj*)((byte*)b + 8), c);
        CallID* result = c;
        return result;
    }

    internal static unsafe DummyVoid* ehc(aam* b, DummyVoid* c)
    {
        ehf((aag*)((byte*)b + 8), c);
        DummyVoid* result = c;
        return result;
    }

    internal static unsafe aai* ehd(aai* b, aak* pCallStub)
    {
        ehg((aal*)b, pCallStub);
        return b;
    }

    internal static unsafe aal* ehg(aal* b, aak* pRefCounted)
    {
        *(int*)b = 0;
        ehm(b, pRefCounted);
        return b;
    }

    internal static unsafe void ehi(aan* b)
    {
        ehk((aak*)b);
    }

    internal static unsafe void ehj(aam* b)
    {
        ehi((aan*)b);
    }

    internal static unsafe void ehk(aak* b)
    {
        frx((ICallStubImp*)b);
    }

    internal static unsafe void ehm(aal* b, aak* pRefCounted)
    {
        if (*(int*)b != (int)pRefCounted)
        {
            if (pRefCounted != null)
            {
                fsd((ICallStubImp*)pRefCounted);
            }

            egy(b);
            *(int*)b = (int)pRefCounted;
        }
    }

    internal static unsafe uint ehs(CALBETONavigatorToolbar* b)
    {
        uint result = (uint)(*(int*)((byte*)b + 3332));
        return result;
    }

    internal static unsafe int eht(CALBETONavigatorToolbar* b)
    {
        int result = *(int*)((byte*)b + 3324);
        return result;
    }

    internal static unsafe void ehu(CALBETONavigatorToolbar* b, int bCanFloat)
    {
        *(int*)((byte*)b + 3324) = bCanFloat;
    }

    internal static unsafe void ehv(CALBETONavigatorToolbar* b)
    {
        eib(b, true);
    }

    internal static unsafe void* ehw(CALBETONavigatorToolbar* b, uint A_0)
    {
        eie(b);
        if ((A_0 & 1u) != 0)
        {
            dbu(b);
        }

        return b;
    }

    internal static unsafe CRuntimeClass* ehy()
    {
        CRuntimeClass* result = dpv();
        return result;
    }

    internal static unsafe aau* eic(aau* b)
    {
        eja((aav*)b);
        return b;
    }

    internal static unsafe void eid(aau* b)
    {
        ejb((aav*)b);
    }

    internal static unsafe AFX_MSGMAP* eif(CALBETONavigatorToolbar* b)
    {
        AFX_MSGMAP* result = eig();
        return result;
    }

    internal static unsafe void eik(CALBETONavigatorToolbar* b, uint nType, int cx, int cy)
    {
        fth((CMFCToolBar*)b, nType, cx, cy);
        if (*(int*)((byte*)b + 3316) != 0)
        {
            fsg(*(int*)((byte*)b + 3316), 0, 0, 0, cx, cy, 22u);
            dte(*(int*)((byte*)b + 3316), 0, 0, 389u);
        }
    }

    internal static unsafe CALBETONavigatorToolbarCtrl* ein(CALBETONavigatorToolbar* b)
    {
        CALBETONavigatorToolbarCtrl* result = *(CALBETONavigatorToolbarCtrl**)((byte*)b + 3316);
        return result;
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
            num = elt(*(int*)((byte*)b + 3316));
        }

        uint result = num;
        return result;
    }

    internal static unsafe aav* eja(aav* b)
    {
        ctx((fu*)b);
        return b;
    }

    internal static unsafe aaw* ejd(aaw* b, CALBETONavigatorToolbar* pObject, aat pmfn)
    {
        ejq(b, pObject, pmfn);
        return b;
    }

    [SpecialName]
    internal static unsafe aay* ejg(aay* b, aay* A_0)
    {
        fqh((CallID*)b, (CallID*)A_0);
        return b;
    }

    internal static unsafe void ejh(aax* b)
    {
        eji((aaz*)b);
    }

    internal static unsafe void eji(aaz* b)
    {
        ejt((abc*)b);
    }

    internal static unsafe aay* ejg(aay* b, CallID* nID)
    {
        fqh((CallID*)b, nID);
        return b;
    }

    internal static unsafe void ejj(aay* b)
    {
    }

    internal static unsafe void ejm(aav* b)
    {
        uint num = cwm((fu*)b);
        for (int num2 = 0; num2 < num; num2++)
        {
            aax* iFactoryCopy = *(aax**)cwn((fu*)b, (uint)num2);
            if (iFactoryCopy != null)
            {
                ejv(iFactoryCopy, 1u);
            }
        }

        cwo((fu*)b);
    }

    internal static unsafe aaw* ejq(aaw* b, CALBETONavigatorToolbar* pObject, aat pmfn)
    {
        ekd((abb*)b, pObject, pmfn);
        return b;
    }

    internal static unsafe CallID* ejs(abb* b, CallID* c)
    {
        fqh(c, *(int*)b, *(int*)((byte*)b + 4));
        CallID* result = c;
        return result;
    }

    internal static unsafe void ejt(abc* b)
    {
        ekc(b);
    }

    [SpecialName]
    internal static unsafe aax* eju(aax* b, aax* A_0)
    {
        ejw((aaz*)b, (aaz*)A_0);
        return b;
    }

    internal static unsafe void* ejv(aax* b, uint A_0)
    {
        ejh(b);
        if ((A_0 & 1u) != 0)
        {
            fqg(b);
        }

        return b;
    }

    [SpecialName]
    internal static unsafe aaz* ejw(aaz* b, aaz* A_0)
    {
        eka((abc*)b, (abc*)A_0);
        return b;
    }

    internal static unsafe aax* eju(aax* b, aba* pCallStub)
    {
        ejw((aaz*)b, pCallStub);
        return b;
    }

    [SpecialName]
    internal static unsafe abc* eka(abc* b, abc* rSmartPtr)
    {
        *(int*)b = 0;
        eki(b, *(aba**)rSmartPtr);
        return b;
    }

    internal static unsafe aba* ekb(abc* b)
    {
        aba* result = *(aba**)b;
        return result;
    }

    internal static unsafe void ekc(abc* b)
    {
        if (*(int*)b != 0)
        {
            aba* iCallStubImp = *(aba**)b;
            *(int*)b = 0;
            fqf((ICallStubImp*)iCallStubImp);
        }
    }

    internal static unsafe aba* eke(aaw* rCall, aba* CallStubInterface)
    {
        aba* result = (aba*)ekk(rCall, CallStubInterface, ekj(rCall));
        return result;
    }

    internal static unsafe aaz* ejw(aaz* b, aba* pCallStub)
    {
        eka((abc*)b, pCallStub);
        return b;
    }

    internal static unsafe aba* ekh(abc* b)
    {
        aba* result = *(aba**)b;
        return result;
    }

    internal static unsafe void eki(abc* b, aba* pRefCounted)
    {
        if (*(int*)b != (int)pRefCounted)
        {
            if (pRefCounted != null)
            {
                fsd((ICallStubImp*)pRefCounted);
            }

            ekc(b);
            *(int*)b = (int)pRefCounted;
        }
    }

    internal static unsafe aba* ekj(aaw* A_0)
    {
        aba* result = null;
        return result;
    }

    internal static unsafe CallID* ekl(abe* b, CallID* c)
    {
        ejs((abb*)((byte*)b + 8), c);
        CallID* result = c;
        return result;
    }

    internal static unsafe DummyVoid* ekm(abd* b, DummyVoid* c, [MarshalAs(UnmanagedType.U1)] bool arg1)
    {
        eko((aaw*)((byte*)b + 8), c, arg1);
        DummyVoid* result = c;
        return result;
    }

    internal static unsafe abc* eka(abc* b, aba* pRefCounted)
    {
        *(int*)b = 0;
        eki(b, pRefCounted);
        return b;
    }

    internal static unsafe void ekq(abe* b)
    {
        eks((aba*)b);
    }

    internal static unsafe void ekr(abd* b)
    {
        ekq((abe*)b);
    }

    internal static unsafe void eks(aba* b)
    {
        frx((ICallStubImp*)b);
    }

    internal static unsafe HBRUSH__* ekx(CBrush* b)
    {
        int num;
        if (b == null)
        {
            num = 0;
        }
        else
        {
            num = *(int*)((byte*)b + 4);
        }

        HBRUSH__* result = (HBRUSH__*)num;
        return result;
    }

    internal static unsafe void eky(int bEnable)
    {
        *cev = bEnable;
    }

    internal static unsafe AFX_MSGMAP* ele(CALBETONavigatorToolbarCtrl* b)
    {
        AFX_MSGMAP* result = elf();
        return result;
    }
}
