/*
 * Collects small helpers that native MFC and ATL code calls into. They include copy and assignment
 * routines that move raw handle fields between structures, thin wrappers over Win32 and GDI+
 * calls, fixed default overrides for toolbars and docking panes, and forwarders to a cell grid.
 * Most helpers read or write 32-bit fields at fixed byte offsets of the native object, so they
 * depend on that layout staying the same. Several structures store a GCHandle as an int, and each
 * copy allocates a new handle that must be freed on its own. The cell grid helpers all test an
 * inner pointer at offset 128 and skip the work when it is zero.
 */
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Security;

internal partial class Module1
{
    /// <summary>
    /// AtlThrowHResult compares against this value to choose an MFC memory exception over an OLE
    /// exception.
    /// </summary>
    private const int HResultOutOfMemory = unchecked((int)0x8007000E);
    /// <summary>
    /// The variant type codes are written straight into the first 16-bit field of a variant, for
    /// clearing a target before a copy and for marking a failed copy.
    /// </summary>
    private const short VariantTypeEmpty = 0;
    private const short VariantTypeError = 10;
    private const uint WmGetIcon = 0x007F;
    /// <summary>
    /// Rebar message codes are sent through SendMessage to the HWND stored at offset 32 of the
    /// rebar control.
    /// </summary>
    private const uint RbSetBandInfoW = 0x040B;
    private const uint RbGetBandCount = 0x040C;
    private const uint RbGetBandInfoW = 0x041C;
    /// <summary>
    /// The mask of alignment bits that BasePaneSetAlignment clears before ORing in the new
    /// alignment.
    /// </summary>
    private const int BarAlignAny = 0xF000;

    internal static unsafe void AllocatorConstructMove(std.kj* allocator, calbeto.jv* ptr, calbeto.jv* value)
    {
        dlf(allocator, ptr, dkz(value));
    }

    internal static unsafe calbeto.jv* Forward(calbeto.jv* arg)
    {
        return arg;
    }

    internal static unsafe void AllocatorConstructCopy(std.kj* allocator, calbeto.jv* ptr, calbeto.jv* value)
    {
        // Forward returns its argument unchanged, so the copy path hands the original element
        // pointer straight to dlg, while the move path above goes through dkz first.
        dlg(allocator, ptr, Forward(value));
    }

    internal static unsafe void AllocatorDestroy(std.kj* allocator, calbeto.jv* ptr)
    {
        // Passing flags 0 runs the element's cleanup but leaves its storage alone, because the
        // allocator still owns that memory.
        ElementDeletingDestructor(ptr, 0u);
    }

    /// <summary>
    /// Runs cleanup in place and releases the memory only when bit 0 of flags is set. The toolbar,
    /// edit control and cell grid deleting destructors below follow the same pattern, using
    /// CObject_OperatorDelete instead.
    /// </summary>
    internal static unsafe void* ElementDeletingDestructor(calbeto.jv* element, uint flags)
    {
        djc(element);
        if ((flags & 1u) != 0u)
        {
            delete((void*)element);
        }
        return element;
    }

    internal static unsafe calbeto.jv* SmartPtrCopyConstruct(calbeto.jv* target, calbeto.jv* source)
    {
        *(int*)target = 0;
        // The target's first field is zeroed before djw runs, so djw starts from an empty holder
        // rather than from whatever was in that memory.
        djw(target, *(int*)source);
        return target;
    }

    internal static int abs(int value)
    {
        return labs(value);
    }

    internal static unsafe int GetObject(void* handle, int size, void* buffer)
    {
        return GetObjectW(handle, size, buffer);
    }

    internal static unsafe int FontGetLogFont(CFont* font, tagLOGFONTW* logFont)
    {
        // Takes the GDI handle stored at byte offset 4 of the CFont and asks GetObjectW to fill 92
        // bytes of the caller's buffer. The result is the byte count GetObjectW reports, which is
        // 0 when it fails.
        return GetObject((void*)*(int*)((byte*)font + 4), 92, logFont);
    }

    internal static unsafe void WndOnKeyMessage(CWnd* wnd, uint nChar, uint nRepCnt, uint nFlags)
    {
        fqk(wnd);
    }

    internal static unsafe void* OperatorNew(uint size)
    {
        return @new(size);
    }

    internal static void AtlThrowHResult(int hr)
    {
        // Every HRESULT other than out-of-memory, including a success code, is raised as an OLE
        // exception; the callers shown here only reach it after a failure.
        if (hr == HResultOutOfMemory)
        {
            AfxThrowMemoryException();
        }
        else
        {
            AfxThrowOleException(hr);
        }
    }

    internal static unsafe int CriticalSectionTerm(ATL.CComCriticalSection* section)
    {
        DeleteCriticalSection((_RTL_CRITICAL_SECTION*)section);
        return 0;
    }

    internal static unsafe ATL.ni* ComPtrAssign(ATL.ni* target, ATL.ni* source)
    {
        dob((ATL.ox*)target, *(int*)source);
        return target;
    }

    internal static unsafe ATL.nj* ComQIPtrAssign(ATL.nj* target, ATL.nj* source)
    {
        ComPtrAssignUnknown((ATL.nk*)target, (IUnknown*)*(int*)source);
        return target;
    }

    internal static unsafe void ComPtrDestroy(ATL.nk* ptr)
    {
        doe((ATL.oy*)ptr);
    }

    internal static unsafe ATL.CComBSTR* BstrCopyConstruct(ATL.CComBSTR* target, ATL.CComBSTR* source)
    {
        *(int*)target = (int)BstrCopy(source);
        // A null copy from a non-null source can only mean the allocation failed, so that case
        // throws. Copying a null BSTR gives null without an error.
        if (!BstrIsNull(source) && BstrIsNull(target))
        {
            AtlThrowHResult(HResultOutOfMemory);
        }
        return target;
    }

    internal static unsafe char* BstrCopy(ATL.CComBSTR* bstr)
    {
        if (BstrIsNull(bstr))
        {
            return null;
        }
        // The length is taken in bytes, so embedded nulls and odd byte lengths carry over into the
        // copy.
        return SysAllocStringByteLen(*(int*)bstr, SysStringByteLen(*(int*)bstr));
    }

    internal static unsafe bool BstrIsNull(ATL.CComBSTR* bstr)
    {
        return *(int*)bstr == 0;
    }

    internal static unsafe ATL.CComVariant* VariantCopyConstruct(ATL.CComVariant* target, ATL.CComVariant* source)
    {
        *(short*)target = VariantTypeEmpty;
        // The target is marked empty first because VariantCopy clears the destination before
        // copying, and it must not try to release leftover memory.
        VariantCopyOrThrow(target, (tagVARIANT*)source);
        return target;
    }

    internal static unsafe int VariantCopyInternal(ATL.CComVariant* target, tagVARIANT* source)
    {
        return VariantCopy((tagVARIANT*)target, source);
    }

    internal static unsafe void VariantCopyOrThrow(ATL.CComVariant* target, tagVARIANT* source)
    {
        int hr = VariantCopyInternal(target, source);
        // On failure the target becomes an error variant holding the HRESULT at offset 8 before
        // the exception is thrown, so it carries the error code rather than partial data.
        if (hr < 0)
        {
            *(short*)target = VariantTypeError;
            *(int*)((byte*)target + 8) = hr;
            AtlThrowHResult(hr);
        }
    }

    internal static unsafe ATL.CFileTimeSpan* FileTimeSpanAssign(ATL.CFileTimeSpan* target, ATL.CFileTimeSpan* source)
    {
        *(long*)target = *(long*)source;
        return target;
    }

    internal static int _AfxInitManaged()
    {
        return 0;
    }

    internal static unsafe CArchive* ArchiveCopy(CArchive* target, CArchive* source)
    {
        // Only the member at byte offset 20 of the target is passed to fpp; the source archive is
        // not read.
        fpp((ATL.bi*)((byte*)target + 20));
        return target;
    }

    internal static unsafe CDumpContext* DumpContextCopy(CDumpContext* target, CDumpContext* source)
    {
        return target;
    }

    internal static unsafe ATL.CHandle* HandleCopyConstruct(ATL.CHandle* target, ATL.CHandle* source)
    {
        *(int*)target = 0;
        // Transfers ownership: detaching zeroes the source, so afterwards the handle is held only
        // by the target.
        HandleAttach(target, HandleDetach(source));
        return target;
    }

    internal static unsafe void HandleAttach(ATL.CHandle* handle, void* value)
    {
        *(int*)handle = (int)value;
    }

    internal static unsafe void* HandleDetach(ATL.CHandle* handle)
    {
        void* value = (void*)*(int*)handle;
        *(int*)handle = 0;
        return value;
    }

    internal static unsafe ATL.CAtlReleaseManagedClassFactories* ReleaseManagedClassFactoriesConstruct(ATL.CAtlReleaseManagedClassFactories* factories)
    {
        return factories;
    }

    internal static unsafe ATL.CRegKey* RegKeyCopyConstruct(ATL.CRegKey* target, ATL.CRegKey* source)
    {
        *(int*)target = 0;
        // The WOW64 access flags at offset 4 and the transaction manager at offset 8 are saved
        // first, because RegKeyDetach clears them on the source and RegKeyAttach zeroes them on
        // the target; they are then written back onto the target. The source ends fully zeroed.
        uint samWow64 = (uint)*(int*)((byte*)source + 4);
        ATL.CAtlTransactionManager* transactionManager = (ATL.CAtlTransactionManager*)*(int*)((byte*)source + 8);
        RegKeyAttach(target, RegKeyDetach(source));
        *(int*)((byte*)target + 4) = (int)samWow64;
        *(int*)((byte*)target + 8) = (int)transactionManager;
        return target;
    }

    internal static unsafe HKEY__* RegKeyDetach(ATL.CRegKey* key)
    {
        HKEY__* hKey = (HKEY__*)*(int*)key;
        *(int*)key = 0;
        *(int*)((byte*)key + 4) = 0;
        *(int*)((byte*)key + 8) = 0;
        return hKey;
    }

    internal static unsafe void RegKeyAttach(ATL.CRegKey* key, HKEY__* hKey)
    {
        *(int*)key = (int)hKey;
        *(int*)((byte*)key + 4) = 0;
        *(int*)((byte*)key + 8) = 0;
    }

    internal static unsafe os* InterfaceHolderCopyDerived(os* target, os* source)
    {
        InterfaceHolderCopy((qc*)target, (qc*)source);
        return target;
    }

    internal static unsafe Gdiplus.SizeF* SizeFCopy(Gdiplus.SizeF* target, Gdiplus.SizeF* source)
    {
        *(float*)target = *(float*)source;
        *(float*)((byte*)target + 4) = *(float*)((byte*)source + 4);
        return target;
    }

    internal static unsafe Gdiplus.Size* SizeCopy(Gdiplus.Size* target, Gdiplus.Size* source)
    {
        *(int*)target = *(int*)source;
        *(int*)((byte*)target + 4) = *(int*)((byte*)source + 4);
        return target;
    }

    internal static unsafe Gdiplus.PointF* PointFCopy(Gdiplus.PointF* target, Gdiplus.PointF* source)
    {
        *(float*)target = *(float*)source;
        *(float*)((byte*)target + 4) = *(float*)((byte*)source + 4);
        return target;
    }

    internal static unsafe Gdiplus.Point* PointCopy(Gdiplus.Point* target, Gdiplus.Point* source)
    {
        *(int*)target = *(int*)source;
        *(int*)((byte*)target + 4) = *(int*)((byte*)source + 4);
        return target;
    }

    internal static unsafe Gdiplus.StringFormat* StringFormatCopy(Gdiplus.StringFormat* target, Gdiplus.StringFormat* source)
    {
        *(int*)target = 0;
        *(int*)((byte*)target + 4) = (int)GdipCloneStringFormat((Gdiplus.GpStringFormat*)*(int*)source, (Gdiplus.GpStringFormat**)target);
        return target;
    }

    internal static unsafe void GraphicsPathSetNativePath(Gdiplus.GraphicsPath* path, Gdiplus.GpPath* nativePath)
    {
        *(int*)path = (int)nativePath;
    }

    internal static unsafe Gdiplus.Status GraphicsPathSetStatus(Gdiplus.GraphicsPath* path, Gdiplus.Status status)
    {
        // Only a non-Ok status is stored at offset 4, so a recorded error stays until a later
        // failure overwrites it.
        if (status != Gdiplus.Status.Ok)
        {
            *(int*)((byte*)path + 4) = (int)status;
        }
        return status;
    }

    internal static unsafe ATL.nk* ComPtrAssignUnknown(ATL.nk* ptr, IUnknown* value)
    {
        dog((ATL.oy*)ptr, value);
        return ptr;
    }

    internal static unsafe qc* InterfaceHolderCopy(qc* target, qc* source)
    {
        *(int*)target = *(int*)source;
        doh(target);
        return target;
    }

    internal static unsafe void InterfaceHolderDestroy(qc* holder)
    {
        doi(holder);
    }

    internal static unsafe void* EditControlCtrlDeletingDestructor(calbeto.CALBETOAdvancedEditControlCtrl* ctrl, uint flags)
    {
        doq(ctrl);
        if ((flags & 1u) != 0u)
        {
            CObject_OperatorDelete((void*)ctrl);
        }
        return ctrl;
    }

    internal static unsafe calbeto.MGUtils* MGUtilsCopy(calbeto.MGUtils* target, calbeto.MGUtils* source)
    {
        return target;
    }

    internal static unsafe AFX_MSGMAP* EditControlCtrlGetMessageMap(calbeto.CALBETOAdvancedEditControlCtrl* ctrl)
    {
        return dos();
    }

    internal static unsafe void EditControlCtrlOnDestroy(calbeto.CALBETOAdvancedEditControlCtrl* ctrl)
    {
        fqj((CWnd*)ctrl);
        // The managed wrapper is removed under the window's safe HWND after fqj has run on the
        // window.
        calbeto.CALBETOAdvancedEditControlWrapper.RemoveInstance(CWnd_GetSafeHwnd((CWnd*)ctrl));
    }

    internal static unsafe xc* ParserHandleCopy(xc* target, xc* source)
    {
        // Copying allocates a fresh GCHandle to the same managed object instead of sharing the
        // integer. Source and target must therefore each be freed once with ParserHandleFree. The
        // string copy below works the same way.
        GCHandle sourceHandle = (GCHandle)new IntPtr(*(int*)source);
        IntPtr copy = (IntPtr)GCHandle.Alloc(sourceHandle.Target);
        *(int*)target = copy.ToInt32();
        return target;
    }

    [SecurityCritical]
    [DebuggerStepThrough]
    internal static unsafe void ParserHandleFree(xc* handle)
    {
        GCHandle gcHandle = (GCHandle)new IntPtr(*(int*)handle);
        // The slot is zeroed after Free. A second Free or Get on that slot throws, because a zero
        // IntPtr cannot be turned back into a GCHandle.
        gcHandle.Free();
        *(int*)handle = 0;
    }

    [SecuritySafeCritical]
    internal static unsafe QuariNex.Controls.Core.IParser ParserHandleGet(xc* handle)
    {
        GCHandle gcHandle = (GCHandle)new IntPtr(*(int*)handle);
        return (QuariNex.Controls.Core.IParser)gcHandle.Target;
    }

    internal static unsafe xd* StringHandleInit(xd* handle, string text)
    {
        // A GCHandle allocated with no type is a normal handle: it keeps the string alive but does
        // not pin it, and native code keeps only its integer value.
        IntPtr allocated = (IntPtr)GCHandle.Alloc((object)text);
        *(int*)handle = allocated.ToInt32();
        return handle;
    }

    internal static unsafe xd* StringHandleCopy(xd* target, xd* source)
    {
        GCHandle sourceHandle = (GCHandle)new IntPtr(*(int*)source);
        IntPtr copy = (IntPtr)GCHandle.Alloc(sourceHandle.Target);
        *(int*)target = copy.ToInt32();
        return target;
    }

    [SecurityCritical]
    [DebuggerStepThrough]
    internal static unsafe void StringHandleFree(xd* handle)
    {
        GCHandle gcHandle = (GCHandle)new IntPtr(*(int*)handle);
        gcHandle.Free();
        *(int*)handle = 0;
    }

    [SecuritySafeCritical]
    internal static unsafe string StringHandleGet(xd* handle)
    {
        GCHandle gcHandle = (GCHandle)new IntPtr(*(int*)handle);
        return (string)gcHandle.Target;
    }

    internal static unsafe xe* EditorHandleInit(xe* handle, QuariNex.Controls.WpfEditors.CALBETOAdvancedEditControl.CALBETOAdvancedEditControl editor)
    {
        IntPtr allocated = (IntPtr)GCHandle.Alloc((object)editor);
        *(int*)handle = allocated.ToInt32();
        return handle;
    }

    [DebuggerStepThrough]
    [SecurityCritical]
    internal static unsafe void EditorHandleFree(xe* handle)
    {
        GCHandle gcHandle = (GCHandle)new IntPtr(*(int*)handle);
        gcHandle.Free();
        *(int*)handle = 0;
    }

    [SecuritySafeCritical]
    internal static unsafe QuariNex.Controls.WpfEditors.CALBETOAdvancedEditControl.CALBETOAdvancedEditControl EditorHandleGet(xe* handle)
    {
        GCHandle gcHandle = (GCHandle)new IntPtr(*(int*)handle);
        // Returns the same object as EditorHandleDereference; both read the handle without freeing
        // it.
        return (QuariNex.Controls.WpfEditors.CALBETOAdvancedEditControl.CALBETOAdvancedEditControl)gcHandle.Target;
    }

    [SecuritySafeCritical]
    internal static unsafe QuariNex.Controls.WpfEditors.CALBETOAdvancedEditControl.CALBETOAdvancedEditControl EditorHandleDereference(xe* handle)
    {
        GCHandle gcHandle = (GCHandle)new IntPtr(*(int*)handle);
        return (QuariNex.Controls.WpfEditors.CALBETOAdvancedEditControl.CALBETOAdvancedEditControl)gcHandle.Target;
    }

    internal static unsafe int WndIsChild(CWnd* wnd, CWnd* child)
    {
        // Offset 32 holds the window's HWND. The other CWnd and CReBarCtrl helpers here that call
        // Win32 directly read the same offset.
        return IsChild(*(int*)((byte*)wnd + 32), CWnd_GetSafeHwnd(child));
    }

    internal static unsafe void* ToolbarDeletingDestructor(calbeto.CALBETOBaseToolbar* toolbar, uint flags)
    {
        dpy(toolbar);
        if ((flags & 1u) != 0u)
        {
            CObject_OperatorDelete((void*)toolbar);
        }
        return toolbar;
    }

    internal static unsafe uint ReBarGetBarStyle(CMFCReBar* reBar)
    {
        // The rebar's bar style is a field at offset 684, returned as it is stored.
        return (uint)*(int*)((byte*)reBar + 684);
    }

    internal static unsafe CRuntimeClass* ToolbarGetRuntimeClass()
    {
        return frr();
    }

    internal static unsafe AFX_MSGMAP* ToolbarGetMessageMap(calbeto.CALBETOBaseToolbar* toolbar)
    {
        return dqa();
    }

    internal static unsafe void RestoredTabInfoDestroy(CMFCRestoredTabInfo* info)
    {
        fpq((ATL.bi*)info);
    }

    internal static unsafe int ToolbarAllowChangeTextLabels(CMFCToolBar* toolbar)
    {
        // This and the toolbar and pane overrides below return fixed answers: customizing,
        // restoring, showing on the list and alt customization are allowed, while locking,
        // menu-bar behavior, command handling and drop-down handling are declined.
        return 1;
    }

    internal static unsafe int ToolbarGetButtonRowHeight(CMFCToolBar* toolbar, CMFCToolBarButton* button)
    {
        // The row height is the same field at offset 2904 for every button; the button argument is
        // not read.
        return *(int*)((byte*)toolbar + 2904);
    }

    internal static unsafe int ToolbarIsCommandHandled(CMFCToolBar* toolbar, uint command)
    {
        return 0;
    }

    internal static unsafe int ToolbarIsLocked(CMFCToolBar* toolbar)
    {
        return 0;
    }

    internal static unsafe int ToolbarCanBeRestored(CMFCToolBar* toolbar)
    {
        return 1;
    }

    internal static unsafe int ToolbarIsMenuBar(CMFCToolBar* toolbar)
    {
        return 0;
    }

    internal static unsafe int ToolbarOnDropDownButton(CMFCToolBar* toolbar, CMFCToolBarButton* button)
    {
        return 0;
    }

    internal static unsafe CWnd* WndGetOwner(CWnd* wnd)
    {
        CWnd* owner;
        // If the field at offset 84 is non-zero it is resolved through fqc; otherwise ckk is asked
        // with the window itself.
        if (*(int*)((byte*)wnd + 84) != 0)
        {
            owner = fqc(*(int*)((byte*)wnd + 84));
        }
        else
        {
            owner = ckk(wnd);
        }
        return owner;
    }

    internal static unsafe void ToolbarOnFillBackground(CMFCToolBar* toolbar, CDC* dc)
    {
    }

    internal static unsafe void ToolbarOnReset(CMFCToolBar* toolbar)
    {
    }

    internal static unsafe int ToolbarAllowButtonCommand(CMFCToolBar* toolbar, CMFCToolBarButton* button, uint command)
    {
        return 1;
    }

    internal static unsafe int ToolbarAllowShowOnList(CMFCToolBar* toolbar)
    {
        return 1;
    }

    internal static unsafe int ToolbarGetRowCount(CMFCToolBar* toolbar)
    {
        // The row count is the field at offset 2876.
        return *(int*)((byte*)toolbar + 2876);
    }

    internal static unsafe void PaneCopyStateHook(CPane* pane, int* state)
    {
    }

    internal static unsafe void PaneAdjustRectHook(CPane* pane, tagRECT* first, tagRECT* second)
    {
    }

    internal static unsafe int PaneHandleMenuResult(CPane* pane, int nMenuResult)
    {
        return 1;
    }

    internal static unsafe int PaneOnShowMenu(CPane* pane, CMenu* menu)
    {
        return 1;
    }

    internal static unsafe int BaseToolbarCanFloatAtPoint(CMFCBaseToolBar* toolbar, CPoint point)
    {
        return 0;
    }

    internal static unsafe void PaneOnPressCloseButton(CPane* pane)
    {
    }

    internal static unsafe CPane* PaneGetDockTarget(CPane* pane, int* bWasDocked)
    {
        *bWasDocked = 0;
        return pane;
    }

    internal static unsafe int PaneIsExclusiveRow(CPane* pane)
    {
        // The flag at offset 360 is shared by the exclusive-row getter, setter and CanShareRow,
        // and any non-zero value counts as exclusive.
        return *(int*)((byte*)pane + 360);
    }

    internal static unsafe void PaneSetExclusiveRow(CPane* pane, int bExclusive)
    {
        *(int*)((byte*)pane + 360) = bExclusive;
    }

    internal static unsafe int PaneCanBeDocked(CPane* pane)
    {
        return 1;
    }

    internal static unsafe int PaneCanShareRow(CPane* pane)
    {
        // Inverts the exclusive flag: a flag of 1 gives 0 (cannot share) and a flag of 0 gives 1.
        return *(int*)((byte*)pane + 360) == 0 ? 1 : 0;
    }

    internal static unsafe int PaneGetHotSpot(CPane* pane)
    {
        return -1;
    }

    internal static unsafe int PaneGetRecentRowIndex(CPane* pane)
    {
        // The last row index is read from offset 356 and is not checked here.
        return *(int*)((byte*)pane + 356);
    }

    internal static unsafe int BasePaneCanFloat(CBasePane* pane)
    {
        return 1;
    }

    internal static unsafe int BasePaneCanBeClosed(CBasePane* pane)
    {
        return 1;
    }

    internal static unsafe void BasePaneOnMiniFrameChanged(CBasePane* pane, CPaneFrameWnd* pMiniFrame)
    {
    }

    internal static unsafe void BasePaneSetDefaultDivider(CBasePane* pane, CPaneDivider* divider)
    {
    }

    internal static unsafe int PaneDockToFrame(CPane* pane, uint dwAlignment, tagRECT* lpRect, uint dwDockFlags, CBasePane* pRelativeBar, int nRelativeIndex, int bOuterEdge)
    {
        return 0;
    }

    internal static unsafe void BasePaneRecalcLayout(CBasePane* pane)
    {
    }

    internal static unsafe void BasePaneEnableDocking(CBasePane* pane, int bEnable)
    {
    }

    internal static unsafe void BasePaneSetExtendedStyle(CBasePane* pane, uint dwNewStyle)
    {
        *(int*)((byte*)pane + 148) = (int)dwNewStyle;
    }

    internal static unsafe void BasePaneSetStyle(CBasePane* pane, uint dwNewStyle)
    {
        *(int*)((byte*)pane + 144) = (int)dwNewStyle;
    }

    internal static unsafe void BasePaneSetAlignment(CBasePane* pane, uint dwAlignment)
    {
        *(int*)((byte*)pane + 144) = *(int*)((byte*)pane + 144) & ~BarAlignAny;
        *(int*)((byte*)pane + 144) = *(int*)((byte*)pane + 144) | (int)dwAlignment;
    }

    internal static unsafe int BasePaneIsFloatingMulti(CBasePane* pane)
    {
        return 0;
    }

    internal static unsafe int ToolbarIsUserDefined(CMFCToolBar* toolbar)
    {
        return 0;
    }

    internal static unsafe int BasePaneCanAutoHide(CBasePane* pane)
    {
        // Returns the masked bit rather than 1. With extended style 6, for example, this gives 2
        // and CanBeResized gives 4, so callers should test for non-zero.
        return *(int*)((byte*)pane + 148) & 2;
    }

    internal static unsafe int BasePaneCanBeResized(CBasePane* pane)
    {
        return *(int*)((byte*)pane + 148) & 4;
    }

    internal static unsafe int ToolbarIsDefaultState(CMFCToolBar* toolbar)
    {
        // The toolbar counts as being in its default state when the field at offset 2864 is zero.
        return *(int*)((byte*)toolbar + 2864) == 0 ? 1 : 0;
    }

    internal static unsafe uint BasePaneGetExtendedStyle(CBasePane* pane)
    {
        return (uint)*(int*)((byte*)pane + 148);
    }

    internal static unsafe uint BasePaneGetStyle(CBasePane* pane)
    {
        return (uint)*(int*)((byte*)pane + 144);
    }

    internal static unsafe HICON__* WndGetIcon(CWnd* wnd, int bBigIcon)
    {
        // bBigIcon goes in as wParam of WM_GETICON, and the icon handle comes back from
        // SendMessage, or null when the window has no icon of that size.
        return (HICON__*)SendMessage(*(int*)((byte*)wnd + 32), WmGetIcon, (uint)bBigIcon, 0);
    }

    internal static unsafe HICON__* BasePaneGetIcon(CBasePane* pane, int bBigIcon)
    {
        return WndGetIcon((CWnd*)pane, bBigIcon);
    }

    internal static unsafe AFX_DOCK_TYPE BaseToolbarGetDockingMode(CMFCBaseToolBar* toolbar)
    {
        return AFX_DOCK_TYPE.DT_IMMEDIATE;
    }

    internal static unsafe void BasePaneSetRecentVisibleState(CBasePane* pane, int bState)
    {
        *(int*)((byte*)pane + 124) = bState;
    }

    internal static unsafe int BasePaneGetRecentVisibleState(CBasePane* pane)
    {
        return *(int*)((byte*)pane + 124);
    }

    internal static unsafe int BasePaneIsRestoredFromRegistry(CBasePane* pane)
    {
        return *(int*)((byte*)pane + 120);
    }

    internal static unsafe int PaneIsTabbed(CPane* pane)
    {
        return 0;
    }

    internal static unsafe int BasePaneIsAutoHideMode(CBasePane* pane)
    {
        return 0;
    }

    internal static unsafe CDockSite* BasePaneGetDockSite(CBasePane* pane)
    {
        // The dock site pointer is read from offset 172 and the enabled alignment from 140, with
        // no check for null.
        return (CDockSite*)*(int*)((byte*)pane + 172);
    }

    internal static unsafe uint BasePaneGetEnabledAlignment(CBasePane* pane)
    {
        return (uint)*(int*)((byte*)pane + 140);
    }

    internal static unsafe int BasePaneCanAcceptPane(CBasePane* pane, CBasePane* pBar)
    {
        return 0;
    }

    internal static unsafe int PaneIsLeftOf(CPane* pane)
    {
        return 0;
    }

    internal static unsafe int ToolbarGetResourceId(CMFCToolBar* toolbar)
    {
        return *(int*)((byte*)toolbar + 2884);
    }

    internal static unsafe int ReadSharedCounter()
    {
        // Reads the int that cep points to on every call, so it returns the current value rather
        // than a cached one.
        return *cep;
    }

    internal static unsafe void WndGetWindowRect(CWnd* wnd, tagRECT* lpRect)
    {
        GetWindowRect(*(int*)((byte*)wnd + 32), lpRect);
    }

    internal static unsafe int ReBarSetBandInfo(CReBarCtrl* reBar, uint uBand, tagREBARBANDINFOW* prbbi)
    {
        // The LRESULT from SendMessage is narrowed to int, and non-zero means the rebar accepted
        // the band request.
        return (int)SendMessage(*(int*)((byte*)reBar + 32), RbSetBandInfoW, uBand, prbbi);
    }

    internal static unsafe CSize* SizeConstruct(CSize* size)
    {
        *(int*)size = 0;
        *(int*)((byte*)size + 4) = 0;
        return size;
    }

    internal static unsafe int ReBarGetBandInfo(CReBarCtrl* reBar, uint uBand, tagREBARBANDINFOW* prbbi)
    {
        return (int)SendMessage(*(int*)((byte*)reBar + 32), RbGetBandInfoW, uBand, prbbi);
    }

    internal static unsafe uint ReBarGetBandCount(CReBarCtrl* reBar)
    {
        return (uint)SendMessage(*(int*)((byte*)reBar + 32), RbGetBandCount, 0u, 0);
    }

    internal static unsafe CObject** ObListGetNext(CObList* list, __POSITION** rPosition)
    {
        // A null position throws an invalid-argument exception. Otherwise the position moves to
        // the link held in the node's first field, and the address of the element stored at offset
        // 8 is returned.
        CObList.CNode* node = (CObList.CNode*)*(int*)rPosition;
        if (node == null)
        {
            AfxThrowInvalidArgException();
        }
        *(int*)rPosition = *(int*)node;
        return (CObject**)((byte*)node + 8);
    }

    internal static unsafe __POSITION* ObListGetHeadPosition(CObList* list)
    {
        // The head node pointer is read from offset 4 and used directly as the starting position
        // for ObListGetNext.
        return (__POSITION*)*(int*)((byte*)list + 4);
    }

    internal static unsafe int ToolbarAllowAltCustomization(CMFCToolBar* toolbar)
    {
        return 1;
    }

    internal static unsafe int BasePaneIsDialogControl(CBasePane* pane)
    {
        return 0;
    }

    internal static unsafe void* GdiObjectGetSafeHandle(CGdiObject* gdiObject)
    {
        // Accepts a null object, so WndRedrawWindow can pass a null region through and
        // RedrawWindow receives a null HRGN.
        if (gdiObject == null)
        {
            return null;
        }
        return (void*)*(int*)((byte*)gdiObject + 4);
    }

    internal static unsafe int WndRedrawWindow(CWnd* wnd, tagRECT* lpRectUpdate, CRgn* prgnUpdate, uint flags)
    {
        return RedrawWindow(*(int*)((byte*)wnd + 32), lpRectUpdate, (HRGN__*)GdiObjectGetSafeHandle((CGdiObject*)prgnUpdate), flags);
    }

    internal static unsafe void RectSetEmpty(CRect* rect)
    {
        SetRectEmpty((tagRECT*)rect);
    }

    internal static unsafe calbeto.DummyVoid* DummyVoidConstruct(calbeto.DummyVoid* dummy)
    {
        return dummy;
    }

    internal static unsafe bool IsValid(calbeto.dx* item)
    {
        return true;
    }

    internal static unsafe void* CellGridDeletingDestructor(calbeto.CALBETOCellGrid* grid, uint flags)
    {
        dua(grid);
        if ((flags & 1u) != 0u)
        {
            CObject_OperatorDelete((void*)grid);
        }
        return grid;
    }

    internal static unsafe void ControlSiteOnHandleCreated(Microsoft.VisualC.MFC.CWinFormsControlSite* site, object sender, EventArgs e)
    {
        // The site pointer is moved back 236 bytes to reach the object that embeds it, and the
        // handle-destroyed path below applies the same adjustment before calling fsi.
        fsj((Microsoft.VisualC.MFC.CWinFormsControlSite*)((byte*)site - 236));
    }

    internal static unsafe void ControlSiteOnHandleDestroyed(Microsoft.VisualC.MFC.CWinFormsControlSite* site, object sender, EventArgs e)
    {
        fsi((COleControlSite*)((byte*)site - 236));
    }

    internal static unsafe void CreationInfoExInit(Microsoft.VisualC.MFC.CControlCreationInfoEx* info, object p, CControlCreationInfo.HandleKind hk)
    {
        // Retargets the GCHandle that CreationInfoExConstruct already allocated, so Construct must
        // run before Init; the handle kind goes into the first field.
        GCHandle handle = (GCHandle)new IntPtr(*(int*)((byte*)info + 4));
        handle.Target = p;
        *(int*)info = (int)hk;
    }

    internal static unsafe Microsoft.VisualC.MFC.CControlCreationInfoEx* CreationInfoExConstruct(Microsoft.VisualC.MFC.CControlCreationInfoEx* info)
    {
        fsh((CControlCreationInfo*)info);
        // The handle starts with a null target, which lets CreationInfoExInit fill it in later;
        // CreationInfoExDestroy frees it and clears the slot.
        IntPtr handle = (IntPtr)GCHandle.Alloc((object)null);
        *(int*)((byte*)info + 4) = handle.ToInt32();
        return info;
    }

    internal static unsafe void CreationInfoExDestroy(Microsoft.VisualC.MFC.CControlCreationInfoEx* info)
    {
        GCHandle handle = (GCHandle)new IntPtr(*(int*)((byte*)info + 4));
        handle.Free();
        *(int*)((byte*)info + 4) = 0;
    }

    internal static unsafe CRuntimeClass* CellGridGetBaseRuntimeClass()
    {
        return fqs();
    }

    internal static unsafe AFX_MSGMAP* CellGridGetMessageMap(calbeto.CALBETOCellGrid* grid)
    {
        return dtw();
    }

    internal static unsafe calbeto.yd* CellGridSinkConstruct(calbeto.yd* sink)
    {
        dvy((calbeto.yg*)sink);
        return sink;
    }

    internal static unsafe void CellGridSinkDestroy(calbeto.yd* sink)
    {
        dvz((calbeto.yg*)sink);
    }

    internal static unsafe void CellGridBeginUpdate(calbeto.CALBETOCellGrid* grid)
    {
        // Every grid forwarder skips the call when the inner pointer at offset 128 is zero, so
        // requests made before that pointer is set are dropped without notice.
        if (*(int*)((byte*)grid + 128) != 0)
        {
            eac(*(int*)((byte*)grid + 128));
        }
    }

    internal static unsafe void CellGridEndUpdate(calbeto.CALBETOCellGrid* grid)
    {
        if (*(int*)((byte*)grid + 128) != 0)
        {
            ead(*(int*)((byte*)grid + 128));
        }
    }

    internal static unsafe void CellGridSelectSheet(calbeto.CALBETOCellGrid* grid, int nIndex)
    {
        if (*(int*)((byte*)grid + 128) != 0)
        {
            eae(*(int*)((byte*)grid + 128), nIndex);
        }
    }

    internal static unsafe int CellGridGetCurrentSheet(calbeto.CALBETOCellGrid* grid)
    {
        // Returns -1 without an inner grid, so callers can tell "no grid" from sheet 0.
        int result = -1;
        if (*(int*)((byte*)grid + 128) != 0)
        {
            result = eah(*(int*)((byte*)grid + 128));
        }
        return result;
    }

    internal static unsafe void CellGridDeleteSheet(calbeto.CALBETOCellGrid* grid, int nIndex)
    {
        if (*(int*)((byte*)grid + 128) != 0)
        {
            eai(*(int*)((byte*)grid + 128), nIndex);
        }
    }

    internal static unsafe void CellGridRecalculate(calbeto.CALBETOCellGrid* grid)
    {
        if (*(int*)((byte*)grid + 128) != 0)
        {
            eal(*(int*)((byte*)grid + 128));
        }
    }

    internal static unsafe bool CellGridIsModified(calbeto.CALBETOCellGrid* grid)
    {
        // Reports not modified when there is no inner grid.
        bool result = false;
        if (*(int*)((byte*)grid + 128) != 0)
        {
            result = eam(*(int*)((byte*)grid + 128));
        }
        return result;
    }

    internal static unsafe void CellGridSetCellValue(calbeto.CALBETOCellGrid* grid, int nCellValue, int nSheetIndex, int nRowIndex, int nColumnIndex)
    {
        if (*(int*)((byte*)grid + 128) != 0)
        {
            // The three overloads differ only in the value type, and C# picks one from the
            // argument: 5 goes to the int version and 5.0 to the double version.
            ean(*(int*)((byte*)grid + 128), nCellValue, nSheetIndex, nRowIndex, nColumnIndex);
        }
    }

    internal static unsafe void CellGridSetCellValue(calbeto.CALBETOCellGrid* grid, double dCellValue, int nSheetIndex, int nRowIndex, int nColumnIndex)
    {
        if (*(int*)((byte*)grid + 128) != 0)
        {
            ean(*(int*)((byte*)grid + 128), dCellValue, nSheetIndex, nRowIndex, nColumnIndex);
        }
    }

    internal static unsafe void CellGridSetCellValue(calbeto.CALBETOCellGrid* grid, ATL.COleDateTime dtCellValue, int nSheetIndex, int nRowIndex, int nColumnIndex)
    {
        if (*(int*)((byte*)grid + 128) != 0)
        {
            ean(*(int*)((byte*)grid + 128), dtCellValue, nSheetIndex, nRowIndex, nColumnIndex);
        }
    }

    internal static unsafe void CellGridSetCellProtected(calbeto.CALBETOCellGrid* grid, int nSheetIndex, int nRowIndex, int nColumnIndex, bool bIsProtected)
    {
        if (*(int*)((byte*)grid + 128) != 0)
        {
            eao(*(int*)((byte*)grid + 128), nSheetIndex, nRowIndex, nColumnIndex, bIsProtected);
        }
    }

    internal static unsafe void CellGridActivateSheet(calbeto.CALBETOCellGrid* grid, int sheetIndex)
    {
        if (*(int*)((byte*)grid + 128) != 0)
        {
            eaq(*(int*)((byte*)grid + 128), sheetIndex);
        }
    }

    internal static unsafe void CellGridSetNumberFormat(calbeto.CALBETOCellGrid* grid, int nNumberFormat, int nSheetIndex, int nRowIndex, int nColumnIndex)
    {
        if (*(int*)((byte*)grid + 128) != 0)
        {
            ear(*(int*)((byte*)grid + 128), nNumberFormat, nSheetIndex, nRowIndex, nColumnIndex);
        }
    }

    internal static unsafe void CellGridSetCellNames(calbeto.CALBETOCellGrid* grid, std.dk* rgCellNames)
    {
        if (*(int*)((byte*)grid + 128) != 0)
        {
            eav(*(int*)((byte*)grid + 128), rgCellNames);
        }
    }

    internal static unsafe double CellGridGetCellValue(calbeto.CALBETOCellGrid* grid, int nSheet, int nRow, int nCol)
    {
        // Returns 0 without an inner grid, which looks the same as a cell that really holds 0.
        double result = 0;
        if (*(int*)((byte*)grid + 128) != 0)
        {
            result = eax(*(int*)((byte*)grid + 128), nSheet, nRow, nCol);
        }
        return result;
    }
}
