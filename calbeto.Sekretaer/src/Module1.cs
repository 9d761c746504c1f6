internal unsafe partial class Module1
{
    /* Module aboutbox */
    internal static void CAboutBox_DoDataExchange(calbeto.CAboutBox* b, CDataExchange* pDX)
    {
        // Binds four fields of the dialog, counted in 4-byte ints from the object start: controls
        // at offsets 40 and 69, and strings at 99 and 100. The base exchange through CWnd_DoDataExchange has an
        // empty body, so it contributes nothing.
        CWnd_DoDataExchange((CWnd*)b, pDX);
        DDX_Control(pDX, 57149, (CWnd*)((int*)b + 40));
        DDX_Control(pDX, 57150, (CWnd*)((int*)b + 69));
        DDX_Text(pDX, 55004, (ATL.ao*)((int*)b + 99));
        DDX_Text(pDX, 55002, (ATL.ao*)((int*)b + 100));
    }
    internal static AFX_MSGMAP* CAboutBox_GetMessageMap(calbeto.CAboutBox* b)
    {
        return cao();
    }

    /* Module class CDialog */
    internal static int CDialog_Create(CDialog* b, uint nIDTemplate, CWnd* pParentWnd)
    {
        return CDialog_Create(b, (ushort)nIDTemplate, pParentWnd);
    }

    /* Module class CBitmap */
    internal static HBITMAP__* CBitmap_GetSafeHandle(CBitmap* b)
    {
        // A null object gives a null handle. Otherwise the handle is the int stored just after the
        // object's first int.
        if (b == null)
            return null;
        return (HBITMAP__*)*((int*)b + 1);
    }
    internal static int SendMessage(HWND__* hWnd, uint Msg, uint wParam, int lParam)
    {
        return SendMessageW(hWnd, Msg, wParam, lParam);
    }
    internal static HBITMAP__* CStatic_SetBitmap(CStatic* b, HBITMAP__* hBitmap)
    {
        // The window handle of every CWnd wrapper here is read from int offset 8. The bitmap goes
        // in lParam, and the returned value is cast back to a bitmap handle.
        return (HBITMAP__*)SendMessage((HWND__*)*((int*)b + 8), 370u, 0u, (int)hBitmap);
    }
    internal static int CBitmap_LoadBitmap(CBitmap* b, uint nIDResource)
    {
        // nIDResource is cut to 16 bits for both the resource lookup (type 2) and the load, so IDs
        // above 65535 lose their high bits. The loaded handle is passed to dri together with the
        // bitmap object.
        return dri((CGdiObject*)b, (void*)LoadBitmapW(AfxFindResourceHandle((ushort)nIDResource, 2), (ushort)nIDResource));
    }

    /* Module class CWnd */
    internal static void CWnd_DoDataExchange(CWnd* b, CDataExchange* pDX)
    {
    }

    /// <summary>
    /// Both enable wrappers work on the handle at int offset 8. They differ only in the 0 or 1
    /// flag.
    /// </summary>
    internal static void caw(CWnd* b)
    {
        EnableWindow((HWND__*)*((int*)b + 8), 0);
    }
    internal static void cax(CWnd* b)
    {
        EnableWindow((HWND__*)*((int*)b + 8), 1);
    }
    internal static CObject* caz(CObject* b)
    {
        return b;
    }
    internal static void cbc(CObject* b)
    {
    }
    internal static void cbf(void* p)
    {
        delete(p);
    }
    internal static void CObject_Serialize(CObject* b, CArchive* ar)
    {
    }
    internal static void cbi(CObject* b)
    {
    }
    internal static void CObject_Dump(CObject* b, CDumpContext* dc)
    {
    }
    internal static bool CSekretaerDoc_GetOpenedFlag(calbeto.CSekretaerDoc* b)
    {
        // Reads one byte at byte offset 216 of the document object. Any nonzero value counts as
        // true.
        return *((byte*)b + 216) != 0;
    }
    internal static CRuntimeClass* cbn()
    {
        return dst();
    }
    internal static AFX_MSGMAP* CChildFrame_GetMessageMap(calbeto.CChildFrame* b)
    {
        return cbr();
    }
    internal static int CChildFrame_PreCreateWindow(calbeto.CChildFrame* b, tagCREATESTRUCTW* cs)
    {
        return dsr((CMDIChildWndEx*)b, cs);
    }

    /// <summary>
    /// bShow and nStatus are dropped here and again in CWnd_OnShowWindow, which only calls dsk.
    /// </summary>
    internal static void CChildFrame_OnShowWindow(calbeto.CChildFrame* b, int bShow, uint nStatus)
    {
        CWnd_OnShowWindow((CWnd*)b, bShow, nStatus);
    }
    internal static void cby(calbeto.CChildFrame* b)
    {
        dsj((CMDIChildWndEx*)b);
    }
    internal static HBITMAP__* CMDIChildWndEx_OnGetIconicLivePreviewBitmap(CMDIChildWndEx* b, int bIsMDIChildActive, CPoint* ptLocation)
    {
        return null;
    }
    internal static HBITMAP__* CMDIChildWndEx_OnGetIconicThumbnail(CMDIChildWndEx* b, int nWidth, int nHeight)
    {
        return null;
    }
    internal static int ccc(CMDIChildWndEx* b)
    {
        return 1;
    }
    internal static int ccd(CMDIChildWndEx* b)
    {
        return 0;
    }
    internal static int cce(CMDIChildWndEx* b)
    {
        return 1;
    }
    /// <summary>
    /// Tests bit 28 (value 268435456) of the value returned by dsg and turns it into 1 or 0.
    /// </summary>
    internal static int ccf(CMDIChildWndEx* b)
    {
        if ((dsg((CWnd*)b) & 268435456u) != 0u)
            return 1;
        return 0;
    }
    internal static int ccg(CMDIChildWndEx* b, CMFCToolBarButton* A_0, ATL.ao* A_1)
    {
        return 0;
    }
    internal static void CWnd_OnShowWindow(CWnd* b, int bShow, uint nStatus)
    {
        dsk(b);
    }
    internal static CWinApp* AfxGetApp()
    {
        // The application pointer is the second int of the module state structure.
        return (CWinApp*)*((int*)AfxGetModuleState() + 1);
    }
    internal static CDocument* CView_GetDocument(CView* b)
    {
        // The view's document pointer is stored at int offset 29 of the view object.
        return (CDocument*)*((int*)b + 29);
    }

    internal static void* ccj(uint nSize)
    {
        return @new(nSize);
    }
    internal static void CFormatDlg_DoDataExchange(calbeto.CFormatDlg* b, CDataExchange* pDX)
    {
        // Binds the strings at offsets 37 and 38 to controls 55007 and 55008. The int at offset
        // 39, set by ccr and ccs, is not exchanged here.
        CWnd_DoDataExchange((CWnd*)b, pDX);
        DDX_Text(pDX, 55007, (ATL.ao*)((int*)b + 37));
        DDX_Text(pDX, 55008, (ATL.ao*)((int*)b + 38));
    }
    internal static AFX_MSGMAP* CFormatDlg_GetMessageMap(calbeto.CFormatDlg* b)
    {
        return ccp();
    }
    internal static void ccq(calbeto.CFormatDlg* b)
    {
    }
    /// <summary>
    /// Stores 1 before ending the dialog through dsu, while ccs stores 0. A caller can read offset
    /// 39 afterwards to tell which of the two handlers closed it.
    /// </summary>
    internal static void ccr(calbeto.CFormatDlg* b)
    {
        *((int*)b + 39) = 1;
        dsu((CDialog*)b);
    }
    internal static void ccs(calbeto.CFormatDlg* b)
    {
        *((int*)b + 39) = 0;
        dsu((CDialog*)b);
    }
    internal static void CManagerDlg_DoDataExchange(calbeto.CManagerDlg* b, CDataExchange* pDX)
    {
        // Offset 95 receives a check state through DDX_Check rather than a control binding.
        CWnd_DoDataExchange((CWnd*)b, pDX);
        DDX_Control(pDX, 55024, (CWnd*)((int*)b + 37));
        DDX_Control(pDX, 55013, (CWnd*)((int*)b + 66));
        DDX_Check(pDX, 55023, (int*)b + 95);
    }
    internal static AFX_MSGMAP* CManagerDlg_GetMessageMap(calbeto.CManagerDlg* b)
    {
        return ccy();
    }
    internal static void CManagerDlg_OnActivate(calbeto.CManagerDlg* b, uint nState, CWnd* pWndOther, int bMinimized)
    {
        // dsk runs first through CWnd_OnActivate; the pending-work check follows it.
        CWnd_OnActivate((CWnd*)b, nState, pWndOther, bMinimized);
        if (nState == 1u || nState == 2u)
        {
            // The flag at offset 107 is cleared before the work is started, so it runs once per
            // setting even if further activations arrive. When bPost is 0 it calls cde directly,
            // which returns 0 and does nothing; otherwise it posts message 1034 to its own window,
            // so the handling happens after this message returns.
            if (*((int*)b + 107) == 1)
            {
                *((int*)b + 107) = 0;
                if (bPost == 0)
                    cde(b, 0, 0);
                else
                    CWnd_PostMessage((CWnd*)b, 1034, 0, 0);
            }
        }
    }
    internal static void cdd(calbeto.CManagerDlg* b)
    {
        // The timer with ID 11 is killed only if the int at offset 105 is nonzero. The pointer at
        // offset 106 is deleted only if set, and is then zeroed so a repeated call cannot free it
        // twice.
        dsv((CWnd*)b);
        if (*((int*)b + 105) != 0)
            CWnd_KillTimer((CWnd*)b, 11);
        if (*((int*)b + 106) != 0)
            delete((void*)*((int*)b + 106));
        *((int*)b + 106) = 0;
    }
    internal static int cde(calbeto.CManagerDlg* b, uint A_0, int A_1)
    {
        return 0;
    }
    internal static int CWnd_KillTimer(CWnd* b, uint nIDEvent)
    {
        return KillTimer((HWND__*)*((int*)b + 8), nIDEvent);
    }
    internal static int CWnd_PostMessage(CWnd* b, uint message, uint wParam, int lParam)
    {
        return PostMessageW((HWND__*)*((int*)b + 8), message, wParam, lParam);
    }
    internal static void CWnd_OnActivate(CWnd* b, uint nState, CWnd* pWndOther, int bMinimized)
    {
        dsk(b);
    }
    internal static void CNamenDlg_DoDataExchange(calbeto.CNamenDlg* b, CDataExchange* pDX)
    {
        CWnd_DoDataExchange((CWnd*)b, pDX);
        DDX_Control(pDX, 55015, (CWnd*)((int*)b + 43));
        DDX_Control(pDX, 55012, (CWnd*)((int*)b + 72));
        // The first int of CDataExchange is the direction flag. Nonzero copies from the list box
        // at offset 43 into the string array at offset 38; zero copies from the array into the
        // list.
        if (*(int*)pDX != 0)
        {
            // The array is resized to the list's item count, so each slot i can be passed to dtm
            // together with list index i. A zero or negative count clears the array through CStringArray_RemoveAll,
            // and the loop then does not run.
            var items = CListBox_GetCount((CListBox*)((int*)b + 43));
            if (items > 0)
            {
                dtn((CStringArray*)((int*)b + 38), items, -1);
            }
            else
            {
                CStringArray_RemoveAll((CStringArray*)((int*)b + 38));
            }
            for (int i = 0; i < items; ++i)
            {
                dtm((CListBox*)((int*)b + 43), i, ceg((CStringArray*)((int*)b + 38), i));
            }
        }
        else
        {
            // Each array string is added in array order through CListBox_AddString. The list is not emptied
            // first, so strings already present stay in it.
            for (int i = 0; i < CStringArray_GetSize((CStringArray*)((int*)b + 38)); ++i)
            {
                CListBox_AddString((CListBox*)((int*)b + 43), dsa((ATL.br*)ceg((CStringArray*)((int*)b + 38), i)));
            }
        }
    }
    internal static AFX_MSGMAP* CNamenDlg_GetMessageMap(calbeto.CNamenDlg* b)
    {
        return cdq();
    }
    internal static int CNamenDlg_PreTranslateMessage(calbeto.CNamenDlg* b, tagMSG* pMsg)
    {
        // Only messages 256 and 257 are inspected. The window handle of a control member is read
        // at its offset plus 8.
        if (pMsg->message == 256 || pMsg->message == 257)
        {
            // wParam 13 on the control at offset 72 (ID 55012) triggers cdt, and wParam 46 on the
            // list at offset 43 (ID 55015) triggers cdu. Only message 256 acts, but both 256 and
            // 257 return 1 so the default handling through dtl is skipped for them.
            if (pMsg->hwnd == (HWND__*)*((int*)b + 72 + 8) && pMsg->wParam == 13)
            {
                if (pMsg->message == 256)
                    cdt(b);
                return 1;
            }
            else if (pMsg->hwnd == (HWND__*)*((int*)b + 43 + 8) && pMsg->wParam == 46)
            {
                if (pMsg->message == 256)
                    cdu(b);
                return 1;
            }
        }
        return dtl((CDialog*)b, pMsg);
    }
    internal static void cdw(calbeto.CNamenDlg* b)
    {
        // With index -1 and 0 the message is applied to all items. CListBox_SetSel sends bSelect as wParam and
        // nIndex as lParam, the reverse of its parameter order.
        CListBox_SetSel((CListBox*)((int*)b + 43), -1, 0);
    }
    internal static int CListBox_FindString(CListBox* b, int nStartAfter, char* lpszItem)
    {
        // Pointer arguments are cast to int for lParam, so these wrappers assume 32-bit pointers.
        return SendMessage((HWND__*)*((int*)b + 8), 399u, (uint)nStartAfter, (int)lpszItem);
    }
    internal static int CListBox_SetSel(CListBox* b, int nIndex, int bSelect)
    {
        return SendMessage((HWND__*)*((int*)b + 8), 389u, (uint)bSelect, nIndex);
    }
    internal static int CListBox_DeleteString(CListBox* b, uint nIndex)
    {
        return SendMessage((HWND__*)*((int*)b + 8), 386u, nIndex, 0);
    }
    internal static int CListBox_GetSelItems(CListBox* b, int nMaxItems, int* rgIndex)
    {
        return SendMessage((HWND__*)*((int*)b + 8), 401u, (uint)nMaxItems, (int)rgIndex);
    }

    internal static int CListBox_GetSelCount(CListBox* b)
    {
        return SendMessage((HWND__*)*((int*)b + 8), 400u, 0u, 0);
    }

    internal static int CListBox_FindStringExact(CListBox* b, int nIndexStart, char* lpszFind)
    {
        return SendMessage((HWND__*)*((int*)b + 8), 418u, (uint)nIndexStart, (int)lpszFind);
    }
    internal static int CListBox_AddString(CListBox* b, char* lpszItem)
    {
        return SendMessage((HWND__*)*((int*)b + 8), 384u, 0u, (int)lpszItem);
    }
    internal static int CStringArray_GetSize(CStringArray* b)
    {
        // CStringArray keeps its element pointer at int offset 1 and its count at int offset 2.
        return *((int*)b + 2);
    }
    internal static ATL.ao* cef(CStringArray* b, int nIndex)
    {
        // Any index outside 0 to count-1 throws before an address is formed. Elements are 4-byte
        // slots, so index 2 yields the data pointer plus 8 bytes.
        if (nIndex < 0 || nIndex >= *((int*)b + 2))
            AfxThrowInvalidArgException();
        return (ATL.ao*)(*((int*)b + 1) + nIndex * 4);
    }
    internal static ATL.ao* ceg(CStringArray* b, int nIndex)
    {
        return cef(b, nIndex);
    }
    internal static void CStringArray_RemoveAll(CStringArray* b)
    {
        // Clearing is a resize to 0 with a grow-by of -1, the same call CNamenDlg_DoDataExchange uses for a positive
        // count.
        dtn(b, 0, -1);
    }
    internal static int CListBox_GetCount(CListBox* b)
    {
        return SendMessage((HWND__*)*((int*)b + 8), 395u, 0u, 0);
    }
    internal static AFX_MSGMAP* CPlatzhalterDlg_GetMessageMap(calbeto.CPlatzhalterDlg* b)
    {
        return cem();
    }
    internal static void CPlatzhalterDlg_DoDataExchange(calbeto.CPlatzhalterDlg* b, CDataExchange* pDX)
    {
        CWnd_DoDataExchange((CWnd*)b, pDX);
        // Five controls are bound at offsets 55, 91, 120, 149 and 178. ID 55019 is used twice:
        // once for the control at offset 120 and again as a check value into int 207.
        DDX_Control(pDX, 55021, (CWnd*)((int*)b + 55));
        DDX_Control(pDX, 55020, (CWnd*)((int*)b + 91));
        DDX_Control(pDX, 55019, (CWnd*)((int*)b + 120));
        DDX_Control(pDX, 55009, (CWnd*)((int*)b + 149));
        DDX_Control(pDX, 55010, (CWnd*)((int*)b + 178));
        DDX_Check(pDX, 55019, (int*)b + 207);
    }
    internal static void cez(calbeto.CPlatzhalterDlg* b)
    {
        // Reads the check state of the button at offset 120 and stores any nonzero state as
        // exactly 1 at offset 207. This is the same field CPlatzhalterDlg_DoDataExchange fills through DDX_Check. The list at
        // offset 149 is then passed to CListBox_ResetContent before cex runs.
        if (CButton_GetCheck((CButton*)((int*)b + 120)) == 0)
        {
            *((int*)b + 207) = 0;
        }
        else
        {
            *((int*)b + 207) = 1;
        }
        CListBox_ResetContent((CListBox*)((int*)b + 149));
        cex(b);
    }
    internal static int CButton_GetCheck(CButton* b)
    {
        return SendMessage((HWND__*)*((int*)b + 8), 240u, 0u, 0);
    }
    internal static bool CString_Equals(ATL.ao* str1, ATL.ao* str2)
    {
        // Equal means dug returned 0. The second string is first converted through dsa so both
        // overloads compare against a character pointer.
        if (dug(str1, dsa((ATL.br*)str2)) == 0)
        {
            return true;
        }
        return false;
    }
    internal static void CWnd_UpdateWindow(CWnd* b)
    {
        UpdateWindow((HWND__*)*((int*)b + 8));
    }
    internal static void CWnd_InvalidateRect(CWnd* b, tagRECT* lpRect, int bErase)
    {
        InvalidateRect((HWND__*)*((int*)b + 8), lpRect, bErase);
    }
    internal static void CWnd_Invalidate(CWnd* b, int bErase)
    {
        InvalidateRect((HWND__*)*((int*)b + 8), null, bErase);
    }
    internal static int CListBox_GetItemRect(CListBox* b, int nIndex, tagRECT* lpRect)
    {
        return SendMessage((HWND__*)*((int*)b + 8), 408u, (uint)nIndex, (int)lpRect);
    }
    internal static void CWnd_ValidateRect(CWnd* b, tagRECT* lpRect)
    {
        ValidateRect((HWND__*)*((int*)b + 8), lpRect);
    }
    internal static int CListBox_SetTopIndex(CListBox* b, int nIndex)
    {
        return SendMessage((HWND__*)*((int*)b + 8), 407u, (uint)nIndex, 0);
    }
    internal static int CListBox_SetItemData(CListBox* b, int nIndex, uint dwItemData)
    {
        return SendMessage((HWND__*)*((int*)b + 8), 410u, (uint)nIndex, (int)dwItemData);
    }
    internal static int CListBox_InsertString(CListBox* b, int nIndex, char* lpszItem)
    {
        return SendMessage((HWND__*)*((int*)b + 8), 385u, (uint)nIndex, (int)lpszItem);
    }
    internal static void CWnd_SetRedraw(CWnd* b, int bRedraw)
    {
        SendMessage((HWND__*)*((int*)b + 8), 11u, (uint)bRedraw, 0);
    }
    internal static int CListBox_GetTopIndex(CListBox* b)
    {
        return SendMessage((HWND__*)*((int*)b + 8), 398u, 0u, 0);
    }
    internal static int CRect_IsRectNull(CRect* b)
    {
        // Returns 1 only when all four ints of the rectangle are zero. Any nonzero edge gives 0.
        if (*(int*)b == 0 && *((int*)b + 2) == 0 && *((int*)b + 1) == 0 && *((int*)b + 3) == 0)
            return 1;
        return 0;
    }
    internal static tagRECT* cfo(CRect* b)
    {
        // CRect and tagRECT share the same layout of four ints, so the pointer is reinterpreted
        // without copying.
        return (tagRECT*)b;
    }
    internal static int CWnd_GetUpdateRect(CWnd* b, tagRECT* lpRect, int bErase)
    {
        return GetUpdateRect((HWND__*)*((int*)b + 8), lpRect, bErase);
    }
    internal static uint CListBox_GetItemData(CListBox* b, int nIndex)
    {
        return (uint)SendMessage((HWND__*)*((int*)b + 8), 409u, (uint)nIndex, 0);
    }
    internal static void CMapStringToString_SetAt(CMapStringToString* b, char* key, char* newValue)
    {
        // dty yields the value slot for the key, and drr assigns the new value into it.
        drr(dty(b, key), newValue);
    }

    internal static void CListBox_ResetContent(CListBox* b)
    {
        SendMessage((HWND__*)*((int*)b + 8), 388u, 0u, 0);
    }

    internal static void CStringArray_SetAt(CStringArray* b, int nIndex, ATL.ao* newElement)
    {
        // The index is bounds-checked through cef, so an invalid index throws instead of writing.
        drr(cef(b, nIndex), newElement);
    }
    internal static void CMapStringToPtr_SetAt(CMapStringToPtr* b, char* key, void* newValue)
    {
        *(int*)dub(b, key) = (int)newValue;
    }
    internal static ATL.ao* cfv(CStringArray* b, int nIndex)
    {
        if (nIndex < 0 || nIndex >= *((int*)b + 2))
            AfxThrowInvalidArgException();
        return (ATL.ao*)(*((int*)b + 1) + nIndex * 4);
    }
    // CString

    internal static bool CString_Equals(ATL.ao* str1, char* psz2)
    {
        if (dug(str1, psz2) == 0)
            return true;
        return false;
    }
    // CComboBox

    internal static int CComboBox_GetCurSel(CComboBox* b)
    {
        return SendMessage((HWND__*)*((int*)b + 8), 327u, 0u, 0);
    }
    internal static int CComboBox_SetCurSel(CComboBox* b, int nSelect)
    {
        return SendMessage((HWND__*)*((int*)b + 8), 334u, (uint)nSelect, 0);
    }
    internal static int CComboBox_FindStringExact(CComboBox* b, int nIndexStart, char* lpszFind)
    {
        return SendMessage((HWND__*)*((int*)b + 8), 344u, (uint)nIndexStart, (int)lpszFind);
    }
    internal static int CListBox_GetCurSel(CListBox* b)
    {
        return SendMessage((HWND__*)*((int*)b + 8), 392u, 0u, 0);
    }
    internal static int CListBox_SetCurSel(CListBox* b, int nSelect)
    {
        return SendMessage((HWND__*)*((int*)b + 8), 390u, (uint)nSelect, 0);
    }
    internal static int CComboBox_SetItemData(CComboBox* b, int nIndex, uint dwItemData)
    {
        return SendMessage((HWND__*)*((int*)b + 8), 337u, (uint)nIndex, (int)dwItemData);
    }
    internal static int CComboBox_AddString(CComboBox* b, char* lpszString)
    {
        return SendMessage((HWND__*)*((int*)b + 8), 323u, 0u, (int)lpszString);
    }
    internal static int cgd(CWnd* b, uint message, uint wParam, int lParam)
    {
        return SendMessage((HWND__*)*((int*)b + 8), message, wParam, lParam);
    }
    internal static int cge(CWnd* b, uint message, uint wParam, int lParam)
    {
        return cgd(b, message, wParam, lParam);
    }
    internal static void CWnd_GetWindowRect(CWnd* b, tagRECT* lpRect)
    {
        GetWindowRect((HWND__*)*((int*)b + 8), lpRect);
    }

    /// <summary>
    /// The four ints are left, top, right and bottom in that order. The overload below fills them
    /// from l, t, r and b.
    /// </summary>
    internal static CRect* CRect_Construct(CRect* b)
    {
        *((int*)b + 0) = 0;
        *((int*)b + 1) = 0;
        *((int*)b + 2) = 0;
        *((int*)b + 3) = 0;
        return b;
    }
    internal static CRect* CRect_Construct(CRect* h, int l, int t, int r, int b)
    {
        *((int*)h + 0) = l;
        *((int*)h + 1) = t;
        *((int*)h + 2) = r;
        *((int*)h + 3) = b;
        return h;
    }

    // Trennzeichen

    internal static AFX_MSGMAP* CTrennzeichenDlg_GetMessageMap(calbeto.CTrennzeichenDlg* b)
    {
        return cgo();
    }
    internal static int CTrennzeichenDlg_OnInitDialog(calbeto.CTrennzeichenDlg* b)
    {
        drq((CDialog*)b);
        // Sends message 197 with wParam 1 to controls 55004 and 55005 after dialog initialisation
        // through drq. A missing control yields a null handle through CWnd_GetSafeHwnd instead of a fault.
        // Returning 1 leaves focus handling to the default.
        SendMessage(CWnd_GetSafeHwnd(duj((CWnd*)b, 55004)), 197u, 1u, 0);
        SendMessage(CWnd_GetSafeHwnd(duj((CWnd*)b, 55005)), 197u, 1u, 0);
        return 1;
    }
    internal static HWND__* CWnd_GetSafeHwnd(CWnd* b)
    {
        if (b == null) 
            return null;
        return (HWND__*)*((int*)b + 8);
    }
    internal static CRuntimeClass* cgr()
    {
        return dur();
    }

    // Gauge
    internal static void CGauge_DoDataExchange(calbeto.CGauge* b, CDataExchange* pDX)
    {
        CWnd_DoDataExchange((CWnd*)b, pDX);
        // Binds the control at offset 42 as the one CGauge_OnInitDialog and CGauge_SetPos drive, binds ID 2 to the control
        // at offset 71 that chi enables or disables, and binds the status string at offset 100 to
        // control 55000.
        DDX_Control(pDX, 55001, (CWnd*)((int*)b + 42));
        DDX_Control(pDX, 2, (CWnd*)((int*)b + 71));
        DDX_Text(pDX, 55000, (ATL.ao*)((int*)b + 100));
    }
    internal static AFX_MSGMAP* CGauge_GetMessageMap(calbeto.CGauge* b)
    {
        return cgw();
    }
    internal static int CGauge_Create(calbeto.CGauge* b, CWnd* pParent)
    {
        // Creates the dialog from template 32386 and zeros the flags at offsets 40 and 41. Offset
        // 41 controls whether chb calls dta on the main window with 1 before duq.
        var h = CDialog_Create((CDialog*)b, 32386u, pParent);
        *((int*)b + 40) = 0;
        *((int*)b + 41) = 0;
        return h;
    }
    internal static int chb(calbeto.CGauge* b)
    {
        if (*((int*)b + 41) != 0)
            dta(AfxGetMainWnd(), 1);
        return duq((CWnd*)b);
    }
    internal static int CGauge_OnInitDialog(calbeto.CGauge* b)
    {
        drq((CDialog*)b);
        // The progress range is set to 0 to 100 to match the percentage CGauge_SetPos computes. CProgressCtrl_SetRange packs
        // the lower bound into the low 16 bits of lParam and the upper bound into the high 16
        // bits, so 0 and 100 give 100 << 16.
        CProgressCtrl_SetRange((CProgressCtrl*)((int*)b + 42), 0, 100);
        return 1;
    }
    internal static void CGauge_SetRange(calbeto.CGauge* b, int von, int bis)
    {
        // A range with bis not above von is ignored and the previous bounds stay.
        if (bis <= von)
            return;
        *((int*)b + 37) = von;
        *((int*)b + 38) = bis;
    }
    internal static void CGauge_SetPos(calbeto.CGauge* b, int Wert)
    {
        // The position is (Wert - von) * 100 / (bis - von). For example,
        // von 0, bis 200 and Wert 50 give 25, while von 100, bis 300 and Wert 150 give 25. A zero
        // range shows 100.
        int range = *((int*)b + 38) - *((int*)b + 37);
        CProgressCtrl_SetPos((CProgressCtrl*)((int*)b + 42), range != 0 ? (Wert - *((int*)b + 37)) * 100 / range : 100);
    }
    internal static void CGauge_SetStatus(calbeto.CGauge* b, ATL.ao* pStatus)
    {
        // A null status is ignored. Otherwise the text is copied into the field that CGauge_DoDataExchange binds to
        // control 55000, and drk is then called with 0.
        if (pStatus == null)
            return;
        drr((ATL.ao*)((int*)b + 100), pStatus);
        drk((CWnd*)b, 0);
    }
    internal static void chh(calbeto.CGauge* b)
    {
        *((int*)b + 39) = 1;
    }
    internal static void chi(calbeto.CGauge* b, int Enable)
    {
        dta((CWnd*)((int*)b + 71), Enable);
    }
    internal static int chj(calbeto.CGauge* b)
    {
        // The flag at offset 39 is read only after chg returns, so a change chg makes to it, or
        // one made through chh or chk, is what the caller sees.
        chg(b);
        return *((int*)b + 39);
    }
    internal static void chk(calbeto.CGauge* h, int b)
    {
        *((int*)h + 39) = b;
    }
    internal static int DispatchMessage(tagMSG* lpMsg)
    {
        return DispatchMessageW(lpMsg);
    }
    internal static int CProgressCtrl_SetPos(CProgressCtrl* b, int nPos)
    {
        return SendMessage((HWND__*)*((int*)b + 8), 1026u, (uint)nPos, 0);
    }
    internal static void CProgressCtrl_SetRange(CProgressCtrl* b, short nLower, short nUpper)
    {
        // Each bound is cast to ushort before packing, so a negative lower bound does not spill
        // into the high half.
        SendMessage((HWND__*)*((int*)b + 8), 1025u, 0u, (ushort)nLower | (ushort)nUpper << 16);
    }
    internal static std.exception_ptr* chp(std.exception_ptr* b, std.exception_ptr* _Rhs)
    {
        __ExceptionPtrCopy((void*)b, (void*)_Rhs);
        return b;
    }
    internal static std._Iterator_base12* chr(std._Iterator_base12* b, std._Iterator_base12* _Right)
    {
        *((int*)b + 0) = 0;
        *((int*)b + 1) = 0;
        chs(b, _Right);
        return b;
    }
    internal static void chu(std._Iterator_base12* b)
    {
    }
    internal static std.ew* chw(std.ew* b, std.ew* A_0)
    {
        return b;
    }
    internal static CRuntimeClass* chy()
    {
        return dvz();
    }
    internal static AFX_MSGMAP* CMainFrame_GetMessageMap(calbeto.CMainFrame* b)
    {
        return cic();
    }
    internal static int CMainFrame_PreCreateWindow(calbeto.CMainFrame* b, tagCREATESTRUCTW* cs)
    {
        // If dvk fails, 0 is returned and the structure is left as dvk left it. On success the
        // whole style is replaced by a fixed value, dropping any bits set before.
        if (dvk((CMDIFrameWndEx*)b, cs) == 0)
            return 0;
        cs->style = 30375936;
        return 1;
    }
    internal static int cij(calbeto.CMainFrame* b, uint wParam, int __unnamed001)
    {
        // dso is asked with null for a child frame. The message aqf is forwarded only when both
        // the child and the object from dsq exist; it goes through cge, which is a synchronous
        // SendMessage. The result is 1 in every case.
        CMDIChildWnd* h = dso((CMDIFrameWnd*)b, null);
        if (h != null && dsq((CFrameWnd*)h) != null)
            cge((CWnd*)dsq((CFrameWnd*)h), aqf, wParam, __unnamed001);
        return 1;
    }
    internal static void cik(calbeto.CMainFrame* b)
    {
        dvj((CMDIFrameWndEx*)b);
    }
    internal static void CMainFrame_WinHelp(calbeto.CMainFrame* b, uint dwData, uint nCmd)
    {
        // Only dwData is used; the frame and nCmd are ignored.
        duv(dwData);
    }
    internal static calbeto.fc* ciq(calbeto.fc* b, calbeto.fc* rSmartPtr)
    {
        *(int*)b = 0;
        cir(b, *(int*)rSmartPtr);
        return b;
    }
    internal static int CMDIFrameWndEx_OnCloseDockingPane(CMDIFrameWndEx* b, CDockablePane* A_0)
    {
        return 1;
    }
    internal static int CMDIFrameWndEx_OnCloseMiniFrame(CMDIFrameWndEx* b, CPaneFrameWnd* A_0)
    {
        return 1;
    }
    internal static int CMDIFrameWndEx_OnTearOffMenu(CMDIFrameWndEx* b, CMFCPopupMenu* A_0, CPane* A_1)
    {
        return 1;
    }
    internal static void CMDIFrameWndEx_OnDrawMenuLogo(CMDIFrameWndEx* b, CDC* A_0, CMFCPopupMenu* A_1, CRect* A_2)
    {
    }
    internal static void cix(CMDIFrameWndEx* b, CRect* A_0, CRect* A_1)
    {
    }
    internal static int CMDIFrameWndEx_OnEraseMDIClientBackground(CMDIFrameWndEx* b, CDC* A_0)
    {
        return 0;
    }
    internal static int CMDIFrameWndEx_GetToolbarButtonToolTipText(CMDIFrameWndEx* b, CMFCToolBarButton* A_0, ATL.ao* A_1)
    {
        return 0;
    }
    internal static int CMDIFrameWndEx_OnMenuButtonToolHitTest(CMDIFrameWndEx* b, CMFCToolBarButton* A_0, tagTOOLINFOW* A_1)
    {
        return 0;
    }
    internal static int CMDIFrameWndEx_OnShowCustomizePane(CMDIFrameWndEx* b, CMFCPopupMenu* pMenuPane, uint uiToolbarID)
    {
        // The frame-implementation part of the object lives at int offset 207 and is shared with
        // CMDIFrameWndEx_EnablePaneMenu through cji.
        duu((CFrameImpl*)((int*)b + 207), pMenuPane, uiToolbarID);
        return 1;
    }
    internal static int cjc(CMDIFrameWndEx* b)
    {
        return *((int*)b + 77);
    }
    internal static uint cjd(CFrameWnd* b)
    {
        return (uint)*((int*)b + 50);
    }
    internal static void* CGdiObject_GetSafeHandle(CGdiObject* b)
    {
        // Like CBitmap_GetSafeHandle, this returns null for a null object and otherwise the handle at int offset 1.
        // CWnd_RedrawWindow relies on this so that a null region passes a null region handle to RedrawWindow.
        if (b == null)
            return null;
        return (void*)*((int*)b + 1);
    }
    internal static int CWnd_RedrawWindow(CWnd* b, tagRECT* lpRectUpdate, CRgn* prgnUpdate, uint flags)
    {
        return RedrawWindow((HWND__*)*((int*)b + 8), lpRectUpdate, (HRGN__*)CGdiObject_GetSafeHandle((CGdiObject*)prgnUpdate), flags);
    }
    internal static CWaitCursor* CWaitCursor_Construct(CWaitCursor* b)
    {
        // dve is called on the application object, and the cursor object itself is returned
        // unchanged without any field being set.
        dve((CCmdTarget*)AfxGetApp());
        return b;
    }
    internal static void cji(CFrameImpl* b, uint uiViewMenuEntryID, int bViewMenuShowsToolbarsOnly)
    {
        *((int*)b + 6) = (int)uiViewMenuEntryID;
        *((int*)b + 14) = bViewMenuShowsToolbarsOnly;
    }
    internal static void CMDIFrameWndEx_EnablePaneMenu(CMDIFrameWndEx* b, int bEnable, uint uiCustomizeCmd, ATL.ao* strCustomizeLabel, uint uiViewToolbarsMenuEntryID, int bContextMenuShowsToolbarsOnly, int bViewMenuShowsToolbarsOnly)
    {
        // The customize settings go to the docking manager at int offset 83. The view-menu
        // settings go to the frame implementation at 207, and each part receives its own
        // toolbars-only flag.
        dvl((CDockingManager*)((int*)b + 83), bEnable, uiCustomizeCmd, strCustomizeLabel, bContextMenuShowsToolbarsOnly);
        cji((CFrameImpl*)((int*)b + 207), uiViewToolbarsMenuEntryID, bViewMenuShowsToolbarsOnly);
    }
    internal static void cjk(int bValue)
    {
        *cae = bValue;
    }
    internal static HICON__* CWinApp_LoadIcon(CWinApp* b, uint nIDResource)
    {
        // Same lookup as CBitmap_LoadBitmap, with resource type 14 and the ID cut to 16 bits.
        return LoadIconW(AfxFindResourceHandle((ushort)nIDResource, 14), (ushort)nIDResource);
    }
    internal static HICON__* CWnd_SetIcon(CWnd* b, HICON__* hIcon, int bBigIcon)
    {
        // bBigIcon goes in wParam and the icon in lParam. The returned value is cast back to an
        // icon handle.
        return (HICON__*)SendMessage((HWND__*)*((int*)b + 8), 128u, (uint)bBigIcon, (int)hIcon);
    }
    internal static AFX_MSGMAP* CPlatzhalter_GetMessageMap(calbeto.CPlatzhalter* b)
    {
        return cjs();
    }
    internal static void cju(calbeto.CPlatzhalter* b)
    {
        dsu((CDialog*)b);
    }
    internal static int CPlatzhalter_OnInitDialog(calbeto.CPlatzhalter* b)
    {
        drq((CDialog*)b);
        // The window pointer stored at offset 37 is turned into a handle through CWnd_GetSafeHwnd, so a null
        // pointer passes a null handle. The list at offset 43 is passed to CListBox_ResetContent, then each string
        // of the array at offset 38 is added once, in order, and dwe is called with 0 before
        // returning 1.
        TeddyDll_IsTeddyWnd(CWnd_GetSafeHwnd((CWnd*)*((int*)b + 37)));
        CListBox_ResetContent((CListBox*)((int*)b + 43));
        for (int i = 0; i < CStringArray_GetSize((CStringArray*)((int*)b + 38)); ++i)
        {
            CListBox_AddString((CListBox*)((int*)b + 43), dsa((ATL.br*)cfv((CStringArray*)((int*)b + 38), i)));
        }
        dwe((CWnd*)b, 0);
        return 1;
    }
    internal static int CStringArray_Add(CStringArray* b, ATL.ao* newElement)
    {
        // The new element is placed at the current count and that old count is returned as its
        // index. An array of 3 stores the element at index 3 and returns 3.
        int nidx = *((int*)b + 2);
        duf(b, nidx, newElement);
        return nidx;
    }
    // App

    internal static CRuntimeClass* cke()
    {
        return dxs();
    }
    internal static AFX_MSGMAP* CSekretaerApp_GetMessageMap(calbeto.CSekretaerApp* b)
    {
        return cki();
    }
}
