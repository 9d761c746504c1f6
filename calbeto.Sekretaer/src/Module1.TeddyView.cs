internal partial class Module1
{
    /// <summary>
    /// Tells the editor DLL the app is idle, passing the 32-bit value at offset 308 of the app
    /// object, and only then runs the base idle step dwm. The base result is returned unchanged, so
    /// dwm alone decides whether idle processing continues.
    /// </summary>
    internal static unsafe int AppOnIdle (calbeto.CSekretaerApp *b, int lCount)
    {
        TeddyDll_AppIsIdle(*(int*) ((nint)b + 308));
        return dwm((CWinApp*) b, lCount);
    }

    /// <summary>
    /// Ignores nCmd and the app pointer and hands only dwData to duv. AppHtmlHelp below does
    /// exactly the same, so both help paths end in one call.
    /// </summary>
    internal static unsafe void AppWinHelp (calbeto.CSekretaerApp *b, uint dwData, uint nCmd)
    {
        duv(dwData);
        return;
    }

    internal static unsafe void AppHtmlHelp (calbeto.CSekretaerApp *b, uint dwData, uint nCmd)
    {
        duv(dwData);
        return;
    }

    /// <summary>
    /// The U1 marshalling returns the bool as a single byte. Any nonzero result from dug counts as
    /// not equal, and zero counts as equal.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs (System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool CString_NotEquals (ATL.ao *str1, char *psz2)
    {
        int h;
        if (dug(str1, psz2) != 0) {
            h = 1;
        } else {
            h = 0;
        }
        return h != 0;
    }

    /// <summary>
    /// Empty hook that reads no state before loading. The three WinAppEx hooks after it are just as
    /// empty, so nothing custom is loaded, saved or done when the main frame closes.
    /// </summary>
    internal static unsafe void WinAppExPreLoadState (CWinAppEx *b)
    {
        return;
    }

    internal static unsafe void WinAppExLoadCustomState (CWinAppEx *b)
    {
        return;
    }

    internal static unsafe void WinAppExSaveCustomState (CWinAppEx *b)
    {
        return;
    }

    internal static unsafe void WinAppExOnClosingMainFrame (CWinAppEx *b)
    {
        return;
    }

    /// <summary>
    /// Always returns 0 for the idle hook, whatever window is passed.
    /// </summary>
    internal static unsafe int WinAppExOnWorkspaceIdle (CWinAppEx* b, CWnd *A_0)
    {
        return 0;
    }

    /// <summary>
    /// Fixed ping interval of 5000, independent of the app object. Together with the restart flags
    /// of 0 and the null recovery parameter below, these three values are the same for every
    /// instance.
    /// </summary>
    internal static unsafe uint GetApplicationRecoveryPingInterval (CWinApp *b)
    {
        return 5000u;
    }

    internal static unsafe void* GetApplicationRecoveryParameter (CWinApp *b)
    {
        return null;
    }

    internal static unsafe uint GetApplicationRestartFlags (CWinApp *b)
    {
        return 0u;
    }

    /// <summary>
    /// Each of the six Supports, Restore and Reopen queries masks one bit of the flag word at
    /// offset 172 and returns the masked value itself, not 0 or 1. With the word equal to 0x2D,
    /// this returns 32, ReopenPreviousFilesAtRestart returns 0 and SupportsRestartManager returns
    /// 1, so callers must test for nonzero rather than compare with 1.
    /// </summary>
    internal static unsafe int RestoreAutosavedFilesAtRestart (CWinApp *b)
    {
        return * (int*) ((nint)b + 172) & 32;
    }

    internal static unsafe int ReopenPreviousFilesAtRestart (CWinApp *b)
    {
        return * (int*) ((nint)b + 172) & 16;
    }

    internal static unsafe int SupportsAutosaveAtInterval (CWinApp *b)
    {
        return * (int*) ((nint)b + 172) & 8;
    }

    internal static unsafe int SupportsAutosaveAtRestart (CWinApp *b)
    {
        return * (int*) ((nint)b + 172) & 4;
    }

    internal static unsafe int SupportsApplicationRecovery (CWinApp *b)
    {
        return * (int*) ((nint)b + 172) & 2;
    }

    internal static unsafe int SupportsRestartManager (CWinApp *b)
    {
        return * (int*) ((nint)b + 172) & 1;
    }

    /// <summary>
    /// Uses the 32-bit value at offset 32 of the window object as the window handle for
    /// DragAcceptFiles. The command forwarders below pass the same offset of the view to the
    /// editor.
    /// </summary>
    internal static unsafe void WndDragAcceptFiles (CWnd *b, int bAccept)
    {
        DragAcceptFiles(*(int*) ((nint)b + 32), bAccept);
        return;
    }

    /// <summary>
    /// Returns 1 for any app object.
    /// </summary>
    internal static unsafe int WinAppDefaultTrue (CWinApp *b)
    {
        return 1;
    }

    /// <summary>
    /// Fills a tooltip info block in place with fixed defaults and returns the same pointer so the
    /// call can be chained. The ints at offsets 0 to 24 get 0 or 1, offset 28 gets 200, and the
    /// five ints at offsets 32 to 48 get -1. Every int from offset 0 to 48 is written, so the block
    /// needs no prior clearing.
    /// </summary>
    internal static unsafe CMFCToolTipInfo* ToolTipInfoInit (CMFCToolTipInfo *b)
    {
        *(int*) b = 0;
        *(int*) ((nint)b + 4) = 1;
        *(int*) ((nint)b + 8) = 1;
        *(int*) ((nint)b + 12) = 0;
        *(int*) ((nint)b + 16) = 1;
        *(int*) ((nint)b + 20) = 1;
        *(int*) ((nint)b + 24) = 0;
        *(int*) ((nint)b + 28) = 200;
        *(int*) ((nint)b + 32) = -1;
        *(int*) ((nint)b + 36) = -1;
        *(int*) ((nint)b + 40) = -1;
        *(int*) ((nint)b + 44) = -1;
        *(int*) ((nint)b + 48) = -1;
        return b;
    }

    /// <summary>
    /// Stores the enum's integer value at offset 112 of the app object with no range check.
    /// EnableHtmlHelp goes through here, so both share that one field.
    /// </summary>
    internal static unsafe void SetHelpType (CWinApp* b, AFX_HELP_TYPE eHelpType)
    {
        *(int*) ((nint)b + 112) = (int) eHelpType;
        return;
    }

    internal static unsafe void EnableHtmlHelp (CWinApp* b)
    {
        SetHelpType(b, AFX_HELP_TYPE.afxHTMLHelp);
        return;
    }

    /// <summary>
    /// Reinterprets the int at offset 320 as DateiTyp; a stored value with no matching enum member
    /// is returned as is.
    /// </summary>
    internal static unsafe calbeto.TeddyView.DateiTyp ViewGetFileType (calbeto.TeddyView *b)
    {
        return (calbeto.TeddyView.DateiTyp) (*(int*)((nint)b + 320));
    }

    /// <summary>
    /// These accessors ignore their object and return whatever dym, cmb, edg or cox yields, so the
    /// result is the same for every instance.
    /// </summary>
    internal static unsafe CRuntimeClass* GetDocBaseRuntimeClass ()
    {
        return dym();
    }

    internal static unsafe AFX_MSGMAP* DocGetMessageMap (calbeto.CSekretaerDoc* b)
    {
        return cmb();
    }

    /// <summary>
    /// Clears the byte at offset 216 before calling the base dyj, so the byte is 0 even when the
    /// base fails. DocSetOpenedFlag is the only method here that sets it back to 1. The base result
    /// is narrowed to 0 or 1.
    /// </summary>
    internal static unsafe int DocOnNewDocument (calbeto.CSekretaerDoc* b)
    {
        *(sbyte*) ((nint)b + 216) = 0;
        int h;
        if (dyj((CDocument*) b) == 0) {
            h = 0;
        } else {
            h = 1;
        }
        return h;
    }

    internal static unsafe void DocSerialize (calbeto.CSekretaerDoc* b, CArchive* ar)
    {
        ArchiveIsStoring(ar);
        return;
    }

    internal static unsafe void DocAssertValid (calbeto.CSekretaerDoc* b)
    {
        dyc((CDocument*) b);
        return;
    }

    internal static unsafe void DocSetOpenedFlag (calbeto.CSekretaerDoc* b)
    {
        *(sbyte*) ((nint)b + 216) = 1;
        return;
    }

    /// <summary>
    /// Empty document hooks; each of DocNoOp1 to DocNoOp6 returns at once.
    /// </summary>
    internal static unsafe void DocNoOp1 (CDocument* b)
    {
        return;
    }

    internal static unsafe void DocNoOp2 (CDocument* b)
    {
        return;
    }

    internal static unsafe void DocNoOp3 (CDocument* b)
    {
        return;
    }

    internal static unsafe void DocNoOp4 (CDocument* b)
    {
        return;
    }

    internal static unsafe void DocNoOp5 (CDocument* b)
    {
        return;
    }

    /// <summary>
    /// Reads the modified flag at offset 72. DocSetModifiedFlag writes the same int and stores
    /// bModified unchanged, so a caller that passes 5 gets 5 back here, not 1.
    /// </summary>
    internal static unsafe int DocIsModified (CDocument* b)
    {
        return * (int*) ((nint)b + 72);
    }

    internal static unsafe void DocNoOp6 (CDocument *b)
    {
        return;
    }

    /// <summary>
    /// Reads the 32-bit value at offset 8 and returns it widened to a pointer.
    /// </summary>
    internal static unsafe void* DocumentAdapterGetHandle (CDocument.CDocumentAdapter *b)
    {
        return (void*) * (int*) ((nint)b + 8);
    }

    /// <summary>
    /// Atomically increments the reference count at offset 4 and returns the new count, so a count
    /// of 1 returns 2. Concurrent callers each get a distinct value.
    /// </summary>
    internal static unsafe int DocumentAddRef (ATL.IDocument *b)
    {
        return InterlockedIncrement((int*) ((nint)b + 4));
    }

    /// <summary>
    /// Ignores the link pointer and calls AfxTryCleanup, which works on the current thread's
    /// exception state.
    /// </summary>
    internal static unsafe void ExceptionLinkCleanup (AFX_EXCEPTION_LINK *b)
    {
        AfxTryCleanup();
        return;
    }

    /// <summary>
    /// Reads the template pointer, stored as a 32-bit value at offset 40 of the document.
    /// </summary>
    internal static unsafe CDocTemplate* DocGetDocTemplate (CDocument* b)
    {
        return (CDocTemplate*) * (int*) ((nint)b + 40);
    }

    internal static unsafe void DocSetModifiedFlag (CDocument* b, int bModified)
    {
        *(int*) ((nint)b + 72) = bModified;
        return;
    }

    /// <summary>
    /// Tests bit 0 of the mode word at offset 24: mode 0 yields 1 and mode 1 yields 0, so a set bit
    /// means loading and a clear bit means storing.
    /// </summary>
    internal static unsafe int ArchiveIsStoring (CArchive *b)
    {
        int l;
        if ((*(int*) ((nint)b + 24) & 1) == 0) {
            l = 1;
        } else {
            l = 0;
        }
        return l;
    }

    /// <summary>
    /// Adopts nothing and leaves the iterator unchanged.
    /// </summary>
    internal static unsafe void IteratorAdopt (std._Iterator_base0 *b, void *A_0)
    {
        return;
    }

    /// <summary>
    /// Returns the value at offset 204, the field every command forwarder passes first to
    /// TeddyDll_HandleCommandMessageWnd. IsCommandChecked also passes it to
    /// TeddyDll_GetCommandCheckState, and ViewIsModified and ViewSetModified skip the editor when
    /// it is 0.
    /// </summary>
    internal static unsafe HINSTANCE__* ViewGetEditorInstance (calbeto.TeddyView* b)
    {
        return (HINSTANCE__*) * (int*) ((nint)b + 204);
    }

    /// <summary>
    /// Returns 1 only when the int at offset 324 is exactly 3; any other value, negatives included,
    /// gives 0.
    /// </summary>
    internal static unsafe int ViewIsStateThree (calbeto.TeddyView* b)
    {
        int l;
        if (*(int*) ((nint)b + 324) == 3) {
            l = 1;
        } else {
            l = 0;
        }
        return l;
    }

    /// <summary>
    /// Touches no field and returns the pointer it was given.
    /// </summary>
    internal static unsafe calbeto.DummyVoid* DummyVoidInit (calbeto.DummyVoid *b)
    {
        return b;
    }

    /// <summary>
    /// Returns true for any pointer, null included.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs (System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool FuIsValid (calbeto.fu* b)
    {
        return true;
    }

    internal static unsafe CRuntimeClass* GetViewBaseRuntimeClass ()
    {
        return edg();
    }

    /// <summary>
    /// Routes the command to the base handler ecs only when dsq, applied to ect of this view,
    /// yields this view itself. Otherwise it reports 0, so the command counts as unhandled here.
    /// </summary>
    internal static unsafe int ViewOnCmdMsg (calbeto.TeddyView* b, uint nID, int nCode, void* pExtra, AFX_CMDHANDLERINFO* pHandlerInfo)
    {
        int h;
        if ((nint) dsq(ect((CWnd*) b)) != (nint) b) {
            h = 0;
        } else {
            h = ecs((CView*) b, nID, nCode, pExtra, pHandlerInfo);
        }
        return h;
    }

    /// <summary>
    /// GetKeyState returns a negative value while the key is down, because the high bit is set. 17
    /// is the Win32 virtual-key code for Ctrl, as 16 is for Shift in IsShiftDown below; the toggle
    /// bit is ignored.
    /// </summary>
    internal static int IsCtrlDown ()
    {
        int h;
        if (GetKeyState(17) < 0) {
            h = 1;
        } else {
            h = 0;
        }
        return h;
    }

    internal static int IsShiftDown ()
    {
        int h;
        if (GetKeyState(16) < 0) {
            h = 1;
        } else {
            h = 0;
        }
        return h;
    }

    /// <summary>
    /// Catches two shortcuts before normal translation. The message field at offset 4 must be 256,
    /// the Win32 key-down message, with Ctrl held and Shift released; the key code at offset 8 then
    /// decides. Keys 65 (A) and 70 (F) are handled and return 1, so no other handler sees them. Any
    /// other key, a Ctrl+Shift combination or a non-key-down message goes to the base ech.
    /// </summary>
    internal static unsafe int ViewPreTranslateMessage (calbeto.TeddyView* b, tagMSG* pMsg)
    {
        if (*(int*) ((nint)pMsg + 4) == 256 && IsCtrlDown() != 0 && IsShiftDown() == 0) {
            if (*(int*) ((nint)pMsg + 8) == 65) {
                // Ctrl+A is handed to ViewOnCommand91 with this view.
                ViewOnCommand91(b);
                return 1;
            }
            if (*(int*) ((nint)pMsg + 8) == 70) {
                // Ctrl+F becomes a command sent to the main window rather than to this view. 273
                // is the Win32 command message, carrying command id 51432 and a zero lParam.
                cge(AfxGetMainWnd(), 273u, 51432u, 0);
                return 1;
            }
        }
        return ech((CWnd*) b, pMsg);
    }

    internal static unsafe void ViewOnActivateFrame (calbeto.TeddyView* b, uint nState, CFrameWnd* pFrameWnd)
    {
        ebs((CView*) b, nState, pFrameWnd);
        return;
    }

    /// <summary>
    /// Returns 0 without asking the editor unless both the editor field at offset 204 and the int
    /// at offset 216 are nonzero. Only then is the editor's change flag for the window from CWnd_GetSafeHwnd
    /// returned, so with offset 204 at 0 the result is always 0.
    /// </summary>
    internal static unsafe int ViewIsModified (calbeto.TeddyView* b)
    {
        int h = 0;
        if (*(int*) ((nint)b + 204) != 0 && *(int*) ((nint)b + 216) != 0) {
            h = TeddyDll_GetChangeFlag(CWnd_GetSafeHwnd((CWnd*) b));
        }
        return h;
    }

    /// <summary>
    /// Uses the same guard as ViewIsModified and does nothing when it fails. Any nonzero bDirty is
    /// turned into 1 before it reaches the editor, so passing 7 sets the flag to 1.
    /// </summary>
    internal static unsafe void ViewSetModified (calbeto.TeddyView* b, int bDirty)
    {
        if (*(int*) ((nint)b + 204) != 0 && *(int*) ((nint)b + 216) != 0) {
            if (bDirty != 0) {
                TeddyDll_SetChangeFlag(CWnd_GetSafeHwnd((CWnd*) b), 1);
            } else {
                TeddyDll_SetChangeFlag(CWnd_GetSafeHwnd((CWnd*) b), 0);
            }
        }
        return;
    }

    internal static unsafe AFX_MSGMAP* ViewGetMessageMap (calbeto.TeddyView* b)
    {
        return cox();
    }

    /// <summary>
    /// Paints nothing itself.
    /// </summary>
    internal static unsafe void ViewOnDraw (calbeto.TeddyView* b, CDC* pDC)
    {
        return;
    }

    internal static unsafe void ViewDoDataExchange (calbeto.TeddyView* b, CDataExchange* pDX)
    {
        CWnd_DoDataExchange((CWnd*) b, pDX);
        return;
    }

    /// <summary>
    /// The base focus handler runs first; then the editor is put in undo mode 1 and its undo buffer
    /// is emptied, so edits made before focus arrived can no longer be undone. Finally the cached
    /// option flags are reread, so command states match the editor for this view.
    /// </summary>
    internal static unsafe void ViewOnSetFocus (calbeto.TeddyView* b, CWnd* pOldWnd)
    {
        ebr((CWnd*) b, pOldWnd);
        TeddyDll_SetUndoMode(CWnd_GetSafeHwnd((CWnd*) b), 1);
        TeddyDll_ClearUndoBuffer(CWnd_GetSafeHwnd((CWnd*) b));
        ViewUpdateCommandStates(b);
        return;
    }

    /// <summary>
    /// Offset 208 is the flag ViewOnCommand60 checks before forwarding its command.
    /// </summary>
    internal static unsafe int ViewIsReadOnly (calbeto.TeddyView* b)
    {
        return *(int*) ((nint)b + 208);
    }

    internal static unsafe void ViewOnSize (calbeto.TeddyView* b, uint nType, int cx, int cy)
    {
        ebp((CScrollView*) b, nType, cx, cy);
        return;
    }

    [return: System.Runtime.InteropServices.MarshalAs (System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool ViewAlwaysTrue (calbeto.TeddyView* b)
    {
        return true;
    }

    /// <summary>
    /// Queries the editor with its field at offset 204 and the window from CWnd_GetSafeHwnd. Only the state
    /// value 2 counts as checked; every other value reads as false.
    /// </summary>
    private static unsafe bool IsCommandChecked (calbeto.TeddyView* b, int command)
    {
        return TeddyDll_GetCommandCheckState(*(int*) ((nint)b + 204), CWnd_GetSafeHwnd((CWnd*) b), command) == 2;
    }

    /// <summary>
    /// Copies the editor's check states into the view's fields. Each chain of mutually exclusive
    /// commands becomes one index: the first checked command in listed order wins, and if none is
    /// checked the field keeps its previous value. The single flags after the chains are always
    /// overwritten with 0 or 1. The flags at offsets 220 to 244 and 284 are the ones the
    /// ViewToggleCommand methods flip, so this refresh brings any toggle that drifted back into
    /// line.
    /// </summary>
    internal static unsafe void ViewUpdateCommandStates (calbeto.TeddyView* b)
    {
        // Four-way choice stored at offset 248: command 85 gives 0, 126 gives 1, 21 gives 2 and 86
        // gives 3. If both 126 and 86 report checked, the field becomes 1.
        if (IsCommandChecked(b, 85)) {
            *(int*) ((nint)b + 248) = 0;
        } else if (IsCommandChecked(b, 126)) {
            *(int*) ((nint)b + 248) = 1;
        } else if (IsCommandChecked(b, 21)) {
            *(int*) ((nint)b + 248) = 2;
        } else if (IsCommandChecked(b, 86)) {
            *(int*) ((nint)b + 248) = 3;
        }

        // Seven-way choice stored at offset 252: command 84 gives 0, then 78 to 83 give 1 to 6 in
        // order.
        if (IsCommandChecked(b, 84)) {
            *(int*) ((nint)b + 252) = 0;
        } else if (IsCommandChecked(b, 78)) {
            *(int*) ((nint)b + 252) = 1;
        } else if (IsCommandChecked(b, 79)) {
            *(int*) ((nint)b + 252) = 2;
        } else if (IsCommandChecked(b, 80)) {
            *(int*) ((nint)b + 252) = 3;
        } else if (IsCommandChecked(b, 81)) {
            *(int*) ((nint)b + 252) = 4;
        } else if (IsCommandChecked(b, 82)) {
            *(int*) ((nint)b + 252) = 5;
        } else if (IsCommandChecked(b, 83)) {
            *(int*) ((nint)b + 252) = 6;
        }

        // Two-way choice at offset 272: 19 gives 0 and 142 gives 1, and with neither checked the
        // old value stays. The independent flags that follow are written unconditionally, the last
        // as a single byte at offset 300.
        if (IsCommandChecked(b, 19)) {
            *(int*) ((nint)b + 272) = 0;
        } else if (IsCommandChecked(b, 142)) {
            *(int*) ((nint)b + 272) = 1;
        }

        *(int*) ((nint)b + 256) = IsCommandChecked(b, 152) ? 1 : 0;
        *(int*) ((nint)b + 260) = IsCommandChecked(b, 15) ? 1 : 0;
        *(int*) ((nint)b + 264) = IsCommandChecked(b, 73) ? 1 : 0;
        *(int*) ((nint)b + 268) = IsCommandChecked(b, 242) ? 1 : 0;
        *(int*) ((nint)b + 284) = IsCommandChecked(b, 65) ? 1 : 0;
        *(int*) ((nint)b + 232) = IsCommandChecked(b, 125) ? 1 : 0;
        *(int*) ((nint)b + 236) = IsCommandChecked(b, 184) ? 1 : 0;
        *(int*) ((nint)b + 220) = IsCommandChecked(b, 168) ? 1 : 0;
        *(int*) ((nint)b + 224) = IsCommandChecked(b, 40) ? 1 : 0;
        *(int*) ((nint)b + 240) = IsCommandChecked(b, 203) ? 1 : 0;
        *(int*) ((nint)b + 244) = IsCommandChecked(b, 290) ? 1 : 0;
        *(int*) ((nint)b + 292) = IsCommandChecked(b, 267) ? 1 : 0;
        *(int*) ((nint)b + 288) = IsCommandChecked(b, 268) ? 1 : 0;
        *(int*) ((nint)b + 228) = IsCommandChecked(b, 62) ? 1 : 0;
        *(sbyte*) ((nint)b + 300) = (sbyte) (IsCommandChecked(b, 212) ? 1 : 0);
        // Runs after every field is refreshed, so cpi sees the new values.
        cpi(b);
        return;
    }

    /// <summary>
    /// Each plain forwarder passes the editor field at offset 204, the window handle at offset 32,
    /// its own fixed command number and a zero last argument to TeddyDll_HandleCommandMessageWnd.
    /// It changes no field of the view, so cached flags only catch up at the next
    /// ViewUpdateCommandStates.
    /// </summary>
    internal static unsafe void ViewOnCommand216 (calbeto.TeddyView* b)
    {
        TeddyDll_HandleCommandMessageWnd(*(int*) ((nint)b + 204), *(int*) ((nint)b + 32), 216u, 0);
        return;
    }

    internal static unsafe void ViewOnCommand118 (calbeto.TeddyView* b)
    {
        TeddyDll_HandleCommandMessageWnd(*(int*) ((nint)b + 204), *(int*) ((nint)b + 32), 118u, 0);
        return;
    }

    /// <summary>
    /// Releases the dialog through the common dialog base dfi.
    /// </summary>
    internal static unsafe void PrintDialogRelease (CPrintDialog* b)
    {
        dfi((CCommonDialog*) b);
        return;
    }

    internal static unsafe void ViewOnCommand117 (calbeto.TeddyView* b)
    {
        TeddyDll_HandleCommandMessageWnd(*(int*) ((nint)b + 204), *(int*) ((nint)b + 32), 117u, 0);
        return;
    }

    internal static unsafe void ViewOnCommand120 (calbeto.TeddyView* b)
    {
        TeddyDll_HandleCommandMessageWnd(*(int*) ((nint)b + 204), *(int*) ((nint)b + 32), 120u, 0);
        return;
    }

    internal static unsafe void ViewOnCommand31 (calbeto.TeddyView* b)
    {
        TeddyDll_HandleCommandMessageWnd(*(int*) ((nint)b + 204), *(int*) ((nint)b + 32), 31u, 0);
        return;
    }

    internal static unsafe void ViewOnCommand25 (calbeto.TeddyView* b)
    {
        TeddyDll_HandleCommandMessageWnd(*(int*) ((nint)b + 204), *(int*) ((nint)b + 32), 25u, 0);
        return;
    }

    internal static unsafe void ViewOnCommand113 (calbeto.TeddyView* b)
    {
        TeddyDll_HandleCommandMessageWnd(*(int*) ((nint)b + 204), *(int*) ((nint)b + 32), 113u, 0);
        return;
    }

    internal static unsafe void ViewOnCommand33 (calbeto.TeddyView* b)
    {
        TeddyDll_HandleCommandMessageWnd(*(int*) ((nint)b + 204), *(int*) ((nint)b + 32), 33u, 0);
        return;
    }

    internal static unsafe void ViewOnCommand134 (calbeto.TeddyView* b)
    {
        TeddyDll_HandleCommandMessageWnd(*(int*) ((nint)b + 204), *(int*) ((nint)b + 32), 134u, 0);
        return;
    }

    internal static unsafe void ViewOnCommand124 (calbeto.TeddyView* b)
    {
        TeddyDll_HandleCommandMessageWnd(*(int*) ((nint)b + 204), *(int*) ((nint)b + 32), 124u, 0);
        return;
    }

    internal static unsafe void ViewOnCommand74 (calbeto.TeddyView* b)
    {
        TeddyDll_HandleCommandMessageWnd(*(int*) ((nint)b + 204), *(int*) ((nint)b + 32), 74u, 0);
        return;
    }

    internal static unsafe void ViewOnCommand3 (calbeto.TeddyView* b)
    {
        TeddyDll_HandleCommandMessageWnd(*(int*) ((nint)b + 204), *(int*) ((nint)b + 32), 3u, 0);
        return;
    }

    /// <summary>
    /// Flips the local flag at offset 220 between 0 and 1 before forwarding command 168, so the
    /// flag changes even if the editor ignores the command. ViewUpdateCommandStates later rewrites
    /// offset 220 from the editor's check state for 168. The other ViewToggleCommand methods pair
    /// offsets with commands the same way: 224 with 40, 228 with 62, 232 with 125, 236 with 184,
    /// 240 with 203, 244 with 290 and 284 with 65.
    /// </summary>
    internal static unsafe void ViewToggleCommand168 (calbeto.TeddyView* b)
    {
        int h;
        // Any nonzero value, not just 1, counts as on and becomes 0.
        if (*(int*) ((nint)b + 220) == 0) {
            h = 1;
        } else {
            h = 0;
        }
        *(int*) ((nint)b + 220) = h;
        TeddyDll_HandleCommandMessageWnd(*(int*) ((nint)b + 204), *(int*) ((nint)b + 32), 168u, 0);
        return;
    }

    internal static unsafe void ViewToggleCommand40 (calbeto.TeddyView* b)
    {
        int h;
        if (*(int*) ((nint)b + 224) == 0) {
            h = 1;
        } else {
            h = 0;
        }
        *(int*) ((nint)b + 224) = h;
        TeddyDll_HandleCommandMessageWnd(*(int*) ((nint)b + 204), *(int*) ((nint)b + 32), 40u, 0);
        return;
    }

    internal static unsafe void ViewToggleCommand62 (calbeto.TeddyView* b)
    {
        int h;
        if (*(int*) ((nint)b + 228) == 0) {
            h = 1;
        } else {
            h = 0;
        }
        *(int*) ((nint)b + 228) = h;
        TeddyDll_HandleCommandMessageWnd(*(int*) ((nint)b + 204), *(int*) ((nint)b + 32), 62u, 0);
        return;
    }

    internal static unsafe void ViewToggleCommand125 (calbeto.TeddyView* b)
    {
        int h;
        if (*(int*) ((nint)b + 232) == 0) {
            h = 1;
        } else {
            h = 0;
        }
        *(int*) ((nint)b + 232) = h;
        TeddyDll_HandleCommandMessageWnd(*(int*) ((nint)b + 204), *(int*) ((nint)b + 32), 125u, 0);
        return;
    }

    internal static unsafe void ViewToggleCommand184 (calbeto.TeddyView* b)
    {
        int h;
        if (*(int*) ((nint)b + 236) == 0) {
            h = 1;
        } else {
            h = 0;
        }
        *(int*) ((nint)b + 236) = h;
        TeddyDll_HandleCommandMessageWnd(*(int*) ((nint)b + 204), *(int*) ((nint)b + 32), 184u, 0);
        return;
    }

    internal static unsafe void ViewToggleCommand203 (calbeto.TeddyView* b)
    {
        int h;
        if (*(int*) ((nint)b + 240) == 0) {
            h = 1;
        } else {
            h = 0;
        }
        *(int*) ((nint)b + 240) = h;
        TeddyDll_HandleCommandMessageWnd(*(int*) ((nint)b + 204), *(int*) ((nint)b + 32), 203u, 0);
        return;
    }

    internal static unsafe void ViewToggleCommand290 (calbeto.TeddyView* b)
    {
        int h;
        if (*(int*) ((nint)b + 244) == 0) {
            h = 1;
        } else {
            h = 0;
        }
        *(int*) ((nint)b + 244) = h;
        TeddyDll_HandleCommandMessageWnd(*(int*) ((nint)b + 204), *(int*) ((nint)b + 32), 290u, 0);
        return;
    }

    /// <summary>
    /// Commands 248, 249 and 247 are forwarded one per method, with no local state.
    /// </summary>
    internal static unsafe void ViewOnCommand248 (calbeto.TeddyView* b)
    {
        TeddyDll_HandleCommandMessageWnd(*(int*) ((nint)b + 204), *(int*) ((nint)b + 32), 248u, 0);
        return;
    }

    internal static unsafe void ViewOnCommand249 (calbeto.TeddyView* b)
    {
        TeddyDll_HandleCommandMessageWnd(*(int*) ((nint)b + 204), *(int*) ((nint)b + 32), 249u, 0);
        return;
    }

    internal static unsafe void ViewOnCommand247 (calbeto.TeddyView* b)
    {
        TeddyDll_HandleCommandMessageWnd(*(int*) ((nint)b + 204), *(int*) ((nint)b + 32), 247u, 0);
        return;
    }

    internal static unsafe void ViewOnCommand154 (calbeto.TeddyView* b)
    {
        TeddyDll_HandleCommandMessageWnd(*(int*) ((nint)b + 204), *(int*) ((nint)b + 32), 154u, 0);
        return;
    }

    internal static unsafe void ViewOnCommand210 (calbeto.TeddyView* b)
    {
        TeddyDll_HandleCommandMessageWnd(*(int*) ((nint)b + 204), *(int*) ((nint)b + 32), 210u, 0);
        return;
    }

    /// <summary>
    /// Unlike the plain forwarders, this rereads all check states right after the editor handles
    /// command 50, so the cached flags reflect whatever that command changed.
    /// </summary>
    internal static unsafe void ViewOnCommand50 (calbeto.TeddyView* b)
    {
        TeddyDll_HandleCommandMessageWnd(*(int*) ((nint)b + 204), *(int*) ((nint)b + 32), 50u, 0);
        ViewUpdateCommandStates(b);
        return;
    }

    internal static unsafe void ViewOnCommand255 (calbeto.TeddyView* b)
    {
        TeddyDll_HandleCommandMessageWnd(*(int*) ((nint)b + 204), *(int*) ((nint)b + 32), 255u, 0);
        return;
    }

    /// <summary>
    /// Commands 164 to 167 each record their position, 0 to 3, at offset 276 before forwarding. No
    /// other method here writes that field and ViewUpdateCommandStates does not refresh it, so it
    /// holds whichever of these four ran last.
    /// </summary>
    internal static unsafe void ViewOnCommand164 (calbeto.TeddyView* b)
    {
        *(int*) ((nint)b + 276) = 0;
        TeddyDll_HandleCommandMessageWnd(*(int*) ((nint)b + 204), *(int*) ((nint)b + 32), 164u, 0);
        return;
    }

    internal static unsafe void ViewOnCommand165 (calbeto.TeddyView* b)
    {
        *(int*) ((nint)b + 276) = 1;
        TeddyDll_HandleCommandMessageWnd(*(int*) ((nint)b + 204), *(int*) ((nint)b + 32), 165u, 0);
        return;
    }

    internal static unsafe void ViewOnCommand166 (calbeto.TeddyView* b)
    {
        *(int*) ((nint)b + 276) = 2;
        TeddyDll_HandleCommandMessageWnd(*(int*) ((nint)b + 204), *(int*) ((nint)b + 32), 166u, 0);
        return;
    }

    internal static unsafe void ViewOnCommand167 (calbeto.TeddyView* b)
    {
        *(int*) ((nint)b + 276) = 3;
        TeddyDll_HandleCommandMessageWnd(*(int*) ((nint)b + 204), *(int*) ((nint)b + 32), 167u, 0);
        return;
    }

    internal static unsafe void ViewOnCommand67 (calbeto.TeddyView* b)
    {
        TeddyDll_HandleCommandMessageWnd(*(int*) ((nint)b + 204), *(int*) ((nint)b + 32), 67u, 0);
        return;
    }

    internal static unsafe void ViewOnCommand45 (calbeto.TeddyView* b)
    {
        TeddyDll_HandleCommandMessageWnd(*(int*) ((nint)b + 204), *(int*) ((nint)b + 32), 45u, 0);
        return;
    }

    internal static unsafe void ViewOnCommand57 (calbeto.TeddyView* b)
    {
        TeddyDll_HandleCommandMessageWnd(*(int*) ((nint)b + 204), *(int*) ((nint)b + 32), 57u, 0);
        return;
    }

    internal static unsafe void ViewOnCommand104 (calbeto.TeddyView* b)
    {
        TeddyDll_HandleCommandMessageWnd(*(int*) ((nint)b + 204), *(int*) ((nint)b + 32), 104u, 0);
        return;
    }

    internal static unsafe void ViewOnCommand2 (calbeto.TeddyView* b)
    {
        TeddyDll_HandleCommandMessageWnd(*(int*) ((nint)b + 204), *(int*) ((nint)b + 32), 2u, 0);
        return;
    }

    internal static unsafe void ViewOnCommand4 (calbeto.TeddyView* b)
    {
        TeddyDll_HandleCommandMessageWnd(*(int*) ((nint)b + 204), *(int*) ((nint)b + 32), 4u, 0);
        return;
    }

    internal static unsafe void ViewOnCommand6 (calbeto.TeddyView* b)
    {
        TeddyDll_HandleCommandMessageWnd(*(int*) ((nint)b + 204), *(int*) ((nint)b + 32), 6u, 0);
        return;
    }

    internal static unsafe void ViewOnCommand135 (calbeto.TeddyView* b)
    {
        TeddyDll_HandleCommandMessageWnd(*(int*) ((nint)b + 204), *(int*) ((nint)b + 32), 135u, 0);
        return;
    }

    internal static unsafe void ViewOnCommand56 (calbeto.TeddyView* b)
    {
        TeddyDll_HandleCommandMessageWnd(*(int*) ((nint)b + 204), *(int*) ((nint)b + 32), 56u, 0);
        return;
    }

    internal static unsafe void ViewOnCommand155 (calbeto.TeddyView* b)
    {
        TeddyDll_HandleCommandMessageWnd(*(int*) ((nint)b + 204), *(int*) ((nint)b + 32), 155u, 0);
        return;
    }

    /// <summary>
    /// Commands 227 to 235 and 238 are each forwarded on their own, with no local state.
    /// </summary>
    internal static unsafe void ViewOnCommand227 (calbeto.TeddyView* b)
    {
        TeddyDll_HandleCommandMessageWnd(*(int*) ((nint)b + 204), *(int*) ((nint)b + 32), 227u, 0);
        return;
    }

    internal static unsafe void ViewOnCommand228 (calbeto.TeddyView* b)
    {
        TeddyDll_HandleCommandMessageWnd(*(int*) ((nint)b + 204), *(int*) ((nint)b + 32), 228u, 0);
        return;
    }

    internal static unsafe void ViewOnCommand229 (calbeto.TeddyView* b)
    {
        TeddyDll_HandleCommandMessageWnd(*(int*) ((nint)b + 204), *(int*) ((nint)b + 32), 229u, 0);
        return;
    }

    internal static unsafe void ViewOnCommand230 (calbeto.TeddyView* b)
    {
        TeddyDll_HandleCommandMessageWnd(*(int*) ((nint)b + 204), *(int*) ((nint)b + 32), 230u, 0);
        return;
    }

    internal static unsafe void ViewOnCommand231 (calbeto.TeddyView* b)
    {
        TeddyDll_HandleCommandMessageWnd(*(int*) ((nint)b + 204), *(int*) ((nint)b + 32), 231u, 0);
        return;
    }

    internal static unsafe void ViewOnCommand232 (calbeto.TeddyView* b)
    {
        TeddyDll_HandleCommandMessageWnd(*(int*) ((nint)b + 204), *(int*) ((nint)b + 32), 232u, 0);
        return;
    }

    internal static unsafe void ViewOnCommand233 (calbeto.TeddyView* b)
    {
        TeddyDll_HandleCommandMessageWnd(*(int*) ((nint)b + 204), *(int*) ((nint)b + 32), 233u, 0);
        return;
    }

    internal static unsafe void ViewOnCommand234 (calbeto.TeddyView* b)
    {
        TeddyDll_HandleCommandMessageWnd(*(int*) ((nint)b + 204), *(int*) ((nint)b + 32), 234u, 0);
        return;
    }

    internal static unsafe void ViewOnCommand235 (calbeto.TeddyView* b)
    {
        TeddyDll_HandleCommandMessageWnd(*(int*) ((nint)b + 204), *(int*) ((nint)b + 32), 235u, 0);
        return;
    }

    internal static unsafe void ViewOnCommand238 (calbeto.TeddyView* b)
    {
        TeddyDll_HandleCommandMessageWnd(*(int*) ((nint)b + 204), *(int*) ((nint)b + 32), 238u, 0);
        return;
    }

    /// <summary>
    /// Uses the same toggle pattern as the others, pairing offset 284 with command 65.
    /// </summary>
    internal static unsafe void ViewToggleCommand65 (calbeto.TeddyView* b)
    {
        int h;
        if (*(int*) ((nint)b + 284) == 0) {
            h = 1;
        } else {
            h = 0;
        }
        *(int*) ((nint)b + 284) = h;
        TeddyDll_HandleCommandMessageWnd(*(int*) ((nint)b + 204), *(int*) ((nint)b + 32), 65u, 0);
        return;
    }

    /// <summary>
    /// When the flag at offset 208 is nonzero, command 60 never reaches the editor. Instead a
    /// message box shows string resource 305 with the default box type and help id.
    /// </summary>
    internal static unsafe void ViewOnCommand60 (calbeto.TeddyView* b)
    {
        if (*(int*) ((nint)b + 208) != 0) {
            AfxMessageBox(305u, 0u, uint.MaxValue);
        } else {
            TeddyDll_HandleCommandMessageWnd(*(int*) ((nint)b + 204), *(int*) ((nint)b + 32), 60u, 0);
        }
        return;
    }

    /// <summary>
    /// Sends two commands in a fixed order, 93 first and then 89, both with a zero last argument.
    /// </summary>
    internal static unsafe void ViewOnCommands93And89 (calbeto.TeddyView* b)
    {
        TeddyDll_HandleCommandMessageWnd(*(int*) ((nint)b + 204), *(int*) ((nint)b + 32), 93u, 0);
        TeddyDll_HandleCommandMessageWnd(*(int*) ((nint)b + 204), *(int*) ((nint)b + 32), 89u, 0);
        return;
    }

    internal static unsafe void ViewOnCommand123 (calbeto.TeddyView* b)
    {
        TeddyDll_HandleCommandMessageWnd(*(int*) ((nint)b + 204), *(int*) ((nint)b + 32), 123u, 0);
        return;
    }

    internal static unsafe void ViewOnCommand172 (calbeto.TeddyView* b)
    {
        TeddyDll_HandleCommandMessageWnd(*(int*) ((nint)b + 204), *(int*) ((nint)b + 32), 172u, 0);
        return;
    }

    internal static unsafe void ViewOnCommand61 (calbeto.TeddyView* b)
    {
        TeddyDll_HandleCommandMessageWnd(*(int*) ((nint)b + 204), *(int*) ((nint)b + 32), 61u, 0);
        return;
    }

    internal static unsafe void ViewOnCommand159 (calbeto.TeddyView* b)
    {
        TeddyDll_HandleCommandMessageWnd(*(int*) ((nint)b + 204), *(int*) ((nint)b + 32), 159u, 0);
        return;
    }

    internal static unsafe void ViewOnCommand181 (calbeto.TeddyView* b)
    {
        TeddyDll_HandleCommandMessageWnd(*(int*) ((nint)b + 204), *(int*) ((nint)b + 32), 181u, 0);
        return;
    }

    internal static unsafe void ViewOnCommand182 (calbeto.TeddyView* b)
    {
        TeddyDll_HandleCommandMessageWnd(*(int*) ((nint)b + 204), *(int*) ((nint)b + 32), 182u, 0);
        return;
    }

    internal static unsafe void ViewOnCommand161 (calbeto.TeddyView* b)
    {
        TeddyDll_HandleCommandMessageWnd(*(int*) ((nint)b + 204), *(int*) ((nint)b + 32), 161u, 0);
        return;
    }

    /// <summary>
    /// Commands 15, 73 and 152 have their check states cached at offsets 260, 264 and 256, but
    /// these forwarders leave those fields alone. The fields change only when
    /// ViewUpdateCommandStates next runs, for example on focus or after command 50.
    /// </summary>
    internal static unsafe void ViewOnCommand15 (calbeto.TeddyView* b)
    {
        TeddyDll_HandleCommandMessageWnd(*(int*) ((nint)b + 204), *(int*) ((nint)b + 32), 15u, 0);
        return;
    }

    internal static unsafe void ViewOnCommand73 (calbeto.TeddyView* b)
    {
        TeddyDll_HandleCommandMessageWnd(*(int*) ((nint)b + 204), *(int*) ((nint)b + 32), 73u, 0);
        return;
    }

    internal static unsafe void ViewOnCommand152 (calbeto.TeddyView* b)
    {
        TeddyDll_HandleCommandMessageWnd(*(int*) ((nint)b + 204), *(int*) ((nint)b + 32), 152u, 0);
        return;
    }
}
