/*
 * Forwards editor commands from a view to an embedded text component by passing two integers read
 * from the view and a numeric command code to TeddyDll_HandleCommandMessageWnd, and reads or
 * writes per-view flags and settings at fixed byte offsets inside TeddyView. The CSekretaerView
 * handlers pass creation, update and key messages on to TeddyView or base-class helpers, and turn
 * F1 presses into a call to duv. The other methods manage raw memory by hand: pointer vectors laid
 * out as begin, end and capacity-end words, reference-counted call-stub holders that take a new
 * reference before dropping the old one, and iterator and copy helpers built on memmove. Pointers
 * are handled as four-byte ints, so each vector element takes four bytes.
 */
using System;
using System.Runtime.InteropServices;
namespace calbeto
	{
	internal unsafe partial class Module1
	{
		internal static void ViewOnCommand242(calbeto.TeddyView* b)
		{
			// Passes the value at offset 204 and the window handle at offset 32 (the same field
			// given to OpenClipboard and DrawMenuBar further down) with command code 242, and
			// always 0 as the last argument. Every forwarder in this class differs only in its
			// code number.
			TeddyDll_HandleCommandMessageWnd(*(int*)((nint)b + 204), *(int*)((nint)b + 32), 242u, 0);
		}
		internal static void csh(calbeto.TeddyView* b)
		{
			TeddyDll_HandleCommandMessageWnd(*(int*)((nint)b + 204), *(int*)((nint)b + 32), 50u, 0);
		}
		internal static void ViewOnCommand85(calbeto.TeddyView* b)
		{
			TeddyDll_HandleCommandMessageWnd(*(int*)((nint)b + 204), *(int*)((nint)b + 32), 85u, 0);
		}
		internal static void ViewOnCommand126(calbeto.TeddyView* b)
		{
			TeddyDll_HandleCommandMessageWnd(*(int*)((nint)b + 204), *(int*)((nint)b + 32), 126u, 0);
		}
		internal static void ViewOnCommand21(calbeto.TeddyView* b)
		{
			TeddyDll_HandleCommandMessageWnd(*(int*)((nint)b + 204), *(int*)((nint)b + 32), 21u, 0);
		}
		internal static void ViewOnCommand86(calbeto.TeddyView* b)
		{
			TeddyDll_HandleCommandMessageWnd(*(int*)((nint)b + 204), *(int*)((nint)b + 32), 86u, 0);
		}
		internal static void ViewOnCommand105(calbeto.TeddyView* b)
		{
			TeddyDll_HandleCommandMessageWnd(*(int*)((nint)b + 204), *(int*)((nint)b + 32), 105u, 0);
		}
		internal static CFileStatus* CFileStatus_Construct(CFileStatus* b)
		{
			// Sets the three 8-byte time values at offsets 0, 8 and 16 to zero through CTime_Construct. Other
			// fields of the status block keep their values.
			CTime_Construct((ATL.CTime*)b);
			CTime_Construct((ATL.CTime*)((nint)b + 8));
			CTime_Construct((ATL.CTime*)((nint)b + 16));
			return b;
		}
		internal static void ViewOnCommand237(calbeto.TeddyView* b)
		{
			TeddyDll_HandleCommandMessageWnd(*(int*)((nint)b + 204), *(int*)((nint)b + 32), 237u, 0);
		}
		internal static void ViewOnCommand215(calbeto.TeddyView* b)
		{
			TeddyDll_HandleCommandMessageWnd(*(int*)((nint)b + 204), *(int*)((nint)b + 32), 215u, 0);
		}
		/// <summary>
		/// Stores bSet unchanged at offset 304, so any nonzero int is kept as it is. cuk does the
		/// same at offset 308.
		/// </summary>
		internal static void cuj(calbeto.TeddyView* b, int bSet)
		{
			*(int*)((nint)b + 304) = bSet;
		}
		internal static void cuk(calbeto.TeddyView* b, int bSet)
		{
			*(int*)((nint)b + 308) = bSet;
		}
		internal static void cul(calbeto.TeddyView* b)
		{
			// Acts only when a main window exists and dsp returns nonzero for it with the class
			// pointer from ean. Otherwise nothing happens.
			CFrameWnd* h = (CFrameWnd*)AfxGetMainWnd();
			if (h != null && dsp((CObject*)h, ean()) != 0)
			{
				eam(h, 57345u);
			}
		}
		internal static void cuo(calbeto.TeddyView* b)
		{
			ctv(b);
		}
		internal static calbeto.LangtextWriteMode_t TeddyView_GetLangtextWriteMode(calbeto.TeddyView* b)
		{
			calbeto.LangtextWriteMode_t h;
			// The flag at offset 208 takes precedence over the one at 212. With 208 = 1 and 212 =
			// 1 the mode is 0, with 208 = 0 and 212 = 1 it is 1, and with both 0 it is 2.
			if (*(int*)((nint)b + 208) != 0)
			{
				h = (calbeto.LangtextWriteMode_t)0;
			}
			else if (*(int*)((nint)b + 212) != 0)
			{
				h = (calbeto.LangtextWriteMode_t)1;
			}
			else
			{
				h = (calbeto.LangtextWriteMode_t)2;
			}
			return h;
		}
		internal static void cuu(calbeto.TeddyView* b)
		{
		}
		internal static void cuw(calbeto.TeddyView* b, ATL.ao* strDokPath)
		{
		}
		internal static void cux(calbeto.TeddyView* b, int lProgress)
		{
		}
		internal static void cuy(calbeto.TeddyView* b)
		{
		}
		internal static void cvd(calbeto.TeddyView* b)
		{
			// Sends command 57606 to the main window as a WM_COMMAND (273) before cve runs on this
			// view.
			cge(AfxGetMainWnd(), 273u, 57606u, 0);
			cve(b);
		}
		internal static void cvg(calbeto.TeddyView* b, CDC* pDC, CPrintInfo* pInfo)
		{
		}
		internal static void cvh(calbeto.TeddyView* b, CDC* pDC, CPrintInfo* pInfo)
		{
		}
		internal static void ViewOnCommand24(calbeto.TeddyView* b)
		{
			TeddyDll_HandleCommandMessageWnd(*(int*)((nint)b + 204), *(int*)((nint)b + 32), 24u, 0);
		}
		internal static void ViewOnCommand254(calbeto.TeddyView* b)
		{
			TeddyDll_HandleCommandMessageWnd(*(int*)((nint)b + 204), *(int*)((nint)b + 32), 254u, 0);
		}
		internal static void ViewOnCommand268(calbeto.TeddyView* b)
		{
			TeddyDll_HandleCommandMessageWnd(*(int*)((nint)b + 204), *(int*)((nint)b + 32), 268u, 0);
		}
		internal static void ViewOnCommand269(calbeto.TeddyView* b)
		{
			TeddyDll_HandleCommandMessageWnd(*(int*)((nint)b + 204), *(int*)((nint)b + 32), 269u, 0);
		}
		internal static void ViewOnCommand267(calbeto.TeddyView* b)
		{
			TeddyDll_HandleCommandMessageWnd(*(int*)((nint)b + 204), *(int*)((nint)b + 32), 267u, 0);
		}
		internal static void ViewOnCommand64(calbeto.TeddyView* b)
		{
			TeddyDll_HandleCommandMessageWnd(*(int*)((nint)b + 204), *(int*)((nint)b + 32), 64u, 0);
		}
		internal static void ViewOnCommand38(calbeto.TeddyView* b)
		{
			TeddyDll_HandleCommandMessageWnd(*(int*)((nint)b + 204), *(int*)((nint)b + 32), 38u, 0);
		}
		internal static void ViewOnCommand91(calbeto.TeddyView* b)
		{
			TeddyDll_HandleCommandMessageWnd(*(int*)((nint)b + 204), *(int*)((nint)b + 32), 91u, 0);
		}
		/// <summary>
		/// Stores the type as a plain int at offset 324. TeddyView_GetTeddyTyp casts that int back without checking
		/// its range.
		/// </summary>
		internal static void TeddyView_SetTeddyTyp(calbeto.TeddyView* b, calbeto.TeddyTyp typ)
		{
			*(int*)((nint)b + 324) = (int)typ;
		}
		internal static calbeto.TeddyTyp TeddyView_GetTeddyTyp(calbeto.TeddyView* b)
		{
			return (calbeto.TeddyTyp)(*(int*)((nint)b + 324));
		}
		internal static int TeddyView_IsPrinted(calbeto.TeddyView* b)
		{
			return *(int*)((nint)b + 440);
		}
		/// <summary>
		/// Stores exactly 1 or 0 at offset 440, and TeddyView_IsPrinted returns that same int.
		/// </summary>
		internal static void TeddyView_SetPrinted(calbeto.TeddyView* b, [MarshalAs(UnmanagedType.U1)] bool bPrinted)
		{
			*(int*)((nint)b + 440) = bPrinted ? 1 : 0;
		}
		internal static void ViewOnCommand63(calbeto.TeddyView* b)
		{
			TeddyDll_HandleCommandMessageWnd(*(int*)((nint)b + 204), *(int*)((nint)b + 32), 63u, 0);
		}
		internal static void ViewOnCommand34(calbeto.TeddyView* b)
		{
			TeddyDll_HandleCommandMessageWnd(*(int*)((nint)b + 204), *(int*)((nint)b + 32), 34u, 0);
		}
		internal static void ViewOnCommand204(calbeto.TeddyView* b)
		{
			TeddyDll_HandleCommandMessageWnd(*(int*)((nint)b + 204), *(int*)((nint)b + 32), 204u, 0);
		}
		internal static void ViewOnCommand35(calbeto.TeddyView* b)
		{
			TeddyDll_HandleCommandMessageWnd(*(int*)((nint)b + 204), *(int*)((nint)b + 32), 35u, 0);
		}
		internal static void cyf(calbeto.TeddyView* b)
		{
			// Empties the two pointer vectors at offsets 444 and 456. CMFCRibbonBaseElementVector_Clear leaves their buffers
			// allocated, so their capacity stays as it was.
			CMFCRibbonBaseElementVector_Clear((std.ig*)((nint)b + 444));
			CMFCRibbonBaseElementVector_Clear((std.ig*)((nint)b + 456));
		}
		internal static CRuntimeClass* cyh()
		{
			return cod();
		}
		internal static AFX_MSGMAP* CSekretaerView_GetMessageMap(calbeto.CSekretaerView* b)
		{
			return cyl();
		}
		internal static int CSekretaerView_PreCreateWindow(calbeto.CSekretaerView* b, tagCREATESTRUCTW* cs)
		{
			// Returns the base creation hook's result unchanged.
			return dzv((CView*)b, cs);
		}
		internal static void CSekretaerView_OnDraw(calbeto.CSekretaerView* b, CDC* pDC)
		{
		}
		internal static int CSekretaerView_OnCreate(calbeto.CSekretaerView* b, tagCREATESTRUCTW* lpCreateStruct)
		{
			int h;
			// Any result other than -1 from the base create becomes 0, so callers only ever see -1
			// or 0.
			if (dzu((CFormView*)b, lpCreateStruct) == -1)
			{
				h = -1;
			}
			else
			{
				h = 0;
			}
			return h;
		}
		internal static void cys(calbeto.CSekretaerView* b)
		{
			cok((calbeto.TeddyView*)b);
		}
		internal static void cyu(calbeto.CSekretaerView* b)
		{
			cge((CWnd*)b, 273u, 57603u, 0);
		}
		internal static void cyv(calbeto.CSekretaerView* b)
		{
			ctx((calbeto.TeddyView*)b);
		}
		internal static void cyw(calbeto.CSekretaerView* b)
		{
			TeddyDll_HandleCommandMessage((void*)cnv((calbeto.TeddyView*)b), 22u, 0);
		}
		internal static void cyx(calbeto.CSekretaerView* b)
		{
			cpm((calbeto.TeddyView*)b);
		}
		internal static void cyy(calbeto.CSekretaerView* b)
		{
			cpl((calbeto.TeddyView*)b);
		}
		internal static void cze(calbeto.CSekretaerView* b)
		{
		}
		internal static void CSekretaerView_OnUpdate(calbeto.CSekretaerView* b, CView* pSender, int lHint, CObject* pHint)
		{
			// Only hint value 1 leads to cve. Every other hint, including 0, is ignored.
			if (lHint == 1)
			{
				cve((calbeto.TeddyView*)b);
			}
		}
		internal static int CSekretaerView_PreTranslateMessage(calbeto.CSekretaerView* b, tagMSG* pMsg)
		{
			int h;
			// Reads the message field at offset 4 and wParam at offset 8 of the MSG. A WM_KEYDOWN
			// (256) or WM_KEYUP (257) for virtual key 112 (F1) is handled here.
			if ((*(int*)((nint)pMsg + 4) == 256 || *(int*)((nint)pMsg + 4) == 257) && *(int*)((nint)pMsg + 8) == 112)
			{
				// Calls duv with 0 and returns 1 so the key goes no further. Both the press and
				// the release are consumed, so duv runs once for each.
				duv(0u);
				h = 1;
			}
			else
			{
				// All other messages go to coo, and its result is returned as is.
				h = coo((calbeto.TeddyView*)b, pMsg);
			}
			return h;
		}
		[return: MarshalAs(UnmanagedType.U1)]
		internal static bool CString_NotEquals(ATL.ao* str1, ATL.ao* str2)
		{
			int h;
			// dsa turns str2 into a buffer pointer before dug compares it with str1. A nonzero
			// result from dug maps to true.
			if (dug(str1, dsa((ATL.br*)str2)) != 0)
			{
				h = 1;
			}
			else
			{
				h = 0;
			}
			return h != 0;
		}
		internal static void czi(std.ig* b)
		{
			czn(b);
		}
		internal static uint CMFCRibbonBaseElementVector_Size(std.ig* b)
		{
			// Size is (end - begin) / 4 because each element is a four-byte pointer. For example,
			// begin 1000 and end 1012 give 3.
			return (uint)(*(int*)((nint)b + 4) - *(int*)b >> 2);
		}
		internal static CMFCRibbonBaseElement** czk(std.ig* b, uint _Pos)
		{
			// Returns the address of slot _Pos without a bounds check, so _Pos must be below the
			// size from CMFCRibbonBaseElementVector_Size.
			return (CMFCRibbonBaseElement**)(*(int*)b + (int)(_Pos * 4u));
		}
		internal static void CMFCRibbonBaseElementVector_Clear(std.ig* b)
		{
			// czm destroys the range from begin to end, then end is set back to begin. The
			// capacity word at offset 8 is untouched, so the buffer stays allocated.
			dyn((std._Container_base0*)b);
			czm(b, *(int*)b, *(int*)((nint)b + 4));
			*(int*)((nint)b + 4) = *(int*)b;
		}
		internal static std.ih* czo(std.ih* b)
		{
			return b;
		}
		internal static std.ii* czp(std.ii* b, std.ih* A_0)
		{
			// Ignores A_0 and zeroes the begin, end and capacity-end words, which gives an empty
			// vector with no buffer.
			czs((std.im*)b);
			return b;
		}
		internal static std.ij* czq(std.ii* b, std.ij* h)
		{
			czu(h);
			return h;
		}
		internal static void czr(std.ij* b, CMFCRibbonBaseElement** _Ptr, uint _Count)
		{
			czt((std.ih*)b, _Ptr, _Count);
		}
		internal static std.im* czs(std.im* b)
		{
			*(int*)b = 0;
			*(int*)((nint)b + 4) = 0;
			*(int*)((nint)b + 8) = 0;
			return b;
		}
		internal static void czt(std.ih* b, CMFCRibbonBaseElement** _Ptr, uint __unnamed001)
		{
			// Frees the block with delete. The element count is not needed to release it.
			delete((void*)_Ptr);
		}
		internal static std.ij* czu(std.ij* b)
		{
			czo((std.ih*)b);
			return b;
		}
		internal static calbeto.ir* czz(calbeto.ir* b, calbeto.TeddyView* pObject, a.hn pmfn)
		{
			// Binds the object and member pointer through dak, which hands them to dch through the
			// jc layout at the same address.
			dak(b, pObject, pmfn);
			return b;
		}
		internal static calbeto.iu* dab(calbeto.iu* b, calbeto.TeddyView* pObject, a.ho pmfn)
		{
			dam(b, pObject, pmfn);
			return b;
		}
		internal static void daf(CMFCRibbonBaseElement** _First, CMFCRibbonBaseElement** _Last, std.ij* _Al)
		{
			std._Scalar_ptr_iterator_tag b = das(_First, _Last);
			// The tag from das only selects the four-argument overload, which has nothing to
			// destroy for raw pointers.
			daf(_First, _Last, _Al, b);
		}
		internal static void dag(calbeto.it* b)
		{
			dai((calbeto.ix*)b);
		}
		internal static void dah(calbeto.iv* b)
		{
			daj((calbeto.iy*)b);
		}
		internal static void dai(calbeto.ix* b)
		{
			dat((calbeto.je*)b);
		}
		internal static void daj(calbeto.iy* b)
		{
			dau((calbeto.jf*)b);
		}
		internal static calbeto.ir* dak(calbeto.ir* b, calbeto.TeddyView* pObject, a.hn pmfn)
		{
			dch((calbeto.jc*)b, pObject, pmfn);
			return b;
		}
		internal static calbeto.iu* dam(calbeto.iu* b, calbeto.TeddyView* pObject, a.ho pmfn)
		{
			dck((calbeto.jd*)b, pObject, pmfn);
			return b;
		}
		internal static calbeto.CallID* daq(calbeto.jc* b, calbeto.CallID* h)
		{
			// Builds the CallID from the two ints at offsets 0 and 4 of the bound call. dar does
			// the same for the jd layout.
			dzm(h, *(int*)b, *(int*)((nint)b + 4));
			return h;
		}
		internal static calbeto.CallID* dar(calbeto.jd* b, calbeto.CallID* h)
		{
			dzm(h, *(int*)b, *(int*)((nint)b + 4));
			return h;
		}
		internal static std._Scalar_ptr_iterator_tag das(CMFCRibbonBaseElement** A_0, CMFCRibbonBaseElement** A_1)
		{
			std._Scalar_ptr_iterator_tag b, h;
			b = h;
			return b;
		}
		internal static void daf(CMFCRibbonBaseElement** _First, CMFCRibbonBaseElement** _Last, std.ij* _Al, std._Scalar_ptr_iterator_tag __unnamed003)
		{
		}
		internal static void dat(calbeto.je* b)
		{
			dcn(b);
		}
		internal static void dau(calbeto.jf* b)
		{
			dcp(b);
		}
		[System.Runtime.CompilerServices.SpecialName]
		internal static calbeto.iv* dav(calbeto.iv* b, calbeto.iv* A_0)
		{
			day((calbeto.iy*)b, (calbeto.iy*)A_0);
			return b;
		}
		[System.Runtime.CompilerServices.SpecialName]
		internal static calbeto.jg* daw(calbeto.jg* b, calbeto.jg* A_0)
		{
			dzm((calbeto.CallID*)b, (calbeto.CallID*)A_0);
			return b;
		}
		internal static void* dax(calbeto.iv* b, uint A_0)
		{
			dah(b);
			// Bit 0 of the flags decides whether the memory is freed after destruction. With A_0 =
			// 0 only dah runs; with A_0 = 1, dzn also frees b. The pointer is returned either way.
			if ((A_0 & 1u) != 0u)
			{
				dzn((void*)b);
			}
			return (void*)b;
		}
		[System.Runtime.CompilerServices.SpecialName]
		internal static calbeto.iy* day(calbeto.iy* b, calbeto.iy* A_0)
		{
			dco((calbeto.jf*)b, (calbeto.jf*)A_0);
			return b;
		}
		internal static std.ib* VoidPtrVector_Begin(std.jh* b, std.ib* h)
		{
			// Makes an iterator from the begin word. VoidPtrVector_End makes one from the end word at offset 4.
			dbm(h, (void**)*(int*)b, (std._Container_base0*)b);
			return h;
		}
		internal static std.ib* VoidPtrVector_End(std.jh* b, std.ib* h)
		{
			dbm(h, (void**)*(int*)((nint)b + 4), (std._Container_base0*)b);
			return h;
		}
		internal static void** dbd(std.ib* b)
		{
			return dbn((std.ic*)b);
		}
		[return: MarshalAs(UnmanagedType.U1)]
		internal static bool dbe(std.ic* b, std.ic* _Right)
		{
			int l;
			// Returns the negation of dbo's equality test.
			if (!dbo(b, _Right))
			{
				l = 1;
			}
			else
			{
				l = 0;
			}
			return l != 0;
		}
		internal static calbeto.jg* daw(calbeto.jg* b, calbeto.CallID* nID)
		{
			dzm((calbeto.CallID*)b, nID);
			return b;
		}
		internal static void dbf(calbeto.jg* b)
		{
		}
		[return: MarshalAs(UnmanagedType.U1)]
		internal static bool VoidPtrVector_Inside(std.jh* b, void** _Ptr)
		{
			int h;
			// Returns true only when begin <= _Ptr < end, comparing as unsigned addresses. A
			// pointer equal to end counts as outside.
			if (!((nuint)(nint)_Ptr >= (uint)(*(int*)((nint)b + 4))) && !((uint)(*(int*)b) > (nuint)(nint)_Ptr))
			{
				h = 1;
			}
			else
			{
				h = 0;
			}
			return h != 0;
		}
		internal static void dbj(std.jh* b, uint _Count)
		{
			// Does nothing while the unused capacity can already take _Count more elements.
			if (dbp(b) < _Count)
			{
				// If size plus _Count would pass the limit from dbr, dbu is called before growing.
				if (dbr(b) - VoidPtrVector_Size(b) < _Count)
				{
					dbu(b);
				}
				// dbs computes the new capacity from the required size, and dbt receives it.
				dbt(b, dbs(b, VoidPtrVector_Size(b) + _Count));
			}
		}
		internal static void dbk(std.jh* b, void** A_0, void** A_1)
		{
		}
		internal static std.jj* dbl(std.ji* b, std.jj* h)
		{
			dbv(h);
			return h;
		}
		internal static std.ib* dbm(std.ib* b, void** _Parg, std._Container_base0* _Pvector)
		{
			dbw((std.ic*)b, _Parg, _Pvector);
			return b;
		}
		internal static void** dbn(std.ic* b)
		{
			return (void**)*(int*)b;
		}
		[return: MarshalAs(UnmanagedType.U1)]
		internal static bool dbo(std.ic* b, std.ic* _Right)
		{
			dbx(b, _Right);
			int l;
			if (*(int*)b == *(int*)_Right)
			{
				l = 1;
			}
			else
			{
				l = 0;
			}
			return l != 0;
		}
		internal static uint dbp(std.jh* b)
		{
			// Unused capacity is (capacity end at offset 8 - end at offset 4) / 4.
			return (uint)(*(int*)((nint)b + 8) - *(int*)((nint)b + 4) >> 2);
		}
		internal static uint VoidPtrVector_Size(std.jh* b)
		{
			return (uint)(*(int*)((nint)b + 4) - *(int*)b >> 2);
		}
		internal static uint dbs(std.jh* b, uint _Count)
		{
			uint h = VoidPtrVector_Capacity(b);
			int p;
			// Growth adds half the current capacity: capacity 8 becomes 12, which is kept when
			// _Count is 9. If adding half would pass the limit from dbr, the candidate becomes 0,
			// so _Count itself is used.
			if (dbr(b) - h / 2u < h)
			{
				p = 0;
			}
			else
			{
				p = (int)(h + h / 2u);
			}
			h = (uint)p;
			// Never returns less than _Count. An empty vector with capacity 0 gets exactly _Count.
			if (h < _Count)
			{
				h = _Count;
			}
			return h;
		}
		internal static std.jj* dbv(std.jj* b)
		{
			dbz((std.jm*)b);
			return b;
		}
		internal static std.ic* dbw(std.ic* b, void** _Parg, std._Container_base0* _Pvector)
		{
			*(int*)b = (int)_Parg;
			// Stores the raw element pointer first, then attaches the iterator to its vector
			// through cnt.
			cnt((std._Iterator_base0*)b, (void*)_Pvector);
			return b;
		}
		internal static void dbx(std.ic* b, std.ic* A_0)
		{
		}
		internal static uint VoidPtrVector_Capacity(std.jh* b)
		{
			// Capacity is (capacity end at offset 8 - begin) / 4.
			return (uint)(*(int*)((nint)b + 8) - *(int*)b >> 2);
		}
		internal static std.jm* dbz(std.jm* b)
		{
			return b;
		}
		internal static void** dca(std.jj* b, uint _Count)
		{
			return dce((std.jm*)b, _Count);
		}
		internal static void dcb(std.jj* b, void** _Ptr, uint _Count)
		{
			dcd((std.jm*)b, _Ptr, _Count);
		}
		internal static uint dcc(std.jj* b)
		{
			return dcf((std.jm*)b);
		}
		internal static void dcd(std.jm* b, void** _Ptr, uint __unnamed001)
		{
			delete((void*)_Ptr);
		}
		internal static void** dce(std.jm* b, uint _Count)
		{
			return dcw(_Count, null);
		}
		internal static uint dcf(std.jm* _Al)
		{
			return dcg(_Al);
		}
		internal static uint dcg(std.jm* b)
		{
			// 1073741823 is the largest count whose byte size, count * 4 = 4294967292, still fits
			// in 32 bits. dcw checks against the same bound.
			return 1073741823u;
		}
		internal static calbeto.iz* dci(calbeto.ir* rCall, calbeto.iz* CallStubInterface)
		{
			// dcy receives the call, the stub interface and the null pointer returned by dcx.
			return (calbeto.iz*)dcy(rCall, CallStubInterface, dcx(rCall));
		}
		internal static calbeto.it* dcj(calbeto.it* b, calbeto.iz* pCallStub)
		{
			ddb((calbeto.ix*)b, pCallStub);
			return b;
		}
		internal static calbeto.ja* dcl(calbeto.iu* rCall, calbeto.ja* CallStubInterface)
		{
			// Same pattern as dci, for the iu call type and the null pointer from ddc.
			return (calbeto.ja*)ddd(rCall, CallStubInterface, ddc(rCall));
		}
		internal static calbeto.iv* dav(calbeto.iv* b, calbeto.ja* pCallStub)
		{
			day((calbeto.iy*)b, pCallStub);
			return b;
		}
		internal static void dcn(calbeto.je* b)
		{
			// Clears the field before dzk runs, so the holder already reads as empty while the
			// stub is released. An empty holder does nothing.
			if (*(int*)b != 0)
			{
				calbeto.iz* h = (calbeto.iz*)*(int*)b;
				*(int*)b = 0;
				dzk((calbeto.ICallStubImp*)h);
			}
		}
		[System.Runtime.CompilerServices.SpecialName]
		internal static calbeto.jf* dco(calbeto.jf* b, calbeto.jf* rSmartPtr)
		{
			*(int*)b = 0;
			// Starts empty, then takes the other holder's raw pointer through ddj, which adds a
			// reference.
			ddj(b, (calbeto.ja*)*(int*)rSmartPtr);
			return b;
		}
		internal static void dcp(calbeto.jf* b)
		{
			if (*(int*)b != 0)
			{
				calbeto.ja* h = (calbeto.ja*)*(int*)b;
				*(int*)b = 0;
				dzk((calbeto.ICallStubImp*)h);
			}
		}
		internal static void** dcq(void** _Val)
		{
			return _Val;
		}
		internal static void** dcr(void** _Arg)
		{
			return _Arg;
		}
		internal static void dcs(std.jj* b, void** _Ptr, void** _V0)
		{
			ddk((std.jm*)b, _Ptr, dcr(_V0));
		}
		internal static void** dct(void** _First, void** _Last, void** _Dest)
		{
			return dct(_First, _Last, _Dest, ddl(_First, _Dest));
		}
		internal static void dcu(void** _First, void** _Last, std.jj* _Al)
		{
			dcu(_First, _Last, _Al, ddl(_First, _Last));
		}
		internal static void** dcw(uint _Count, void** __unnamed001)
		{
			void* b = (void*)0;
			// A count of 0 returns null without allocating and without calling dzj.
			if (_Count == 0u)
			{
			}
			else
			{
				// Counts above the limit skip the allocation, so b stays null and dzj is called,
				// just as when new returns null.
				if (1073741823u >= _Count)
				{
					b = @new(_Count * 4u);
				}
				if (b == null)
				{
					dzj();
				}
			}
			return (void**)b;
		}
		internal static calbeto.iz* dcx(calbeto.ir* A_0)
		{
			// Always returns a null pointer, whatever the call.
			return (calbeto.iz*)0;
		}
		internal static calbeto.CallID* dcz(calbeto.jr* b, calbeto.CallID* h)
		{
			// Reads the CallID from the call member at offset 8.
			daq((calbeto.jc*)((nint)b + 8), h);
			return h;
		}
		internal static calbeto.DummyVoid* dda(calbeto.jq* b, calbeto.DummyVoid* h)
		{
			ddr((calbeto.ir*)((nint)b + 8), h);
			return h;
		}
		internal static calbeto.ix* ddb(calbeto.ix* b, calbeto.iz* pCallStub)
		{
			dds((calbeto.je*)b, pCallStub);
			return b;
		}
		internal static calbeto.ja* ddc(calbeto.iu* A_0)
		{
			return (calbeto.ja*)0;
		}
		internal static calbeto.CallID* dde(calbeto.jt* b, calbeto.CallID* h)
		{
			dar((calbeto.jd*)((nint)b + 8), h);
			return h;
		}
		internal static calbeto.DummyVoid* ddf(calbeto.js* b, calbeto.DummyVoid* h, CMFCRibbonBaseElement* arg1)
		{
			// Invokes the call member at offset 8 with arg1, writes the result into h and returns
			// h.
			ddu((calbeto.iu*)((nint)b + 8), h, arg1);
			return h;
		}
		internal static calbeto.iy* day(calbeto.iy* b, calbeto.ja* pCallStub)
		{
			dco((calbeto.jf*)b, pCallStub);
			return b;
		}
		internal static std.ib* ddi(std.ib* _Iter, void** _Right)
		{
			return ddn(_Iter, _Right);
		}
		internal static void ddj(calbeto.jf* b, calbeto.ja* pRefCounted)
		{
			// Assigning the pointer already held does nothing. Otherwise the new stub gets a
			// reference through dzg before dcp drops the old one, and a null pointer just empties
			// the holder.
			if (!(*(int*)b == (nint)pRefCounted))
			{
				if (pRefCounted != null)
				{
					dzg((calbeto.ICallStubImp*)pRefCounted);
				}
				dcp(b);
				*(int*)b = (int)pRefCounted;
			}
		}
		internal static void ddk(std.jm* _Al, void** _Ptr, void** _V0)
		{
			ddw(_Al, _Ptr, dcr(_V0));
		}
		internal static std._Scalar_ptr_iterator_tag ddl(void** A_0, void** A_1)
		{
			std._Scalar_ptr_iterator_tag b, h;
			b = h;
			return b;
		}
		internal static void** dct(void** _First, void** _Last, void** _Dest, std._Scalar_ptr_iterator_tag __unnamed003)
		{
			// Copies (last - first) / 4 pointers with memmove, so overlapping ranges are allowed.
			// For example, three pointers move 12 bytes and the result is _Dest + 12.
			int b = (int)((nint)_Last - (nint)_First >> 2);
			memmove((void*)_Dest, (void*)_First, (uint)(b * 4));
			return (void**)((nint)_Dest + b * 4);
		}
		internal static void dcu(void** _First, void** _Last, std.jj* _Al, std._Scalar_ptr_iterator_tag __unnamed003)
		{
		}
		internal static void** ddm(void** _First, void** _Last, void** _Dest, std.jj* _Al)
		{
			std._Scalar_ptr_iterator_tag h = ddl(_First, _Dest);
			return ddy(_First, _Last, _Dest, _Al, ddx(_First), h);
		}
		internal static std.ib* ddn(std.ib* b, void** _Right)
		{
			*(int*)b = (int)_Right;
			return b;
		}
		internal static void** ddo(std.ib* b)
		{
			return (void**)*(int*)b;
		}
		internal static calbeto.je* dds(calbeto.je* b, calbeto.iz* pRefCounted)
		{
			*(int*)b = 0;
			dei(b, pRefCounted);
			return b;
		}
		internal static calbeto.jf* dco(calbeto.jf* b, calbeto.ja* pRefCounted)
		{
			*(int*)b = 0;
			ddj(b, pRefCounted);
			return b;
		}
		internal static void** ddx(void** A_0)
		{
			return (void**)0;
		}
		internal static void** ddy(void** _First, void** _Last, void** _Dest, std.jj* __unnamed003, void** __unnamed004, std._Scalar_ptr_iterator_tag __unnamed005)
		{
			uint b = (uint)(int)((nint)_Last - (nint)_First >> 2);
			// Computes the end of the copied range from memmove's return value plus the byte
			// count.
			return (void**)((nint)memmove((void*)_Dest, (void*)_First, b * 4u) + (int)(b * 4u));
		}
		internal static void dea(calbeto.jr* b)
		{
			// Both wrapper chains end at dzc on the stub at the same address.
			dee((calbeto.iz*)b);
		}
		internal static void dec(calbeto.jt* b)
		{
			deg((calbeto.ja*)b);
		}
		internal static void ded(calbeto.jq* b)
		{
			dea((calbeto.jr*)b);
		}
		internal static void dee(calbeto.iz* b)
		{
			dzc((calbeto.ICallStubImp*)b);
		}
		internal static void def(calbeto.js* b)
		{
			dec((calbeto.jt*)b);
		}
		internal static void deg(calbeto.ja* b)
		{
			dzc((calbeto.ICallStubImp*)b);
		}
		internal static void dei(calbeto.je* b, calbeto.iz* pRefCounted)
		{
			// Applies the same rules as ddj, for iz stubs.
			if (!(*(int*)b == (nint)pRefCounted))
			{
				if (pRefCounted != null)
				{
					dzg((calbeto.ICallStubImp*)pRefCounted);
				}
				dcn(b);
				*(int*)b = (int)pRefCounted;
			}
		}
		internal static calbeto.ja* dek(calbeto.jf* b)
		{
			return (calbeto.ja*)*(int*)b;
		}
		internal static int CFormView_accHitTest(CFormView* b, int xLeft, int yTop, tagVARIANT* pvarChild)
		{
			return dyw((CWnd*)b, xLeft, yTop, pvarChild);
		}
		internal static int CFormView_accLocation(CFormView* b, int* pxLeft, int* pyTop, int* pcxWidth, int* pcyHeight, tagVARIANT varChild)
		{
			return dyx((CWnd*)b, varChild, pxLeft, pyTop, pcxWidth, pcyHeight);
		}
		internal static int CFormView_get_accName(CFormView* b, tagVARIANT varChild, char** pszName)
		{
			return dyy((CWnd*)b, varChild, pszName);
		}
		internal static int CFormView_get_accChild(CFormView* b, tagVARIANT varChild, IDispatch** ppdispChild)
		{
			return dyz((CWnd*)b, varChild, ppdispChild);
		}
		/// <summary>
		/// Stores dza's child count through pcountChildren, which must not be null, and always
		/// returns 0.
		/// </summary>
		internal static int CFormView_get_accChildCount(CFormView* b, int* pcountChildren)
		{
			*pcountChildren = dza((CWnd*)b);
			return 0;
		}
		internal static void delete(void* A_0, void* A_1)
		{
		}
		internal static int CompareElements(uint* pElement1, uint* pElement2)
		{
			int b;
			// Both pointers must be non-null. Otherwise AfxThrowInvalidArgException is raised
			// before any read.
			if (pElement1 != null && pElement2 != null)
			{
				b = 1;
			}
			else
			{
				b = 0;
			}
			if (b == 0)
			{
				AfxThrowInvalidArgException();
			}
			int p;
			// Compares the two 32-bit values, giving 1 when they are equal and 0 otherwise.
			if (*(int*)pElement1 == *(int*)pElement2)
			{
				p = 1;
			}
			else
			{
				p = 0;
			}
			return p;
		}
		internal static CWnd* CWnd_GetDesktopWindow()
		{
			// Wraps the desktop window handle in a CWnd through ebq.
			return ebq(GetDesktopWindow());
		}
		internal static int CWnd_OpenClipboard(CWnd* b)
		{
			// Passes the window handle at offset 32 and returns OpenClipboard's result.
			return OpenClipboard(*(int*)((nint)b + 32));
		}
		/// <summary>
		/// Writes a 64-bit zero over the whole time value and returns the same pointer.
		/// </summary>
		internal static ATL.CTime* CTime_Construct(ATL.CTime* b)
		{
			*(long*)b = 0L;
			return b;
		}
		internal static uint dfe(CMFCRibbonColorButton* b)
		{
			// Returns the int at offset 792 of the button as unsigned. dff does the same for
			// offset 784.
			return (uint)(*(int*)((nint)b + 792));
		}
		internal static uint dff(CMFCRibbonColorButton* b)
		{
			return (uint)(*(int*)((nint)b + 784));
		}
		internal static CMFCFontInfo* CMFCRibbonFontComboBox_GetFontDesc(CMFCRibbonFontComboBox* b, int iIndex)
		{
			return ebf((CMFCRibbonComboBox*)b, iIndex);
		}
		internal static int CStringList_GetCount(CStringList* b)
		{
			return *(int*)((nint)b + 12);
		}
		internal static int CMFCRibbonComboBox_GetCount(CMFCRibbonComboBox* b)
		{
			// Reads the count at offset 12 of the string list embedded at offset 408 of the combo
			// box.
			return CStringList_GetCount((CStringList*)((nint)b + 408));
		}
		internal static int GetClassName(HWND__* hWnd, char* lpClassName, int nMaxCount)
		{
			// Calls the wide-character GetClassNameW directly.
			return GetClassNameW(hWnd, lpClassName, nMaxCount);
		}
		internal static CWnd* CWnd_GetWindow(CWnd* b, uint nCmd)
		{
			// Passes this window's handle at offset 32 and nCmd to GetWindow, then wraps the
			// result through ebq.
			return ebq(GetWindow(*(int*)((nint)b + 32), nCmd));
		}
		internal static void CWnd_DrawMenuBar(CWnd* b)
		{
			DrawMenuBar(*(int*)((nint)b + 32));
		}
		/// <summary>
		/// Writes the same column count to offsets 736 and 716, so the two fields stay equal.
		/// </summary>
		internal static void CMFCRibbonColorButton_SetColumns(CMFCRibbonColorButton* b, int nColumns)
		{
			*(int*)((nint)b + 736) = nColumns;
			*(int*)((nint)b + 716) = nColumns;
		}
		internal static uint dfp(CMFCRibbonBaseElement* b)
		{
			// Returns the int at offset 72 of the element as unsigned.
			return (uint)(*(int*)((nint)b + 72));
		}
	}
	}
