/*
 * Low-level helpers that work on native structures through raw pointers and 32-bit fields at fixed
 * byte offsets, treating pointers as 4 bytes wide. They cover a string replace routine,
 * pointer-array copy and fill, bounds-checked array accessors, pointer-vector size and growth
 * arithmetic, smart-pointer get and assign, and deleting destructors that free memory only when
 * flag bit 0 is set. The print adapter keeps a pointer to its implementation object at byte offset
 * 80 and forwards page breaks, the band ancestor check and report parameters to it. The
 * implementation in turn reaches the FastReport report and engine through daj on its field at
 * offset 8.
 */
using System;
using System.Collections;
using System.Collections.Generic;

internal unsafe partial class Module1
{
    /// <summary>
    /// Replaces _N0 characters of self starting at _Off with _Count characters of _Right starting
    /// at _Roff. The length of self is read as an int at byte offset 16, and characters are 2 bytes
    /// wide. The string is returned so calls can be chained.
    /// </summary>
    internal static std.fc* dgq(std.fc* self, uint _Off, uint _N0, std.fc* _Right, uint _Roff, uint _Count)
    {
        // Offsets that lie past either string's current length are handed to dcx before any count
        // is clamped or any data is moved.
        if ((uint)(*(int*)((nint)self + 16)) < _Off || dae(_Right) < _Roff)
        {
            dcx(self);
        }
        // Clamps the replaced span to what lies after _Off. Example: length 10, _Off 7 and _N0 5
        // give _N0 = 3.
        if ((uint)(*(int*)((nint)self + 16) - (int)_Off) < _N0)
        {
            _N0 = (uint)(*(int*)((nint)self + 16)) - _Off;
        }
        uint tailLength, newLength;
        // Clamps the inserted count to what _Right holds after _Roff. Example: dae(_Right) = 8,
        // _Roff 5 and _Count 10 give _Count = 3.
        uint available = dae(_Right) - _Roff;
        if (available < _Count)
        {
            _Count = available;
        }
        // This check sends the case to dcw when length − _N0 + _Count would not fit in a uint, so
        // the additions below cannot wrap.
        if (uint.MaxValue - _Count <= (uint)(*(int*)((nint)self + 16) - (int)_N0))
        {
            dcw(self);
        }
        // tailLength counts the characters after the replaced span. Example: length 10, _Off 2,
        // _N0 3 and _Count 4 give tailLength 5 and newLength 11.
        tailLength = (uint)(*(int*)((nint)self + 16)) - _N0 - _Off;
        newLength = (uint)(*(int*)((nint)self + 16)) + _Count - _N0;
        // dcv is called only when the result is longer than the current length. A shrinking or
        // equal-size replace works in the existing buffer.
        if ((uint)(*(int*)((nint)self + 16)) < newLength)
        {
            dcv(self, newLength, false);
        }
        // With a separate source, the tail is first shifted to _Off + _Count and only then is the
        // gap filled. Doing it the other way round while growing would overwrite the start of the
        // tail before it moves.
        if (self != _Right)
        {
            cyv((char*)((nint)dbu((std.il*)self) + (int)(_Off * 2u) + (int)(_Count * 2u)), (char*)((nint)dbu((std.il*)self) + (int)(_Off * 2u) + (int)(_N0 * 2u)), tailLength);
            cyu((char*)((nint)dbu((std.il*)self) + (int)(_Off * 2u)), (char*)((nint)ess((std.il*)_Right) + (int)(_Roff * 2u)), _Count);
        }
        else if (_Count <= _N0)
        {
            // The replace does not grow here, and the source lies inside self. The source is
            // copied before the tail shifts left, because that shift would move source characters
            // that lie after the span.
            cyv((char*)((nint)dbu((std.il*)self) + (int)(_Off * 2u)), (char*)((nint)dbu((std.il*)self) + (int)(_Roff * 2u)), _Count);
            cyv((char*)((nint)dbu((std.il*)self) + (int)(_Off * 2u) + (int)(_Count * 2u)), (char*)((nint)dbu((std.il*)self) + (int)(_Off * 2u) + (int)(_N0 * 2u)), tailLength);
        }
        else if (_Roff <= _Off)
        {
            // The source starts at or before _Off, so shifting the tail to the right does not move
            // its starting characters. The tail moves first and the source is copied after.
            cyv((char*)((nint)dbu((std.il*)self) + (int)(_Off * 2u) + (int)(_Count * 2u)), (char*)((nint)dbu((std.il*)self) + (int)(_Off * 2u) + (int)(_N0 * 2u)), tailLength);
            cyv((char*)((nint)dbu((std.il*)self) + (int)(_Off * 2u)), (char*)((nint)dbu((std.il*)self) + (int)(_Roff * 2u)), _Count);
        }
        else if (_Off + _N0 <= _Roff)
        {
            // The source lies wholly in the tail, so once the tail has shifted by _Count − _N0 it
            // is read from its new place. Example: _Off 2, _N0 1, _Count 3 and _Roff 5 read from
            // 7.
            cyv((char*)((nint)dbu((std.il*)self) + (int)(_Off * 2u) + (int)(_Count * 2u)), (char*)((nint)dbu((std.il*)self) + (int)(_Off * 2u) + (int)(_N0 * 2u)), tailLength);
            cyv((char*)((nint)dbu((std.il*)self) + (int)(_Off * 2u)), (char*)((nint)dbu((std.il*)self) + (int)((_Roff + _Count - _N0) * 2u)), _Count);
        }
        else
        {
            // The source straddles the end of the span. Its first _N0 characters are copied before
            // the tail moves. The other _Count − _N0 characters were shifted along with the tail
            // by _Count − _N0, so they are read from _Roff + _Count and written after the first
            // part at _Off + _N0.
            cyv((char*)((nint)dbu((std.il*)self) + (int)(_Off * 2u)), (char*)((nint)dbu((std.il*)self) + (int)(_Roff * 2u)), _N0);
            cyv((char*)((nint)dbu((std.il*)self) + (int)(_Off * 2u) + (int)(_Count * 2u)), (char*)((nint)dbu((std.il*)self) + (int)(_Off * 2u) + (int)(_N0 * 2u)), tailLength);
            cyv((char*)((nint)dbu((std.il*)self) + (int)(_Off * 2u) + (int)(_N0 * 2u)), (char*)((nint)dbu((std.il*)self) + (int)(_Roff * 2u) + (int)(_Count * 2u)), _Count - _N0);
        }
        // The computed newLength is handed to dcu after all moves are done.
        dcu(self, newLength);
        return self;
    }
    internal static char* dgv(std.ca* self)
    {
        return (char*)(*(int*)self);
    }
    internal static std.fc* dgy(std.fc* _Arg)
    {
        return _Arg;
    }
    internal static TAUniscribe.Attr* dha(TAUniscribe.Attr* _Arg)
    {
        return _Arg;
    }
    internal static void dhb(std.yf* _Al, TAUniscribe.Attr* _Ptr, TAUniscribe.Attr* _V0)
    {
        dhw(_Al, _Ptr, dha(_V0));
    }
    internal static void dhc(std.xy* _Al, std.fc* _Ptr, std.fc* _V0)
    {
        dhx(_Al, _Ptr, dfm(_V0));
    }
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static bool dhd(std.ig* left, std.ig* right)
    {
        return true;
    }
    internal static char** dhe(char** _Arg)
    {
        return _Arg;
    }
    internal static void dhf(std.ig* _Al, char** _Ptr, char** _V0)
    {
        dhy(_Al, _Ptr, dhe(_V0));
    }
    internal static void dhg(std.ig* _Al, char** _Ptr)
    {
        dhz(_Al, _Ptr);
    }
    internal static std.yi* dhh(std.yi* self, std.yf* allocator)
    {
        return self;
    }
    internal static std._Scalar_ptr_iterator_tag dhi(TAUniscribe.Attr** first, TAUniscribe.Attr** last)
    {
        return default(std._Scalar_ptr_iterator_tag);
    }
    /// <summary>
    /// Copies the pointer range with a single memmove and returns the slot just past the last
    /// copied pointer. The element count is the byte distance shifted right by 2. Example: _First
    /// and _Last 12 bytes apart give count 3, and the result is _Dest + 12 bytes.
    /// </summary>
    internal static TAUniscribe.Attr** dhj(TAUniscribe.Attr** _First, TAUniscribe.Attr** _Last, TAUniscribe.Attr** _Dest, std.yg* allocator, std._Scalar_ptr_iterator_tag category)
    {
        uint count = (uint)(int)((nint)_Last - (nint)_First >> 2);
        return (TAUniscribe.Attr**)((nint)memmove(_Dest, _First, count * 4u) + (int)(count * 4u));
    }
    internal static TAUniscribe.Attr** dhk(TAUniscribe.Attr** iterator)
    {
        return null;
    }
    internal static void dfx(TAUniscribe.Attr** _First, TAUniscribe.Attr** _Last, std.yg* _Al, std._Scalar_ptr_iterator_tag category)
    {
    }
    internal static std.yj* dhm(std.yj* self, std.xy* allocator)
    {
        return self;
    }
    internal static std._Scalar_ptr_iterator_tag dhn(std.fc** first, std.fc** last)
    {
        return default(std._Scalar_ptr_iterator_tag);
    }
    /// <summary>
    /// Does the same as dhj for std.fc pointer slots: one memmove of count × 4 bytes, returning the
    /// address just past the copied block.
    /// </summary>
    internal static std.fc** dho(std.fc** _First, std.fc** _Last, std.fc** _Dest, std.yh* allocator, std._Scalar_ptr_iterator_tag category)
    {
        uint count = (uint)(int)((nint)_Last - (nint)_First >> 2);
        return (std.fc**)((nint)memmove(_Dest, _First, count * 4u) + (int)(count * 4u));
    }
    internal static std.fc** dhp(std.fc** iterator)
    {
        return null;
    }
    internal static void dgb(std.fc** _First, std.fc** _Last, std.yh* _Al, std._Scalar_ptr_iterator_tag category)
    {
    }
    internal static void dhr(std.xy* _Al, std.fc** _Ptr)
    {
        dic(_Al, _Ptr);
    }
    internal static void dhs(std.xy* _Al, std.fc* _Ptr)
    {
        did(_Al, _Ptr);
    }
    internal static std._Container_proxy* dht(std._Container_proxy* _Arg)
    {
        return _Arg;
    }
    internal static void dhu(std.ys* _Al, std._Container_proxy* _Ptr, std._Container_proxy* _V0)
    {
        die(_Al, _Ptr, dht(_V0));
    }
    internal static void dhv(std.ys* _Al, std._Container_proxy* _Ptr)
    {
        dif(_Al, _Ptr);
    }
    internal static void dhz(std.ig* self, char** _Ptr)
    {
    }
    /// <summary>
    /// Writes the 4-byte value at _Val into _Count consecutive slots and returns the slot after the
    /// last one written. A zero count writes nothing and returns _Dest.
    /// </summary>
    internal static TAUniscribe.Attr** dia(TAUniscribe.Attr** _Dest, uint _Count, TAUniscribe.Attr** _Val)
    {
        while (0u < _Count)
        {
            *(int*)_Dest = *(int*)_Val;
            _Count = _Count - 1u;
            _Dest = (TAUniscribe.Attr**)((nint)_Dest + 4);
        }
        return _Dest;
    }
    internal static std.fc** dib(std.fc** _Dest, uint _Count, std.fc** _Val)
    {
        while (0u < _Count)
        {
            *(int*)_Dest = *(int*)_Val;
            _Count = _Count - 1u;
            _Dest = (std.fc**)((nint)_Dest + 4);
        }
        return _Dest;
    }
    internal static void dic(std.xy* self, std.fc** _Ptr)
    {
    }
    internal static void did(std.xy* self, std.fc* _Ptr)
    {
        dig(_Ptr, 0u);
    }
    internal static void dif(std.ys* self, std._Container_proxy* _Ptr)
    {
    }
    /// <summary>
    /// Runs czz on the object, then frees it only when flag bit 0 is set. did passes 0, so that
    /// path destroys the object but keeps its memory.
    /// </summary>
    internal static void* dig(std.fc* self, uint flags)
    {
        czz(self);
        if ((flags & 1u) != 0u)
        {
            delete(self);
        }
        return self;
    }
    internal static void Checked_memmove_s(void* _S1, uint _S1max, void* _S2, uint _N)
    {
        // Any non-zero result from memmove_s goes through AfxCrtErrorCheck.
        AfxCrtErrorCheck(memmove_s(_S1, _S1max, _S2, _N));
    }
    internal static int CStringArray_GetSize(CStringArray* self)
    {
        return *(int*)((nint)self + 8);
    }
    /// <summary>
    /// The index must satisfy 0 ≤ nIndex &lt; the count stored at offset 8, or
    /// AfxThrowInvalidArgException is called. The element address is the data pointer at offset 4
    /// plus nIndex × 4. Example: index 2 gives data + 8.
    /// </summary>
    internal static ATL.cl* dky(CStringArray* self, int nIndex)
    {
        if (nIndex < 0 || nIndex >= *(int*)((nint)self + 8))
        {
            AfxThrowInvalidArgException();
        }
        return (ATL.cl*)(*(int*)((nint)self + 4) + nIndex * 4);
    }
    internal static ATL.cl* dkz(CStringArray* self, int nIndex)
    {
        return dky(self, nIndex);
    }
    internal static CWinApp* AfxGetApp()
    {
        return (CWinApp*)(*(int*)((nint)AfxGetModuleState() + 4));
    }
    internal static HINSTANCE__* AfxGetResourceHandle()
    {
        return (HINSTANCE__*)(*(int*)((nint)AfxGetModuleState() + 12));
    }
    internal static CWaitCursor* CWaitCursor_Construct(CWaitCursor* self)
    {
        eoi((CCmdTarget*)AfxGetApp());
        return self;
    }
    internal static calbeto.FastReportsDesigner* FastReportsDesigner_Assign(calbeto.FastReportsDesigner* self, calbeto.FastReportsDesigner* other)
    {
        return self;
    }
    internal static void* FastReportsDesigner_DeletingDestruct(calbeto.FastReportsDesigner* self, uint flags)
    {
        dlu(self);
        if ((flags & 1u) != 0u)
        {
            delete(self);
        }
        return self;
    }
    internal static int dlm(calbeto.LifeTimeServiceDocument* self)
    {
        return 1;
    }
    /// <summary>
    /// InvokeShutdown on the designer instance runs before emq takes over the rest of the document
    /// teardown.
    /// </summary>
    internal static void dln(calbeto.LifeTimeServiceDocument* self)
    {
        calbeto.LaunchDesigner.Instance.InvokeShutdown();
        emq((CDocument*)self);
    }
    internal static CRuntimeClass* dlp()
    {
        return emo();
    }
    internal static int VorlagenManagerItemArray_GetSize(jv* self)
    {
        return *(int*)((nint)self + 8);
    }
    internal static calbeto.VorlagenManagerItem* dmd(jv* self, int nIndex)
    {
        return dmf(self, nIndex);
    }
    /// <summary>
    /// Removes nCount 12-byte elements starting at nIndex. The check rejects negative input, a
    /// range past the count, and sums that wrap around int, which show up as end being smaller than
    /// nIndex or nCount. Example: count 5, nIndex 1, nCount 2 give end 3 and remaining 2. Elements
    /// 1 and 2 go to cjg with flag 0, the 24 bytes of elements 3 and 4 move down to index 1, and
    /// the count becomes 3.
    /// </summary>
    internal static void VorlagenManagerItemArray_RemoveAt(jv* self, int nIndex, int nCount)
    {
        int end = nIndex + nCount;
        if (nIndex < 0 || nCount < 0 || end > *(int*)((nint)self + 8) || end < nIndex || end < nCount)
        {
            AfxThrowInvalidArgException();
        }
        int remaining = *(int*)((nint)self + 8) - end;
        int index = 0;
        while (index < nCount)
        {
            cjg(*(int*)((nint)self + 4) + nIndex * 12 + index * 12, 0u);
            index = index + 1;
        }
        if (remaining != 0)
        {
            Checked_memmove_s((void*)(*(int*)((nint)self + 4) + nIndex * 12), (uint)(remaining * 12), (void*)(*(int*)((nint)self + 4) + end * 12), (uint)(remaining * 12));
        }
        *(int*)((nint)self + 8) = *(int*)((nint)self + 8) - nCount;
    }
    /// <summary>
    /// Uses the same bounds rule as the removal above. A valid index yields the data pointer at
    /// offset 4 plus nIndex × 12.
    /// </summary>
    internal static calbeto.VorlagenManagerItem* dmf(jv* self, int nIndex)
    {
        if (nIndex >= 0 && nIndex < *(int*)((nint)self + 8))
        {
            return (calbeto.VorlagenManagerItem*)(*(int*)((nint)self + 4) + nIndex * 12);
        }
        else
        {
            AfxThrowInvalidArgException();
        }
        return null;
    }
    internal static void dmg(void* p)
    {
        free(p);
    }
    internal static uint dmh()
    {
        return 3u;
    }
    internal static char* T2OLE_EX(char* lp, uint codePage)
    {
        return lp;
    }
    /// <summary>
    /// Sets the stored double to 0.0 and the status int at offset 8 to 0.
    /// </summary>
    internal static ATL.COleDateTime* COleDateTime_Construct(ATL.COleDateTime* self)
    {
        *(double*)self = 0.0;
        *(int*)((nint)self + 8) = 0;
        return self;
    }
    internal static ATL.COleDateTime.DateTimeStatus COleDateTime_GetStatus(ATL.COleDateTime* self)
    {
        return (ATL.COleDateTime.DateTimeStatus)(*(int*)((nint)self + 8));
    }
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static bool COleDateTime_GetAsSystemTime(ATL.COleDateTime* self, _SYSTEMTIME* sysTime)
    {
        int converted;
        if (COleDateTime_GetStatus(self) == 0 && VariantTimeToSystemTime(*(double*)self, sysTime) != 0)
        {
            converted = 1;
        }
        else
        {
            converted = 0;
        }
        return converted != 0;
    }
    internal static void* FastReportsPrintAdapter_DeletingDestruct(calbeto.FastReportsPrintAdapter* self, uint flags)
    {
        doc(self);
        if ((flags & 1u) != 0u)
        {
            delete(self);
        }
        return self;
    }
    internal static void doe(calbeto.FastReportsPrintAdapter* self)
    {
        dtt((calbeto.FastReportsPrintAdapterImpl*)(*(int*)((nint)self + 80)));
    }
    internal static void dof(calbeto.FastReportsPrintAdapter* self)
    {
    }
    internal static void dog(calbeto.FastReportsPrintAdapter* self, int nAbstand)
    {
    }
    internal static int doh(calbeto.FastReportsPrintAdapter* self, int nAbfolge)
    {
        return 0;
    }
    internal static void doi(calbeto.FastReportsPrintAdapter* self)
    {
    }
    /// <summary>
    /// The byte at offset 101 acts as a pending flag: a set flag starts one new page through the
    /// implementation, and the flag is always cleared. Repeated calls therefore start at most one
    /// page until something sets the byte again. bInclLeerseite is not read.
    /// </summary>
    internal static void doj(calbeto.FastReportsPrintAdapter* self, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool bInclLeerseite)
    {
        if (*(byte*)((nint)self + 101) != 0)
        {
            FastReportsPrintAdapterImpl_StartNewPage((calbeto.FastReportsPrintAdapterImpl*)(*(int*)((nint)self + 80)));
        }
        *(sbyte*)((nint)self + 101) = 0;
    }
    internal static void dok(calbeto.FastReportsPrintAdapter* self, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool bInclLeerseite)
    {
        if (*(byte*)((nint)self + 101) != 0)
        {
            FastReportsPrintAdapterImpl_StartNewPage((calbeto.FastReportsPrintAdapterImpl*)(*(int*)((nint)self + 80)));
        }
        *(sbyte*)((nint)self + 101) = 0;
    }
    internal static void dol(calbeto.FastReportsPrintAdapter* self, int value)
    {
    }
    internal static void doo(calbeto.FastReportsPrintAdapter* self, calbeto.DruckAdapter* pSourceAdapter)
    {
    }
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static bool dop(calbeto.FastReportsPrintAdapter* self)
    {
        return dtv((calbeto.FastReportsPrintAdapterImpl*)(*(int*)((nint)self + 80)));
    }
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static bool doq(calbeto.FastReportsPrintAdapter* self)
    {
        return true;
    }
    internal static void dos(calbeto.FastReportsPrintAdapter* self)
    {
    }
    /// <summary>
    /// The print block smart pointer is only destroyed, and pszHeaderID is not used.
    /// </summary>
    internal static void dou(calbeto.FastReportsPrintAdapter* self, char* pszHeaderID, calbeto.ue* pPrintBlock)
    {
        CPrintBlockPtr_Destruct(pPrintBlock);
    }
    internal static void dov(calbeto.FastReportsPrintAdapter* self, char* pszHeaderID, calbeto.ue* pPrintBlock)
    {
        CPrintBlockPtr_Destruct(pPrintBlock);
    }
    internal static void dow(calbeto.FastReportsPrintAdapter* self, char* pszZoneID, char* pszChapterID, char* pszTextID, char* pszPageNrID)
    {
    }
    internal static void dox(calbeto.FastReportsPrintAdapter* self, int nPos)
    {
    }
    internal static int doy(calbeto.FastReportsPrintAdapter* self, calbeto.CPrintBlock* pPrintBlock, ATL.cl* strEquivalentName)
    {
        return 0;
    }
    internal static int dpb(calbeto.FastReportsPrintAdapter* self)
    {
        return 7;
    }
    internal static void dpc(calbeto.FastReportsPrintAdapter* self, calbeto.CPrintDocument* pDruckDokument)
    {
    }
    internal static void dpe(calbeto.FastReportsPrintAdapter* self, calbeto.CPrintDocument* pDruckDokument, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool bDruckVorschau, int nAnzDocs)
    {
    }
    /// <summary>
    /// Converts both native strings to managed strings before forwarding them to the
    /// implementation. pPrintDocument is not used.
    /// </summary>
    internal static void FastReportsPrintAdapter_SetParameter(calbeto.FastReportsPrintAdapter* self, char* pszName, char* pszValue, calbeto.CPrintDocument* pPrintDocument)
    {
        FastReportsPrintAdapterImpl_SetParameter((calbeto.FastReportsPrintAdapterImpl*)(*(int*)((nint)self + 80)), new string(pszName), new string(pszValue));
    }
    internal static ATL._ATL_SAFE_ALLOCA_IMPL.fg* dpg(ATL._ATL_SAFE_ALLOCA_IMPL.fg* self)
    {
        *(int*)self = 0;
        return self;
    }
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static bool CString_NotEquals(ATL.cl* str1, ATL.cl* str2)
    {
        int differs;
        if (eko(str1, eio((ATL.fo*)str2)) != 0)
        {
            differs = 1;
        }
        else
        {
            differs = 0;
        }
        return differs != 0;
    }
    internal static void dpl(std.xa* self)
    {
        dpo(self);
    }
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static bool CPrintBlockPtrVector_Inside(std.xa* self, calbeto.ue* _Ptr)
    {
        int inside;
        if (!((nuint)_Ptr >= (uint)(*(int*)((nint)self + 4))) && !((uint)(*(int*)self) > (nuint)_Ptr))
        {
            inside = 1;
        }
        else
        {
            inside = 0;
        }
        return inside != 0;
    }
    /// <summary>
    /// Does nothing when the free slots after the end already hold _Count. Otherwise dpz is reached
    /// if size + _Count would go past dpv, and then dpy is given the capacity chosen by dpx.
    /// </summary>
    internal static void dpn(std.xa* self, uint _Count)
    {
        if (dpt(self) < _Count)
        {
            if (dpv(self) - CPrintBlockPtrVector_Size(self) < _Count)
            {
                dpz(self);
            }
            dpy(self, dpx(self, CPrintBlockPtrVector_Size(self) + _Count));
        }
    }
    internal static void dpp(std.xa* self, calbeto.ue* first, calbeto.ue* last)
    {
    }
    internal static std.adg* dpq(std.adg* self)
    {
        return self;
    }
    internal static std.adh* dpr(std.adh* self, std.adg* allocator)
    {
        dqc((std.adl*)self);
        return self;
    }
    internal static std.adi* dps(std.adh* self, std.adi* result)
    {
        dqa(result);
        return result;
    }
    /// <summary>
    /// Counts the unused 4-byte slots between the end pointer at offset 4 and the capacity end at
    /// offset 8.
    /// </summary>
    internal static uint dpt(std.xa* self)
    {
        return (uint)(*(int*)((nint)self + 8) - *(int*)((nint)self + 4) >> 2);
    }
    internal static uint CPrintBlockPtrVector_Size(std.xa* self)
    {
        return (uint)(*(int*)((nint)self + 4) - *(int*)self >> 2);
    }
    /// <summary>
    /// Grows by half the current capacity unless that would go past dpv, in which case the grown
    /// value becomes 0. Either way the request is then raised to at least _Count. Example: capacity
    /// 8 and _Count 9 give 12, and capacity 8 and _Count 20 give 20.
    /// </summary>
    internal static uint dpx(std.xa* self, uint _Count)
    {
        uint capacity = CPrintBlockPtrVector_Capacity(self);
        capacity = (uint)((dpv(self) - capacity / 2u < capacity) ? 0 : (int)(capacity + capacity / 2u));
        if (capacity < _Count)
        {
            capacity = _Count;
        }
        return capacity;
    }
    internal static std.adi* dqa(std.adi* self)
    {
        dpq((std.adg*)self);
        return self;
    }
    internal static void dqb(std.adi* self, calbeto.ue* _Ptr, uint _Count)
    {
        dqe((std.adg*)self, _Ptr, _Count);
    }
    /// <summary>
    /// Zeroes the three pointer fields at offsets 0, 4 and 8, which leaves the vector with size and
    /// capacity 0.
    /// </summary>
    internal static std.adl* dqc(std.adl* self)
    {
        *(int*)self = 0;
        *(int*)((nint)self + 4) = 0;
        *(int*)((nint)self + 8) = 0;
        return self;
    }
    internal static uint CPrintBlockPtrVector_Capacity(std.xa* self)
    {
        return (uint)(*(int*)((nint)self + 8) - *(int*)self >> 2);
    }
    internal static void dqe(std.adg* self, calbeto.ue* _Ptr, uint count)
    {
        delete(_Ptr);
    }
    internal static calbeto.ue* dqf(std.adi* self, uint _Count)
    {
        return dqh((std.adg*)self, _Count);
    }
    internal static uint dqg(std.adi* self)
    {
        return dqi((std.adg*)self);
    }
    internal static calbeto.ue* dqh(std.adg* self, uint _Count)
    {
        return dri(_Count, null);
    }
    internal static uint dqi(std.adg* _Al)
    {
        return dqj(_Al);
    }
    internal static uint dqj(std.adg* self)
    {
        return 1073741823u;
    }
    /// <summary>
    /// The stored pointer is cleared first, so cty starts from a null pointer and not from whatever
    /// was in the memory before.
    /// </summary>
    internal static calbeto.ue* CPrintBlockPtr_Construct(calbeto.ue* self, calbeto.CPrintBlock* pRefCounted)
    {
        *(int*)self = 0;
        cty(self, pRefCounted);
        return self;
    }
    internal static calbeto.CPrintBlock* dqn(calbeto.ue* self)
    {
        return (calbeto.CPrintBlock*)(*(int*)self);
    }
    internal static calbeto.CPrintBlock* dqo(calbeto.ue* self)
    {
        return (calbeto.CPrintBlock*)(*(int*)self);
    }
    internal static void dqp(calbeto.vl* self)
    {
        drp(self);
    }
    internal static calbeto.CPrintModule* CPrintModulePtr_Get(calbeto.vl* self)
    {
        return (calbeto.CPrintModule*)(*(int*)self);
    }
    internal static calbeto.CPrintDocItem* dqr(calbeto.ud* self)
    {
        return (calbeto.CPrintDocItem*)(*(int*)self);
    }
    internal static calbeto.CPrintDocItem* dqs(calbeto.ud* self)
    {
        return (calbeto.CPrintDocItem*)(*(int*)self);
    }
    internal static calbeto.uf* DruckDialogOptionenPtr_Construct(calbeto.uf* self, int nullValue)
    {
        *(int*)self = 0;
        return self;
    }
    /// <summary>
    /// Self-assignment is skipped, and only a different source's raw pointer is passed to ctp.
    /// </summary>
    internal static calbeto.uf* DruckDialogOptionenPtr_Assign(calbeto.uf* self, calbeto.uf* rSmartPtr)
    {
        if (self != rSmartPtr)
        {
            ctp(self, *(int*)rSmartPtr);
        }
        return self;
    }
    internal static calbeto.DruckDialogOptionen* DruckDialogOptionenPtr_Get(calbeto.uf* self)
    {
        return (calbeto.DruckDialogOptionen*)(*(int*)self);
    }
    internal static calbeto.ug* TeddyModulOptionenPtr_Construct(calbeto.ug* self, int nullValue)
    {
        *(int*)self = 0;
        return self;
    }
    internal static calbeto.TeddyModulOptionen* TeddyModulOptionenPtr_Get(calbeto.ug* self)
    {
        return (calbeto.TeddyModulOptionen*)(*(int*)self);
    }
    internal static calbeto.uh* CPrintInterfacePtr_Construct(calbeto.uh* self, int nullValue)
    {
        *(int*)self = 0;
        return self;
    }
    internal static calbeto.uh* dqx(calbeto.uh* self, calbeto.CPrintInterface* pRefCounted)
    {
        cuo(self, pRefCounted);
        return self;
    }
    internal static calbeto.CPrintInterface* CPrintInterfacePtr_Get(calbeto.uh* self)
    {
        return (calbeto.CPrintInterface*)(*(int*)self);
    }
    internal static calbeto.HeaderBlock* HeaderBlockPtr_Get(calbeto.vm* self)
    {
        return (calbeto.HeaderBlock*)(*(int*)self);
    }
    internal static calbeto.ue* dra(calbeto.ue* _Val)
    {
        return _Val;
    }
    internal static calbeto.ue* drb(calbeto.ue* _Arg)
    {
        return _Arg;
    }
    internal static void drc(std.adi* self, calbeto.ue* _Ptr, calbeto.ue* _V0)
    {
        drq((std.adg*)self, _Ptr, drb(_V0));
    }
    internal static calbeto.ue* drd(calbeto.ue* _Val)
    {
        return _Val;
    }
    internal static void dre(std.adi* self, calbeto.ue* _Ptr, calbeto.ue* _V0)
    {
        drs((std.adg*)self, _Ptr, drr(_V0));
    }
    internal static void drf(std.adi* self, calbeto.ue* _Ptr, calbeto.ue* _V0)
    {
        dru((std.adg*)self, _Ptr, drt(_V0));
    }
    /// <summary>
    /// Picks the overload below by the tag from drv, and that overload destroys each element in the
    /// range.
    /// </summary>
    internal static void drg(calbeto.ue* _First, calbeto.ue* _Last, std.adi* _Al)
    {
        drg(_First, _Last, _Al, drv(_First, _Last));
    }
    internal static calbeto.ue* dri(uint _Count, calbeto.ue* hint)
    {
        void* memory = null;
        if (_Count != 0u)
        {
            if (1073741823u >= _Count)
            {
                memory = @new(_Count * 4u);
            }
            if (memory == null)
            {
                eki();
            }
        }
        return (calbeto.ue*)memory;
    }
    internal static void* CPrintBlockPtr_DeletingDestruct(calbeto.ue* self, uint flags)
    {
        CPrintBlockPtr_Destruct(self);
        if ((flags & 1u) != 0u)
        {
            delete(self);
        }
        return self;
    }
    internal static void drq(std.adg* _Al, calbeto.ue* _Ptr, calbeto.ue* _V0)
    {
        dry(_Al, _Ptr, drb(_V0));
    }
    internal static calbeto.ue* drr(calbeto.ue* _Arg)
    {
        return _Arg;
    }
    internal static void drs(std.adg* _Al, calbeto.ue* _Ptr, calbeto.ue* _V0)
    {
        drz(_Al, _Ptr, drr(_V0));
    }
    internal static calbeto.ue* drt(calbeto.ue* _Arg)
    {
        return _Arg;
    }
    internal static void dru(std.adg* _Al, calbeto.ue* _Ptr, calbeto.ue* _V0)
    {
        drx(_Al, _Ptr, drt(_V0));
    }
    internal static std._Nonscalar_ptr_iterator_tag drv(calbeto.ue* first, calbeto.ue* last)
    {
        return default(std._Nonscalar_ptr_iterator_tag);
    }
    /// <summary>
    /// Walks the range in 4-byte steps. Each element goes through dsa to
    /// CPrintBlockPtr_DeletingDestruct with flag 0, so it is destroyed in place but its memory is
    /// not freed.
    /// </summary>
    internal static void drg(calbeto.ue* _First, calbeto.ue* _Last, std.adi* _Al, std._Nonscalar_ptr_iterator_tag category)
    {
        while (_First != _Last)
        {
            dsa(_Al, _First);
            _First = (calbeto.ue*)((nint)_First + 4);
        }
    }
    internal static calbeto.ue* drw(calbeto.ue* _First, calbeto.ue* _Last, calbeto.ue* _Dest, std.adi* _Al)
    {
        std._Nonscalar_ptr_iterator_tag category = drv(_First, _Dest);
        return dsc(_First, _Last, _Dest, _Al, dsb(_First), category);
    }
    internal static void dsa(std.adi* self, calbeto.ue* _Ptr)
    {
        dsd((std.adg*)self, _Ptr);
    }
    internal static calbeto.ue* dsb(calbeto.ue* iterator)
    {
        return null;
    }
    internal static void dsd(std.adg* _Al, calbeto.ue* _Ptr)
    {
        dse(_Al, _Ptr);
    }
    internal static void dse(std.adg* self, calbeto.ue* _Ptr)
    {
        CPrintBlockPtr_DeletingDestruct(_Ptr, 0u);
    }
    internal static int CStringArray_GetCount(CStringArray* self)
    {
        return *(int*)((nint)self + 8);
    }
    internal static void dtt(calbeto.FastReportsPrintAdapterImpl* self)
    {
    }
    /// <summary>
    /// Clears the Child of the current report page's header band, if that page has one, and then
    /// has the engine start a new page. With no header, only the page break happens.
    /// </summary>
    internal static void FastReportsPrintAdapterImpl_StartNewPage(calbeto.FastReportsPrintAdapterImpl* self)
    {
        FastReport.BandBase pageHeader = daj((fe*)((nint)self + 8)).Engine.ReportPage.PageHeader;
        if (pageHeader != null)
        {
            pageHeader.Child = null;
        }
        daj((fe*)((nint)self + 8)).Engine.StartNewPage();
    }
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static bool dtv(calbeto.FastReportsPrintAdapterImpl* self)
    {
        IEnumerator enumerator = null;
        FastReport.PageBase page = null;
        enumerator = null;
        IDisposable disposable;
        bool allAncestors = true;
        FastReport.BandBase band = null;
        page = daj((fe*)((nint)self + 8)).Page;
        if (page != null)
        {
            enumerator = page.ChildObjects.GetEnumerator();
            try
            {
                while (enumerator.MoveNext())
                {
                    band = (FastReport.BandBase)enumerator.Current;
                    if (!band.IsAncestor)
                    {
                        allAncestors = false;
                        break;
                    }
                }
            }
            finally
            {
                // The enumerator is disposed if it implements IDisposable, whether the loop ends
                // normally, breaks early or throws.
                disposable = enumerator as IDisposable;
                if (disposable != null)
                {
                    disposable.Dispose();
                }
            }
        }
        return allAncestors;
    }
    internal static void FastReportsPrintAdapterImpl_SetParameter(calbeto.FastReportsPrintAdapterImpl* self, string key, string value)
    {
        // The value is assigned through the indexer of whatever dut returns for the field at
        // offset 16.
        dut((aev*)((nint)self + 16))[key] = value;
    }
    internal static void FastReportsPrintAdapterImpl_SetInitialPageNumber(calbeto.FastReportsPrintAdapterImpl* self, int firstPage)
    {
        // The first page number is written straight into InitialPageNumber on the report object
        // that daj returns for the field at offset 8.
        daj((fe*)((nint)self + 8)).InitialPageNumber = firstPage;
    }
}
