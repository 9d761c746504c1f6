/*
 * Bridges native MFC-style toolbar and search controls to hosted WPF views. The UI accessors turn
 * the control's window handle, cast to uint, into a key for GetInstance and then read or write
 * properties on the wrapper's WPF element when it exists. Size and height calls convert between
 * device pixels and WPF's 96-per-inch units, using the screen DPI from GetDeviceCaps. Managed
 * delegate proxies stay reachable from native memory through GCHandles whose value sits in the
 * first 32-bit word of a holder: Construct allocates the handle, Set and Get use its target, and
 * Destruct frees it and zeroes the word. The remaining helpers construct, copy and release call
 * stubs, reference-holding pointers and table-navigator events by forwarding to other routines or
 * by returning members at fixed offsets inside the control.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Media;
using QuariNex.Services.Navigator.ServiceDomain;
using QuariNex.Services.Navigator.Wpf;
using a;
using msclr.delegate_map.@internal;
using calbeto;
using std;

internal partial class Module1
{
    /// <summary>
    /// Creation handler for the navigator toolbar. It returns -1 when base creation fails;
    /// otherwise it builds the hosted WPF window from the create parameters, stores the source and
    /// view on the wrapper, wires the click event and returns 0.
    /// </summary>
    internal static unsafe int NavigatorToolbarOnCreate(CALBETONavigatorToolbarCtrl* b, tagCREATESTRUCTW* lpCreateStruct)
    {
        CALBETONavigatorToolbarWrapper calbeToNavigatorToolbarWrapper = null;
        HwndSource hwndSource = null;
        // The base handler must succeed first, because every later step needs the control's HWND;
        // passing -1 straight back cancels window creation.
        if (CWnd_OnCreate((CWnd*)b, lpCreateStruct) == -1)
        {
            return -1;
        }
        // The hosted window is created under this control's HWND at 0,0 with the create width and
        // height, read from the 32-bit CREATESTRUCTW at offsets 20 (cx) and 16 (cy).
        HWND__* hWND = CALBETONavigatorToolbarWrapper.GetHwnd(CWnd_GetSafeHwnd((CWnd*)b), 0, 0, *(int*)((byte*)lpCreateStruct + 20L), *(int*)((byte*)lpCreateStruct + 16L));
        IntPtr hwnd = new IntPtr(hWND);
        // The HwndSource behind the returned handle exposes the WPF root visual; with
        // SizeToContent set to WidthAndHeight, the source window follows the size of its content.
        hwndSource = HwndSource.FromHwnd(hwnd);
        hwndSource.SizeToContent = SizeToContent.WidthAndHeight;
        // This key is used by every other method here to look up the wrapper, so it must be the
        // same handle value that was used at creation.
        uint m_uiWrapperID = (uint)CWnd_GetSafeHwnd((CWnd*)b);
        calbeToNavigatorToolbarWrapper = CALBETONavigatorToolbarWrapper.GetInstance(m_uiWrapperID);
        calbeToNavigatorToolbarWrapper._hws = hwndSource;
        calbeToNavigatorToolbarWrapper._wpfnavigator = (CALBETONavigatorView)(object)hwndSource.RootVisual;
        // The byte at offset 136 of the native control holds the initial taskbar flag; any nonzero
        // value turns the taskbar on.
        calbeToNavigatorToolbarWrapper._wpfnavigator.ShowTaskbar = *((byte*)b + 136L) != 0;
        CALBETONavigatorView _wpfnavigator = calbeToNavigatorToolbarWrapper._wpfnavigator;
        // The proxy is created once per control and bound to b, so the event handler keeps the
        // same managed target for as long as the holder keeps it.
        _wpfnavigator.OnNavigatorClickChanged += new RoutedPropertyChangedEventHandler<bool>(NavigatorToolbarGetDelegateProxy((zt*)((byte*)b + 116L), b).OnShowColumnBrowser);
        ((UIElement)calbeToNavigatorToolbarWrapper._wpfnavigator).UpdateLayout();
        // The UpdateLayout call just above forces a layout pass, so ActualHeight holds a measured
        // value right after creation, before the first render.
        return 0;
    }

    /// <summary>
    /// Returns the view's laid-out height in device pixels. ActualHeight in DIPs is truncated to
    /// int and then scaled by vertical DPI over 96; for example, 30.6 DIPs at 144 dpi gives 30 / 96
    /// * 144 = 45. The result is 0 while no view is attached.
    /// </summary>
    internal static unsafe double NavigatorToolbarGetActualHeight(CALBETONavigatorToolbarCtrl* b)
    {
        CALBETONavigatorToolbarWrapper calbeToNavigatorToolbarWrapper = null;
        int height = 0;
        // GetDC(0) gives a screen DC that supplies the DPI; it is released before returning, so no
        // DC stays held between calls.
        HDC__* dC = GetDC(0);
        height = 0;
        uint m_uiWrapperID = (uint)CWnd_GetSafeHwnd((CWnd*)b);
        calbeToNavigatorToolbarWrapper = CALBETONavigatorToolbarWrapper.GetInstance(m_uiWrapperID);
        if (calbeToNavigatorToolbarWrapper._wpfnavigator != null)
        {
            height = (int)((FrameworkElement)calbeToNavigatorToolbarWrapper._wpfnavigator).ActualHeight;
        }
        // GetDeviceCaps index 90 is LOGPIXELSY, the vertical pixels per logical inch.
        double result = (double)height / 96.0 * (double)GetDeviceCaps(dC, 90);
        ReleaseDC(0, dC);
        return result;
    }

    /// <summary>
    /// Works like NavigatorToolbarGetActualHeight but reads the view's NavigatorHeight property.
    /// Without a view it falls back to 250 DIPs, which at 120 dpi becomes 250 / 96 * 120 = 312.5
    /// pixels.
    /// </summary>
    internal static unsafe double NavigatorToolbarGetNavigatorHeight(CALBETONavigatorToolbarCtrl* b)
    {
        CALBETONavigatorToolbarWrapper calbeToNavigatorToolbarWrapper = null;
        int height = 250;
        HDC__* dC = GetDC(0);
        uint m_uiWrapperID = (uint)CWnd_GetSafeHwnd((CWnd*)b);
        calbeToNavigatorToolbarWrapper = CALBETONavigatorToolbarWrapper.GetInstance(m_uiWrapperID);
        if (calbeToNavigatorToolbarWrapper._wpfnavigator != null)
        {
            height = (int)calbeToNavigatorToolbarWrapper._wpfnavigator.NavigatorHeight;
        }
        double result = (double)height / 96.0 * (double)GetDeviceCaps(dC, 90);
        ReleaseDC(0, dC);
        return result;
    }

    /// <summary>
    /// Receives the view's click change and passes its new value to ejc, together with the native
    /// member at offset 124 of the control.
    /// </summary>
    internal static unsafe void NavigatorToolbarOnShowColumnBrowser(CALBETONavigatorToolbarCtrl* b, object sender, RoutedPropertyChangedEventArgs<bool> e)
    {
        ejc((aau*)((byte*)b + 124L), e.NewValue);
    }

    /// <summary>
    /// Resizes the hosted view after the base handler has run. Device pixels become DIPs by
    /// multiplying by 96 and dividing by the DPI: horizontal DPI (index 88) for width and vertical
    /// DPI (index 90) for height. For example, cx = 300 at 144 dpi gives a width of 200. Nothing is
    /// set when the wrapper or view is missing.
    /// </summary>
    internal static unsafe void NavigatorToolbarOnSize(CALBETONavigatorToolbarCtrl* b, uint nType, int cx, int cy)
    {
        CALBETONavigatorToolbarWrapper calbeToNavigatorToolbarWrapper = null;
        CWnd_OnSize((CWnd*)b, nType, cx, cy);
        uint m_uiWrapperID = (uint)CWnd_GetSafeHwnd((CWnd*)b);
        calbeToNavigatorToolbarWrapper = CALBETONavigatorToolbarWrapper.GetInstance(m_uiWrapperID);
        if (calbeToNavigatorToolbarWrapper != null && calbeToNavigatorToolbarWrapper._wpfnavigator != null)
        {
            HDC__* dC = GetDC(0);
            double height = (double)cy * 96.0 / (double)GetDeviceCaps(dC, 90);
            double width = (double)cx * 96.0 / (double)GetDeviceCaps(dC, 88);
            ReleaseDC(0, dC);
            ((FrameworkElement)calbeToNavigatorToolbarWrapper._wpfnavigator).Width = width;
            ((FrameworkElement)calbeToNavigatorToolbarWrapper._wpfnavigator).Height = height;
        }
    }

    /// <summary>
    /// Calls ShowDesktop on the view; the call does nothing when there is no wrapper or view.
    /// </summary>
    internal static unsafe void NavigatorToolbarShowDesktop(CALBETONavigatorToolbarCtrl* b)
    {
        CALBETONavigatorToolbarWrapper calbeToNavigatorToolbarWrapper = null;
        uint m_uiWrapperID = (uint)CWnd_GetSafeHwnd((CWnd*)b);
        calbeToNavigatorToolbarWrapper = CALBETONavigatorToolbarWrapper.GetInstance(m_uiWrapperID);
        if (calbeToNavigatorToolbarWrapper != null && calbeToNavigatorToolbarWrapper._wpfnavigator != null)
        {
            calbeToNavigatorToolbarWrapper._wpfnavigator.ShowDesktop();
        }
    }

    /// <summary>
    /// Sets the opened-elements flag on the view and ignores the call while no view exists.
    /// </summary>
    internal static unsafe void NavigatorToolbarSetOpenedElementsShown(CALBETONavigatorToolbarCtrl* b, [MarshalAs(UnmanagedType.U1)] bool bShown)
    {
        CALBETONavigatorToolbarWrapper calbeToNavigatorToolbarWrapper = null;
        uint m_uiWrapperID = (uint)CWnd_GetSafeHwnd((CWnd*)b);
        calbeToNavigatorToolbarWrapper = CALBETONavigatorToolbarWrapper.GetInstance(m_uiWrapperID);
        if (calbeToNavigatorToolbarWrapper != null && calbeToNavigatorToolbarWrapper._wpfnavigator != null)
        {
            calbeToNavigatorToolbarWrapper._wpfnavigator.IsOpenedElementsShown = bShown;
        }
    }

    /// <summary>
    /// Reads the opened-elements flag and reports false when there is no wrapper or view; the U1
    /// return marshals the bool as one byte for native callers.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool NavigatorToolbarIsOpenedElementsShown(CALBETONavigatorToolbarCtrl* b)
    {
        CALBETONavigatorToolbarWrapper calbeToNavigatorToolbarWrapper = null;
        bool isOpenedElementsShown = false;
        uint m_uiWrapperID = (uint)CWnd_GetSafeHwnd((CWnd*)b);
        calbeToNavigatorToolbarWrapper = CALBETONavigatorToolbarWrapper.GetInstance(m_uiWrapperID);
        if (calbeToNavigatorToolbarWrapper != null && calbeToNavigatorToolbarWrapper._wpfnavigator != null)
        {
            isOpenedElementsShown = calbeToNavigatorToolbarWrapper._wpfnavigator.IsOpenedElementsShown;
        }
        return isOpenedElementsShown;
    }

    /// <summary>
    /// Sets HideDocument on the view; the call is ignored when there is no view.
    /// </summary>
    internal static unsafe void NavigatorToolbarSetHideDocument(CALBETONavigatorToolbarCtrl* b, [MarshalAs(UnmanagedType.U1)] bool bHide)
    {
        CALBETONavigatorToolbarWrapper calbeToNavigatorToolbarWrapper = null;
        uint m_uiWrapperID = (uint)CWnd_GetSafeHwnd((CWnd*)b);
        calbeToNavigatorToolbarWrapper = CALBETONavigatorToolbarWrapper.GetInstance(m_uiWrapperID);
        if (calbeToNavigatorToolbarWrapper != null && calbeToNavigatorToolbarWrapper._wpfnavigator != null)
        {
            calbeToNavigatorToolbarWrapper._wpfnavigator.HideDocument = bHide;
        }
    }

    /// <summary>
    /// Returns HideDocument, or false when there is no wrapper or view.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool NavigatorToolbarGetHideDocument(CALBETONavigatorToolbarCtrl* b)
    {
        CALBETONavigatorToolbarWrapper calbeToNavigatorToolbarWrapper = null;
        bool hideDocument = false;
        uint m_uiWrapperID = (uint)CWnd_GetSafeHwnd((CWnd*)b);
        calbeToNavigatorToolbarWrapper = CALBETONavigatorToolbarWrapper.GetInstance(m_uiWrapperID);
        if (calbeToNavigatorToolbarWrapper != null && calbeToNavigatorToolbarWrapper._wpfnavigator != null)
        {
            hideDocument = calbeToNavigatorToolbarWrapper._wpfnavigator.HideDocument;
        }
        return hideDocument;
    }

    /// <summary>
    /// Counts open windows by walking the whole sequence that GetOpenWindows returns for the view's
    /// service gateway, because IEnumerable has no count; a null sequence or a missing view yields
    /// 0. The enumeration runs in full on every call.
    /// </summary>
    internal static unsafe uint NavigatorToolbarGetOpenWindowCount(CALBETONavigatorToolbarCtrl* b)
    {
        CALBETONavigatorToolbarWrapper calbeToNavigatorToolbarWrapper = null;
        IEnumerable<WindowData> enumerable = null;
        uint count = 0u;
        uint m_uiWrapperID = (uint)CWnd_GetSafeHwnd((CWnd*)b);
        calbeToNavigatorToolbarWrapper = CALBETONavigatorToolbarWrapper.GetInstance(m_uiWrapperID);
        if (calbeToNavigatorToolbarWrapper != null && calbeToNavigatorToolbarWrapper._wpfnavigator != null)
        {
            enumerable = null;
            enumerable = QuariNex.Services.Navigator.Wpf.Commands.Commands.GetOpenWindows(calbeToNavigatorToolbarWrapper._wpfnavigator.ColumnRepository.ServiceGateway);
            if (enumerable != null)
            {
                foreach (WindowData item in enumerable)
                {
                    count++;
                }
            }
        }
        return count;
    }

    /// <summary>
    /// Returns the proxy held in the GCHandle holder at offset 4 of b and creates it for
    /// pNativeTarget only when the handle's target is still null; later calls return the same proxy
    /// and ignore pNativeTarget. NavigatorProxyHandleConstruct must already have filled the holder,
    /// because Get reads the handle stored there.
    /// </summary>
    internal static unsafe CALBETONavigatorToolbarCtrl.delegate_proxy_type NavigatorToolbarGetDelegateProxy(zt* b, CALBETONavigatorToolbarCtrl* pNativeTarget)
    {
        if (NavigatorProxyHandleGet((zu*)((byte*)b + 4L)) == null)
        {
            NavigatorProxyHandleSet((zu*)((byte*)b + 4L), new CALBETONavigatorToolbarCtrl.delegate_proxy_type(pNativeTarget));
        }
        return NavigatorProxyHandleGet((zu*)((byte*)b + 4L));
    }

    /// <summary>
    /// Allocates a normal GCHandle with no target and stores its value as a 32-bit int in the
    /// holder's first word; the null target is what lets NavigatorToolbarGetDelegateProxy see that
    /// no proxy exists yet.
    /// </summary>
    [SecuritySafeCritical]
    [DebuggerStepThrough]
    internal static unsafe zu* NavigatorProxyHandleConstruct(zu* b)
    {
        IntPtr intPtr = (IntPtr)GCHandle.Alloc(null);
        *(int*)b = (int)intPtr.ToPointer();
        return b;
    }

    [SecurityCritical]
    [DebuggerStepThrough]
    internal static unsafe void NavigatorProxyHandleDestruct(zu* b)
    {
        // Frees the handle so the proxy is no longer kept alive, then zeroes the word; a Get or
        // Set on this holder afterwards would use a zero handle, and GCHandle throws on that.
        IntPtr intPtr = (IntPtr)((byte*)(*(int*)b));
        GCHandle gCHandle = (GCHandle)intPtr;
        gCHandle.Free();
        *(int*)b = 0;
    }

    [SecurityCritical]
    [DebuggerStepThrough]
    internal static unsafe zu* NavigatorProxyHandleSet(zu* b, CALBETONavigatorToolbarCtrl.delegate_proxy_type t)
    {
        IntPtr intPtr = (IntPtr)((byte*)(*(int*)b));
        GCHandle gCHandle = (GCHandle)intPtr;
        gCHandle.Target = t;
        return b;
    }

    /// <summary>
    /// Returns the handle's current target cast to the proxy type; it is null until
    /// NavigatorProxyHandleSet runs.
    /// </summary>
    [SecuritySafeCritical]
    internal static unsafe CALBETONavigatorToolbarCtrl.delegate_proxy_type NavigatorProxyHandleGet(zu* b)
    {
        IntPtr intPtr = (IntPtr)((byte*)(*(int*)b));
        GCHandle gCHandle = (GCHandle)intPtr;
        return (CALBETONavigatorToolbarCtrl.delegate_proxy_type)gCHandle.Target;
    }

    /// <summary>
    /// Performs the same read as NavigatorProxyHandleGet.
    /// </summary>
    [SecuritySafeCritical]
    internal static unsafe CALBETONavigatorToolbarCtrl.delegate_proxy_type NavigatorProxyHandleTarget(zu* b)
    {
        IntPtr intPtr = (IntPtr)((byte*)(*(int*)b));
        GCHandle gCHandle = (GCHandle)intPtr;
        return (CALBETONavigatorToolbarCtrl.delegate_proxy_type)gCHandle.Target;
    }

    /// <summary>
    /// Runs emj on the search box control and frees its storage through CObject_OperatorDelete only
    /// when bit 0 of A_0 is set; with A_0 = 0 the memory is left to the caller. The pointer is
    /// returned in both cases.
    /// </summary>
    internal static unsafe void* SearchTextBoxCtrlScalarDelete(CALBETOSearchTextBoxCtrl* b, uint A_0)
    {
        emj(b);
        if ((A_0 & 1u) != 0)
        {
            CObject_OperatorDelete(b);
        }

        return b;
    }

    /// <summary>
    /// Same pattern for the events object, using eml and plain delete: A_0 = 1 also frees the
    /// object, and A_0 = 0 only runs eml.
    /// </summary>
    internal static unsafe void* SearchTextBoxCtrlEventsScalarDelete(CALBETOSearchTextBoxCtrlEvents* b, uint A_0)
    {
        eml(b);
        if ((A_0 & 1u) != 0)
        {
            delete(b);
        }

        return b;
    }

    /// <summary>
    /// The message map comes from emo and does not depend on b.
    /// </summary>
    internal static unsafe AFX_MSGMAP* SearchTextBoxGetMessageMap(CALBETOSearchTextBoxCtrl* b)
    {
        return emo();
    }

    /// <summary>
    /// Converts the DIP height stored as a double at offset 120 of the control into device pixels
    /// at vertical DPI; for example, 24 DIPs at 120 dpi gives 30.
    /// </summary>
    internal static unsafe double SearchTextBoxGetHeight(CALBETOSearchTextBoxCtrl* b)
    {
        HDC__* dC = GetDC(0);
        double result = *(double*)((byte*)b + 120L) / 96.0 * (double)GetDeviceCaps(dC, 90);
        ReleaseDC(0, dC);
        return result;
    }

    /// <summary>
    /// Uses the same pixel-to-DIP conversion as NavigatorToolbarOnSize. It also pins MinWidth and
    /// MaxWidth to the new width, so WPF layout cannot give the box any width other than the
    /// host's.
    /// </summary>
    internal static unsafe void SearchTextBoxOnSize(CALBETOSearchTextBoxCtrl* b, uint nType, int cx, int cy)
    {
        CALBETOSearchTextBoxWrapper calbeToSearchTextBoxWrapper = null;
        CWnd_OnSize((CWnd*)b, nType, cx, cy);
        uint m_uiWrapperID = (uint)CWnd_GetSafeHwnd((CWnd*)b);
        calbeToSearchTextBoxWrapper = CALBETOSearchTextBoxWrapper.GetInstance(m_uiWrapperID);
        if (calbeToSearchTextBoxWrapper != null && calbeToSearchTextBoxWrapper._wpfSearchTextBox != null)
        {
            HDC__* dC = GetDC(0);
            double num = (double)cy * 96.0 / (double)GetDeviceCaps(dC, 90);
            double num2 = (double)cx * 96.0 / (double)GetDeviceCaps(dC, 88);
            ReleaseDC(0, dC);
            ((FrameworkElement)calbeToSearchTextBoxWrapper._wpfSearchTextBox).Width = num2;
            ((FrameworkElement)calbeToSearchTextBoxWrapper._wpfSearchTextBox).Height = num;
            ((FrameworkElement)calbeToSearchTextBoxWrapper._wpfSearchTextBox).MaxWidth = num2;
            ((FrameworkElement)calbeToSearchTextBoxWrapper._wpfSearchTextBox).MinWidth = num2;
        }
    }

    /// <summary>
    /// Removes the wrapper registered under this control's handle and then calls fqj. The key is
    /// taken before fqj runs, from the same handle value that the GetInstance lookups use.
    /// </summary>
    internal static unsafe void SearchTextBoxOnDestroy(CALBETOSearchTextBoxCtrl* b)
    {
        uint m_uiWrapperID = (uint)CWnd_GetSafeHwnd((CWnd*)b);
        CALBETOSearchTextBoxWrapper.RemoveInstance(m_uiWrapperID);
        fqj((CWnd*)b);
    }

    /// <summary>
    /// Reads BackgroundThreadSearch, which is false when no WPF box exists.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool SearchTextBoxGetBackgroundThreadSearch(CALBETOSearchTextBoxCtrl* b)
    {
        CALBETOSearchTextBoxWrapper calbeToSearchTextBoxWrapper = null;
        bool backgroundThreadSearch = false;
        uint m_uiWrapperID = (uint)CWnd_GetSafeHwnd((CWnd*)b);
        calbeToSearchTextBoxWrapper = CALBETOSearchTextBoxWrapper.GetInstance(m_uiWrapperID);
        if (calbeToSearchTextBoxWrapper._wpfSearchTextBox != null)
        {
            backgroundThreadSearch = calbeToSearchTextBoxWrapper._wpfSearchTextBox.BackgroundThreadSearch;
        }
        return backgroundThreadSearch;
    }

    /// <summary>
    /// Sets BackgroundThreadSearch; the call is ignored when no WPF box exists.
    /// </summary>
    internal static unsafe void SearchTextBoxSetBackgroundThreadSearch(CALBETOSearchTextBoxCtrl* b, [MarshalAs(UnmanagedType.U1)] bool bIsBackground)
    {
        CALBETOSearchTextBoxWrapper calbeToSearchTextBoxWrapper = null;
        uint m_uiWrapperID = (uint)CWnd_GetSafeHwnd((CWnd*)b);
        calbeToSearchTextBoxWrapper = CALBETOSearchTextBoxWrapper.GetInstance(m_uiWrapperID);
        if (calbeToSearchTextBoxWrapper._wpfSearchTextBox != null)
        {
            calbeToSearchTextBoxWrapper._wpfSearchTextBox.BackgroundThreadSearch = bIsBackground;
        }
    }

    /// <summary>
    /// Reads IsDeferSearch, which is false when there is no WPF box.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool SearchTextBoxGetDeferSearch(CALBETOSearchTextBoxCtrl* b)
    {
        CALBETOSearchTextBoxWrapper calbeToSearchTextBoxWrapper = null;
        bool isDeferSearch = false;
        uint m_uiWrapperID = (uint)CWnd_GetSafeHwnd((CWnd*)b);
        calbeToSearchTextBoxWrapper = CALBETOSearchTextBoxWrapper.GetInstance(m_uiWrapperID);
        if (calbeToSearchTextBoxWrapper._wpfSearchTextBox != null)
        {
            isDeferSearch = calbeToSearchTextBoxWrapper._wpfSearchTextBox.IsDeferSearch;
        }
        return isDeferSearch;
    }

    /// <summary>
    /// Sets IsDeferSearch; the call is ignored when there is no WPF box.
    /// </summary>
    internal static unsafe void SearchTextBoxSetDeferSearch(CALBETOSearchTextBoxCtrl* b, [MarshalAs(UnmanagedType.U1)] bool bIsDeferSearch)
    {
        CALBETOSearchTextBoxWrapper calbeToSearchTextBoxWrapper = null;
        uint m_uiWrapperID = (uint)CWnd_GetSafeHwnd((CWnd*)b);
        calbeToSearchTextBoxWrapper = CALBETOSearchTextBoxWrapper.GetInstance(m_uiWrapperID);
        if (calbeToSearchTextBoxWrapper._wpfSearchTextBox != null)
        {
            calbeToSearchTextBoxWrapper._wpfSearchTextBox.IsDeferSearch = bIsDeferSearch;
        }
    }

    /// <summary>
    /// Reports the WPF box's IsFocused property, which is false when no box exists.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool SearchTextBoxIsFocused(CALBETOSearchTextBoxCtrl* b)
    {
        CALBETOSearchTextBoxWrapper calbeToSearchTextBoxWrapper = null;
        bool isFocused = false;
        uint m_uiWrapperID = (uint)CWnd_GetSafeHwnd((CWnd*)b);
        calbeToSearchTextBoxWrapper = CALBETOSearchTextBoxWrapper.GetInstance(m_uiWrapperID);
        if (calbeToSearchTextBoxWrapper._wpfSearchTextBox != null)
        {
            isFocused = calbeToSearchTextBoxWrapper._wpfSearchTextBox.IsFocused;
        }
        return isFocused;
    }

    /// <summary>
    /// Returns the box's search mode, or SM_Contains when no box exists.
    /// </summary>
    internal static unsafe ESearchMode SearchTextBoxGetSearchMode(CALBETOSearchTextBoxCtrl* b)
    {
        CALBETOSearchTextBoxWrapper calbeToSearchTextBoxWrapper = null;
        ESearchMode result = ESearchMode.SM_Contains;
        uint m_uiWrapperID = (uint)CWnd_GetSafeHwnd((CWnd*)b);
        calbeToSearchTextBoxWrapper = CALBETOSearchTextBoxWrapper.GetInstance(m_uiWrapperID);
        if (calbeToSearchTextBoxWrapper._wpfSearchTextBox != null)
        {
            result = calbeToSearchTextBoxWrapper._wpfSearchTextBox.SearchMode;
        }
        return result;
    }

    /// <summary>
    /// Sets the box's search mode; the call is ignored when there is no box.
    /// </summary>
    internal static unsafe void SearchTextBoxSetSearchMode(CALBETOSearchTextBoxCtrl* b, ESearchMode Mode)
    {
        CALBETOSearchTextBoxWrapper calbeToSearchTextBoxWrapper = null;
        uint m_uiWrapperID = (uint)CWnd_GetSafeHwnd((CWnd*)b);
        calbeToSearchTextBoxWrapper = CALBETOSearchTextBoxWrapper.GetInstance(m_uiWrapperID);
        if (calbeToSearchTextBoxWrapper._wpfSearchTextBox != null)
        {
            calbeToSearchTextBoxWrapper._wpfSearchTextBox.SearchMode = Mode;
        }
    }

    /// <summary>
    /// Returns the search trigger, or ST_STRIKE when no box exists.
    /// </summary>
    internal static unsafe ESearchTrigger SearchTextBoxGetSearchTrigger(CALBETOSearchTextBoxCtrl* b)
    {
        CALBETOSearchTextBoxWrapper calbeToSearchTextBoxWrapper = null;
        ESearchTrigger result = ESearchTrigger.ST_STRIKE;
        uint m_uiWrapperID = (uint)CWnd_GetSafeHwnd((CWnd*)b);
        calbeToSearchTextBoxWrapper = CALBETOSearchTextBoxWrapper.GetInstance(m_uiWrapperID);
        if (calbeToSearchTextBoxWrapper._wpfSearchTextBox != null)
        {
            result = calbeToSearchTextBoxWrapper._wpfSearchTextBox.SearchTrigger;
        }
        return result;
    }

    /// <summary>
    /// Sets the search trigger; the call is ignored when there is no box.
    /// </summary>
    internal static unsafe void SearchTextBoxSetSearchTrigger(CALBETOSearchTextBoxCtrl* b, ESearchTrigger SearchTrigger)
    {
        CALBETOSearchTextBoxWrapper calbeToSearchTextBoxWrapper = null;
        uint m_uiWrapperID = (uint)CWnd_GetSafeHwnd((CWnd*)b);
        calbeToSearchTextBoxWrapper = CALBETOSearchTextBoxWrapper.GetInstance(m_uiWrapperID);
        if (calbeToSearchTextBoxWrapper._wpfSearchTextBox != null)
        {
            calbeToSearchTextBoxWrapper._wpfSearchTextBox.SearchTrigger = SearchTrigger;
        }
    }

    /// <summary>
    /// Returns the address of the event source embedded at offset 128 of the control, not a copy,
    /// so the pointer is valid only while the control lives.
    /// </summary>
    internal static unsafe iv* SearchTextBoxGetEventSource(CALBETOSearchTextBoxCtrl* b)
    {
        return (iv*)((byte*)b + 128L);
    }

    /// <summary>
    /// Frees the search proxy's GCHandle and zeroes the holder word, in the same way as
    /// NavigatorProxyHandleDestruct.
    /// </summary>
    [SecurityCritical]
    [DebuggerStepThrough]
    internal static unsafe void SearchProxyHandleDestruct(abv* b)
    {
        IntPtr intPtr = (IntPtr)((byte*)(*(int*)b));
        GCHandle gCHandle = (GCHandle)intPtr;
        gCHandle.Free();
        *(int*)b = 0;
    }

    /// <summary>
    /// Performs the same release for the search events proxy holder.
    /// </summary>
    [SecurityCritical]
    [DebuggerStepThrough]
    internal static unsafe void SearchEventsProxyHandleDestruct(abw* b)
    {
        IntPtr intPtr = (IntPtr)((byte*)(*(int*)b));
        GCHandle gCHandle = (GCHandle)intPtr;
        gCHandle.Free();
        *(int*)b = 0;
    }

    /// <summary>
    /// Returns the events proxy from the holder's handle; it is null while none has been set.
    /// </summary>
    [SecuritySafeCritical]
    internal static unsafe CALBETOSearchTextBoxCtrlEvents.delegate_proxy_type SearchEventsProxyHandleGet(abw* b)
    {
        IntPtr intPtr = (IntPtr)((byte*)(*(int*)b));
        GCHandle gCHandle = (GCHandle)intPtr;
        return (CALBETOSearchTextBoxCtrlEvents.delegate_proxy_type)gCHandle.Target;
    }

    /// <summary>
    /// Performs the same read as SearchEventsProxyHandleGet.
    /// </summary>
    [SecuritySafeCritical]
    internal static unsafe CALBETOSearchTextBoxCtrlEvents.delegate_proxy_type SearchEventsProxyHandleTarget(abw* b)
    {
        IntPtr intPtr = (IntPtr)((byte*)(*(int*)b));
        GCHandle gCHandle = (GCHandle)intPtr;
        return (CALBETOSearchTextBoxCtrlEvents.delegate_proxy_type)gCHandle.Target;
    }

    /// <summary>
    /// Initialises a call record for pObject and member pmfn through SearchCallInit, which forwards
    /// to eoh, and returns b for chaining.
    /// </summary>
    internal static unsafe abx* SearchCallConstruct(abx* b, CALBETOSearchTextBoxCtrl* pObject, abt pmfn)
    {
        SearchCallInit(b, pObject, pmfn);
        return b;
    }

    /// <summary>
    /// Copy construction: copies the CallID in A_0 into b through fqh.
    /// </summary>
    [SpecialName]
    internal static unsafe aby* CallIdConstruct(aby* b, aby* A_0)
    {
        fqh((CallID*)b, (CallID*)A_0);
        return b;
    }

    /// <summary>
    /// Builds b from an existing CallID through the same fqh copy.
    /// </summary>
    internal static unsafe aby* CallIdConstruct(aby* b, CallID* nID)
    {
        fqh((CallID*)b, nID);
        return b;
    }

    /// <summary>
    /// Does nothing; destroying a CallID holder needs no work from this routine.
    /// </summary>
    internal static unsafe void CallIdDestruct(aby* b)
    {
    }

    /// <summary>
    /// Treats the call record as an abz, passes it with the object and member to eoh, and returns
    /// b.
    /// </summary>
    internal static unsafe abx* SearchCallInit(abx* b, CALBETOSearchTextBoxCtrl* pObject, abt pmfn)
    {
        eoh((abz*)b, pObject, pmfn);
        return b;
    }

    /// <summary>
    /// Builds the CallID c from the first two 32-bit words of the member call record and returns c.
    /// </summary>
    internal static unsafe CallID* MemberCallGetId(abz* b, CallID* c)
    {
        fqh(c, *(int*)b, *(int*)((byte*)b + 4L));
        return c;
    }

    /// <summary>
    /// Copy construction passes down through the base to SmartPtrConstruct, so the copy takes over
    /// the pointer held by A_0 through SmartPtrReset.
    /// </summary>
    [SpecialName]
    internal static unsafe lb* CallStubPtrConstruct(lb* b, lb* A_0)
    {
        CallStubPtrBaseConstruct((lc*)b, (lc*)A_0);
        return b;
    }

    [SpecialName]
    internal static unsafe lc* CallStubPtrBaseConstruct(lc* b, lc* A_0)
    {
        SmartPtrConstruct((ld*)b, (ld*)A_0);
        return b;
    }

    /// <summary>
    /// Wraps a raw call stub pointer by going through the base constructor.
    /// </summary>
    internal static unsafe lb* CallStubPtrConstruct(lb* b, lq* pCallStub)
    {
        CallStubPtrBaseConstruct((lc*)b, pCallStub);
        return b;
    }

    /// <summary>
    /// Zeroes its own word first so that SmartPtrReset sees an empty slot, then takes the pointer
    /// held by rSmartPtr. Copying a null holder leaves b at 0 with neither fsd nor dkv called,
    /// because the two values already match.
    /// </summary>
    [SpecialName]
    internal static unsafe ld* SmartPtrConstruct(ld* b, ld* rSmartPtr)
    {
        *(int*)b = 0;
        SmartPtrReset(b, (lq*)(*(int*)rSmartPtr));
        return b;
    }

    /// <summary>
    /// Returns the raw held pointer without changing it.
    /// </summary>
    internal static unsafe lq* SmartPtrGet(ld* b)
    {
        return (lq*)(*(int*)b);
    }

    /// <summary>
    /// Creates a call stub through eoo for the call record and interface, passing the default stub
    /// from GetDefaultCallStub, which is null.
    /// </summary>
    internal static unsafe lq* CreateCallStub(abx* rCall, lq* CallStubInterface)
    {
        return (lq*)eoo(rCall, CallStubInterface, GetDefaultCallStub(rCall));
    }

    internal static unsafe lc* CallStubPtrBaseConstruct(lc* b, lq* pCallStub)
    {
        SmartPtrConstruct((ld*)b, pCallStub);
        return b;
    }

    /// <summary>
    /// Performs the same read as SmartPtrGet.
    /// </summary>
    internal static unsafe lq* SmartPtrGetPointer(ld* b)
    {
        return (lq*)(*(int*)b);
    }

    /// <summary>
    /// Replaces the held pointer. Passing the pointer already held does nothing, so resetting a
    /// pointer to itself never runs dkv on the object it keeps. Otherwise fsd is applied to the new
    /// pointer when it is non-null, then dkv to the slot while it still holds the old pointer, and
    /// only then is the new value stored. For example, resetting to null runs dkv and leaves 0.
    /// </summary>
    internal static unsafe void SmartPtrReset(ld* b, lq* pRefCounted)
    {
        if (*(int*)b != (int)pRefCounted)
        {
            if (pRefCounted != null)
            {
                fsd((ICallStubImp*)pRefCounted);
            }

            dkv(b);
            *(int*)b = (int)pRefCounted;
        }
    }

    /// <summary>
    /// Always returns null, so CreateCallStub gets no default stub.
    /// </summary>
    internal static unsafe lq* GetDefaultCallStub(abx* A_0)
    {
        return null;
    }

    /// <summary>
    /// Reads the CallID from the member call record stored at offset 8 of the stub.
    /// </summary>
    internal static unsafe CallID* CallStubGetId(acb* b, CallID* c)
    {
        MemberCallGetId((abz*)((byte*)b + 8L), c);
        return c;
    }

    /// <summary>
    /// Construction from a raw pointer. Zeroing the word first means a null argument already
    /// matches, so SmartPtrReset does nothing.
    /// </summary>
    internal static unsafe ld* SmartPtrConstruct(ld* b, lq* pRefCounted)
    {
        *(int*)b = 0;
        SmartPtrReset(b, pRefCounted);
        return b;
    }

    /// <summary>
    /// In the release chain, the stub, implementation and interface views share one address, and
    /// each of them ends at frx.
    /// </summary>
    internal static unsafe void CallStubRelease(acb* b)
    {
        CallStubInterfaceRelease((lq*)b);
    }

    /// <summary>
    /// Forwards to CallStubRelease with the same address.
    /// </summary>
    internal static unsafe void CallStubImplRelease(aca* b)
    {
        CallStubRelease((acb*)b);
    }

    internal static unsafe void CallStubInterfaceRelease(lq* b)
    {
        frx((ICallStubImp*)b);
    }

    /// <summary>
    /// Copies A_0 into b through fra on their RefCounted view and returns b.
    /// </summary>
    internal static unsafe ITableNavAdapter* TableNavAdapterCopy(ITableNavAdapter* b, ITableNavAdapter* A_0)
    {
        fra((RefCounted*)b, (RefCounted*)A_0);
        return b;
    }

    /// <summary>
    /// Runs epd, then deletes the adapter only when bit 0 of A_0 is set.
    /// </summary>
    internal static unsafe void* TableNavAdapterScalarDelete(ITableNavAdapter* b, uint A_0)
    {
        epd(b);
        if ((A_0 & 1u) != 0)
        {
            delete(b);
        }

        return b;
    }

    /// <summary>
    /// Runs epo on the table navigator control and frees it with CObject_OperatorDelete only when
    /// bit 0 of A_0 is set.
    /// </summary>
    internal static unsafe void* TableNavigatorToolbarCtrlScalarDelete(CALBETOTableNavigatorToolbarCtrl* b, uint A_0)
    {
        epo(b);
        if ((A_0 & 1u) != 0)
        {
            CObject_OperatorDelete(b);
        }

        return b;
    }

    /// <summary>
    /// Destroys the adapter pointer holder through eqv.
    /// </summary>
    internal static unsafe void TableNavAdapterPtrDestruct(acu* b)
    {
        eqv((acz*)b);
    }

    /// <summary>
    /// Constructs the event list through esw and returns b; TableNavEventDestruct is its
    /// counterpart and calls esx.
    /// </summary>
    internal static unsafe acv* TableNavEventConstruct(acv* b)
    {
        esw((aea*)b);
        return b;
    }

    internal static unsafe void TableNavEventDestruct(acv* b)
    {
        esx((aea*)b);
    }

    /// <summary>
    /// Runs epq on the events object, then deletes it when bit 0 of A_0 is set.
    /// </summary>
    internal static unsafe void* TableNavigatorToolbarCtrlEventsScalarDelete(CALBETOTableNavigatorToolbarCtrlEvents* b, uint A_0)
    {
        epq(b);
        if ((A_0 & 1u) != 0)
        {
            delete(b);
        }

        return b;
    }

    /// <summary>
    /// The message map comes from eps regardless of b.
    /// </summary>
    internal static unsafe AFX_MSGMAP* TableNavigatorToolbarGetMessageMap(CALBETOTableNavigatorToolbarCtrl* b)
    {
        return eps();
    }

    /// <summary>
    /// While the WPF search box has focus, key-down messages are sent straight to TranslateMessage
    /// and DispatchMessage, and the method returns 1 so the default fqn path never sees them.
    /// Key-down is message 256 (WM_KEYDOWN), read from the message field at offset 4 of the 32-bit
    /// MSG. Other messages, a null pMsg, or a control without an HWND fall through to fqn.
    /// </summary>
    internal static unsafe int TableNavigatorToolbarPreTranslateMessage(CALBETOTableNavigatorToolbarCtrl* b, tagMSG* pMsg)
    {
        CALBETOTableNavigatorToolbarWrapper calbeToTableNavigatorToolbarWrapper = null;
        // pMsg is checked before it is read, and the HWND is checked before it is used as the
        // wrapper key.
        if (pMsg != null && *(int*)((byte*)pMsg + 4L) == 256 && CWnd_GetSafeHwnd((CWnd*)b) != 0)
        {
            uint m_uiWrapperID = (uint)CWnd_GetSafeHwnd((CWnd*)b);
            calbeToTableNavigatorToolbarWrapper = CALBETOTableNavigatorToolbarWrapper.GetInstance(m_uiWrapperID);
            if (calbeToTableNavigatorToolbarWrapper._wpftablenavigator != null && calbeToTableNavigatorToolbarWrapper._wpftablenavigator.IsSearchBoxFocused)
            {
                // Translating first generates the character messages that the focused text box
                // needs for typed input.
                TranslateMessage(pMsg);
                DispatchMessage(pMsg);
                return 1;
            }
        }

        return fqn((CWnd*)b, pMsg);
    }

    /// <summary>
    /// Applies the same pixel-to-DIP resize as the other OnSize handlers, here to the table
    /// navigator view.
    /// </summary>
    internal static unsafe void TableNavigatorToolbarOnSize(CALBETOTableNavigatorToolbarCtrl* b, uint nType, int cx, int cy)
    {
        CALBETOTableNavigatorToolbarWrapper calbeToTableNavigatorToolbarWrapper = null;
        CWnd_OnSize((CWnd*)b, nType, cx, cy);
        uint m_uiWrapperID = (uint)CWnd_GetSafeHwnd((CWnd*)b);
        calbeToTableNavigatorToolbarWrapper = CALBETOTableNavigatorToolbarWrapper.GetInstance(m_uiWrapperID);
        if (calbeToTableNavigatorToolbarWrapper != null && calbeToTableNavigatorToolbarWrapper._wpftablenavigator != null)
        {
            HDC__* dC = GetDC(0);
            double num = (double)cy * 96.0 / (double)GetDeviceCaps(dC, 90);
            double num2 = (double)cx * 96.0 / (double)GetDeviceCaps(dC, 88);
            ReleaseDC(0, dC);
            ((FrameworkElement)calbeToTableNavigatorToolbarWrapper._wpftablenavigator).Width = num2;
            ((FrameworkElement)calbeToTableNavigatorToolbarWrapper._wpftablenavigator).Height = num;
        }
    }

    /// <summary>
    /// Converts the DIP height double at offset 136 into device pixels at vertical DPI; for
    /// example, 22 DIPs at 192 dpi gives 44.
    /// </summary>
    internal static unsafe double TableNavigatorToolbarGetHeight(CALBETOTableNavigatorToolbarCtrl* b)
    {
        HDC__* dC = GetDC(0);
        double result = *(double*)((byte*)b + 136L) / 96.0 * (double)GetDeviceCaps(dC, 90);
        ReleaseDC(0, dC);
        return result;
    }

    /// <summary>
    /// Converts the COLORREF cr into a WPF brush and applies it as the view's Background; the call
    /// does nothing when there is no wrapper.
    /// </summary>
    internal static unsafe void TableNavigatorToolbarSetBackColor(CALBETOTableNavigatorToolbarCtrl* b, uint cr)
    {
        CALBETOTableNavigatorToolbarWrapper calbeToTableNavigatorToolbarWrapper = null;
        System.Windows.Media.Brush brush = null;
        BrushConverter brushConverter = null;
        uint m_uiWrapperID = (uint)CWnd_GetSafeHwnd((CWnd*)b);
        calbeToTableNavigatorToolbarWrapper = CALBETOTableNavigatorToolbarWrapper.GetInstance(m_uiWrapperID);
        if (calbeToTableNavigatorToolbarWrapper != null)
        {
            // A COLORREF keeps red in its low byte, so cr = 0x00563412 becomes a color with R
            // 0x12, G 0x34 and B 0x56.
            System.Drawing.Color color = ColorTranslator.FromWin32((int)cr);
            brush = null;
            brushConverter = new BrushConverter();
            // Named colors are parsed by name; for any other color, Name is the hex ARGB value, so
            // the example above is parsed as #ff123456.
            brush = ((!color.IsNamedColor) ? ((System.Windows.Media.Brush)brushConverter.ConvertFromString("#" + color.Name)) : ((System.Windows.Media.Brush)brushConverter.ConvertFromString(color.Name)));
            ((System.Windows.Controls.Control)calbeToTableNavigatorToolbarWrapper._wpftablenavigator).Background = brush;
        }
    }

    /// <summary>
    /// Stores a new adapter only when esv reports a value different from the one at offset 128; it
    /// then fires the adapter-changed event at offset 172 through fss and runs eqe. Setting the
    /// same adapter again fires nothing.
    /// </summary>
    internal static unsafe void TableNavigatorToolbarSetTableNavAdapter(CALBETOTableNavigatorToolbarCtrl* b, acw* pTableNavAdapter)
    {
        if (esv((acw*)((byte*)b + 128L)) != esv(pTableNavAdapter))
        {
            // The adapter is stored before the event fires, so handlers that read the slot see the
            // new value.
            est((acw*)((byte*)b + 128L), pTableNavAdapter);
            fss((Event0*)((byte*)b + 172L));
            eqe(b);
        }
    }

    /// <summary>
    /// Returns the address of the adapter slot inside the control, not a copy.
    /// </summary>
    internal static unsafe acw* TableNavigatorToolbarGetTableNavAdapter(CALBETOTableNavigatorToolbarCtrl* b)
    {
        return (acw*)((byte*)b + 128L);
    }

    /// <summary>
    /// Copies the adapter pointer holder through eqw and returns b.
    /// </summary>
    internal static unsafe acu* TableNavAdapterPtrCopy(acu* b, acu* A_0)
    {
        eqw((acz*)b, (acz*)A_0);
        return b;
    }

    /// <summary>
    /// Fires the event at offset 184 through fss; TableNavigatorToolbarGetSecondaryEvent returns
    /// this same event.
    /// </summary>
    internal static unsafe void TableNavigatorToolbarFireSecondaryEvent(CALBETOTableNavigatorToolbarCtrl* b)
    {
        fss((Event0*)((byte*)b + 184L));
    }

    /// <summary>
    /// This getter and the ones below return addresses of members embedded at fixed offsets in the
    /// control: the event list at 148, the event source at 160, and events at 172 and 184.
    /// </summary>
    internal static unsafe acv* TableNavigatorToolbarGetEventList(CALBETOTableNavigatorToolbarCtrl* b)
    {
        return (acv*)((byte*)b + 148L);
    }

    internal static unsafe iv* TableNavigatorToolbarGetEventSource(CALBETOTableNavigatorToolbarCtrl* b)
    {
        return (iv*)((byte*)b + 160L);
    }

    /// <summary>
    /// This is the event that TableNavigatorToolbarSetTableNavAdapter fires.
    /// </summary>
    internal static unsafe Event0* TableNavigatorToolbarGetAdapterChangedEvent(CALBETOTableNavigatorToolbarCtrl* b)
    {
        return (Event0*)((byte*)b + 172L);
    }

    internal static unsafe Event0* TableNavigatorToolbarGetSecondaryEvent(CALBETOTableNavigatorToolbarCtrl* b)
    {
        return (Event0*)((byte*)b + 184L);
    }

    /// <summary>
    /// Sets ShowSearchBox on the view when a wrapper exists.
    /// </summary>
    internal static unsafe void TableNavigatorToolbarShowSearchBox(CALBETOTableNavigatorToolbarCtrl* b, [MarshalAs(UnmanagedType.U1)] bool bShow)
    {
        CALBETOTableNavigatorToolbarWrapper calbeToTableNavigatorToolbarWrapper = null;
        uint m_uiWrapperID = (uint)CWnd_GetSafeHwnd((CWnd*)b);
        calbeToTableNavigatorToolbarWrapper = CALBETOTableNavigatorToolbarWrapper.GetInstance(m_uiWrapperID);
        if (calbeToTableNavigatorToolbarWrapper != null)
        {
            calbeToTableNavigatorToolbarWrapper._wpftablenavigator.ShowSearchBox = bShow;
        }
    }

    /// <summary>
    /// Sets ShowContextButton on the view when a wrapper exists.
    /// </summary>
    internal static unsafe void TableNavigatorToolbarShowContextButton(CALBETOTableNavigatorToolbarCtrl* b, [MarshalAs(UnmanagedType.U1)] bool bShow)
    {
        CALBETOTableNavigatorToolbarWrapper calbeToTableNavigatorToolbarWrapper = null;
        uint m_uiWrapperID = (uint)CWnd_GetSafeHwnd((CWnd*)b);
        calbeToTableNavigatorToolbarWrapper = CALBETOTableNavigatorToolbarWrapper.GetInstance(m_uiWrapperID);
        if (calbeToTableNavigatorToolbarWrapper != null)
        {
            calbeToTableNavigatorToolbarWrapper._wpftablenavigator.ShowContextButton = bShow;
        }
    }

    /// <summary>
    /// Maps the native search mode onto the WPF control's own ESearchMode: 0 selects SM_Contains,
    /// SM_Starts selects SM_Starts, and any other value returns with the view's mode unchanged.
    /// </summary>
    internal static unsafe void TableNavigatorToolbarSetSearchMode(CALBETOTableNavigatorToolbarCtrl* b, ESearchMode mode)
    {
        CALBETOTableNavigatorToolbarWrapper calbeToTableNavigatorToolbarWrapper = null;
        uint m_uiWrapperID = (uint)CWnd_GetSafeHwnd((CWnd*)b);
        calbeToTableNavigatorToolbarWrapper = CALBETOTableNavigatorToolbarWrapper.GetInstance(m_uiWrapperID);
        if (calbeToTableNavigatorToolbarWrapper != null)
        {
            ESearchMode eSearchMode = mode;
            if (eSearchMode != 0)
            {
                if (eSearchMode != ESearchMode.SM_Starts)
                {
                    return;
                }

                calbeToTableNavigatorToolbarWrapper._wpftablenavigator.SearchMode = QuariNex.Controls.Wpf.Common.ESearchMode.SM_Starts;
            }
            else
            {
                calbeToTableNavigatorToolbarWrapper._wpftablenavigator.SearchMode = QuariNex.Controls.Wpf.Common.ESearchMode.SM_Contains;
            }
        }
    }
}
