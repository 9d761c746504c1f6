internal partial class Module1{
/// <summary>
/// Moves nCount elements of 12 bytes each between pElements and the archive in bounded chunks. When
/// ccc(ar) is nonzero the chunks go to ejh, and when it is zero they go to cce.
/// </summary>
internal static unsafe void SerializeElements(CArchive* ar, calbeto.VorlagenManagerItem* pElements, int nCount)
{
uint e;
uint h;
uint p;
calbeto.VorlagenManagerItem* r;
uint s;
calbeto.VorlagenManagerItem* t;
int x;
{
// A null array is allowed only when nCount is 0, and then both loops run zero times. A nonzero
// count with a null pointer throws through AfxThrowInvalidArgException before anything is
// transferred.
if (nCount != 0 && pElements == null) x = 0; else x = 1;
if (
x == 0) AfxThrowInvalidArgException();
if (ccc(ar) != 0)
{
h = (uint)nCount;
t = pElements;
while (h > 0)
{
// Caps a chunk at 178956970 elements. 178956970 * 12 = 2147483640 bytes, which still fits in an
// int, so the (int) cast used to advance t stays positive. With h = 200000000 the first chunk is
// 178956970 and the second is 21043030.
if (h < 178956970) { s = h; } else { s = 178956970; }
ejh(ar, t, s * 12u);
h = unchecked((uint)(h - s));
// Advances by the bytes just passed, so the next chunk starts right after the previous one.
t = (calbeto.VorlagenManagerItem*)((nint)t + (int)(s * 12u));
}
}
else
{
e = (uint)nCount;
r = pElements;
while (e > 0)
{
// Same chunking as the branch above, with cce as the callee.
if (e < 178956970) { p = e; } else { p = 178956970; }
cce(ar, r, p * 12u);
e = unchecked((uint)(e - p));
r = (calbeto.VorlagenManagerItem*)((nint)r + (int)(p * 12u));
}
}
}
}

internal static unsafe sbyte** cjo(sbyte** _Arg)
{
return _Arg;
}

/// <summary>
/// cjo returns its argument unchanged, so cjs receives _V0 itself.
/// </summary>
internal static unsafe void cjp(std.hw* @_Al, sbyte** _Ptr, sbyte** _V0)
{
cjs(@_Al, _Ptr, cjo(_V0));
}

/// <summary>
/// Ends in cjt, whose body is empty, so the call has no effect.
/// </summary>
internal static unsafe void cjq(std.hw* @_Al, sbyte** _Ptr)
{
cjt(@_Al, _Ptr);
}

internal static unsafe void cjt(std.hw* @this, sbyte** _Ptr)
{
}

/// <summary>
/// Treats the exception as a CObject and hands it to cbw.
/// </summary>
internal static unsafe void cla(CException* e)
{
cbw((CObject*)e);
}

internal static unsafe void IteratorBase0_Adopt(std._Iterator_base0* @this, void* A_0)
{
}

/// <summary>
/// Returns null for any print block.
/// </summary>
internal static unsafe calbeto.CLongBinary* cli(calbeto.CPrintBlock* e)
{
return default;
}

/// <summary>
/// The byte at offset 152 is a flag. This method sets it to 1, clk clears it and cll reads it as a
/// bool.
/// </summary>
internal static unsafe void clj(calbeto.CPrintBlock* e)
{
{
*(sbyte*)((nint)e + 152) = (sbyte)1;
}
}

internal static unsafe void clk(calbeto.CPrintBlock* e)
{
{
*(sbyte*)((nint)e + 152) = (sbyte)0;
}
}

[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
internal static unsafe bool cll(calbeto.CPrintBlock* e)
{
return *(byte*)((nint)e + 152) != 0;
}

/// <summary>
/// Reads the int at offset 84 with no check.
/// </summary>
internal static unsafe int clm(calbeto.CPrintBlock* e)
{
return *(int*)((nint)e + 84);
}

/// <summary>
/// Stores the value 1 under key nIndex in the map at offset 196, through cru.
/// </summary>
internal static unsafe void cln(calbeto.CPrintBlock* e, int nIndex)
{
{
cru(
(ut*)((nint)e + 196), nIndex, 1);
}
}

/// <summary>
/// Inverted flag: returns true when the byte at offset 188 is 0.
/// </summary>
[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
internal static unsafe bool clo(calbeto.CPrintBlock* e)
{
int x;
{
if (*(byte*)((nint)e + 188) == 0) x = 1; else x = 0;
return x != 0;
}
}

/// <summary>
/// Offsets 228, 229 and 230 each hold a one-byte flag with a getter and setter pair: clp and clq
/// for 228, clr and cls for 229, clt and clu for 230.
/// </summary>
[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
internal static unsafe bool clp(calbeto.CPrintBlock* e)
{
return *(byte*)((nint)e + 228) != 0;
}

internal static unsafe void clq(calbeto.CPrintBlock* e, int btmp)
{
int x;
{
// Any nonzero btmp is stored as 1, so passing 4 stores 1 and the getter returns true.
if (btmp != 0) x = 1; else x = 0;
*(sbyte*)((nint)e + 228) = (sbyte)x;
}
}

[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
internal static unsafe bool clr(calbeto.CPrintBlock* e)
{
return *(byte*)((nint)e + 229) != 0;
}

internal static unsafe void cls(calbeto.CPrintBlock* e, int btmp)
{
int x;
{
if (btmp != 0) x = 1; else x = 0;
*(sbyte*)((nint)e + 229) = (sbyte)x;
}
}

[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
internal static unsafe bool clt(calbeto.CPrintBlock* e)
{
return *(byte*)((nint)e + 230) != 0;
}

internal static unsafe void clu(calbeto.CPrintBlock* e, int btmp)
{
int x;
{
if (btmp != 0) x = 1; else x = 0;
*(sbyte*)((nint)e + 230) = (sbyte)x;
}
}

/// <summary>
/// Copies only the RefCounted base part through ekw and returns this, so assignments can be
/// chained.
/// </summary>
internal static unsafe calbeto.CObjectTransporter* CObjectTransporter_Assign(calbeto.CObjectTransporter* @this, calbeto.CObjectTransporter* A_0)
{
{
ekw((calbeto.RefCounted*)@this, (calbeto.RefCounted*)A_0);
return @this;
}
}

/// <summary>
/// Runs elb on the object, then frees its memory only when bit 0 of A_0 is set. With A_0 = 0 the
/// object is torn down but its memory stays. The pointer is returned either way and must not be
/// used after a free. Every other DeletingDestruct here follows this pattern with its own teardown
/// call.
/// </summary>
internal static unsafe void* CObjectTransporter_DeletingDestruct(calbeto.CObjectTransporter* @this, uint A_0)
{
{
elb(@this);
if ((A_0 & 1u) != 0)
{
delete((void*)@this);
}
return @this;
}
}

/// <summary>
/// After the base copy, the single bytes at offsets 8 and 9 are copied.
/// </summary>
internal static unsafe calbeto.CPrintOptions* CPrintOptions_Assign(calbeto.CPrintOptions* @this, calbeto.CPrintOptions* A_0)
{
{
ekw((calbeto.RefCounted*)@this, (calbeto.RefCounted*)A_0);
*(byte*)((nint)@this + 8) = *(byte*)((nint)A_0 + 8);
*(byte*)((nint)@this + 9) = *(byte*)((nint)A_0 + 9);
return @this;
}
}

internal static unsafe void* CPrintOptions_DeletingDestruct(calbeto.CPrintOptions* @this, uint A_0)
{
{
eky(@this);
if ((A_0 & 1u) != 0)
{
delete((void*)@this);
}
return @this;
}
}

/// <summary>
/// Copies the base, the int at offset 8, and the string fields at 12 and 16 through eiv.
/// </summary>
internal static unsafe calbeto.CPrintIdentifier* CPrintIdentifier_Assign(calbeto.CPrintIdentifier* @this, calbeto.CPrintIdentifier* A_0)
{
{
ekw((calbeto.RefCounted*)@this, (calbeto.RefCounted*)A_0);
*(int*)((nint)@this + 8) = *(int*)((nint)A_0 + 8);
eiv((ATL.cl*)((nint)@this + 12), (ATL.cl*)((nint)A_0 + 12));
eiv((ATL.cl*)((nint)@this + 16), (ATL.cl*)((nint)A_0 + 16));
return @this;
}
}

internal static unsafe void* CPrintIdentifier_DeletingDestruct(calbeto.CPrintIdentifier* @this, uint A_0)
{
{
cmd(@this);
if ((A_0 & 1u) != 0)
{
delete((void*)@this);
}
return @this;
}
}

/// <summary>
/// Copies only the ints at offsets 4 and 8. Unlike the other Assign methods it makes no ekw base
/// call, so offset 0 keeps its old value.
/// </summary>
internal static unsafe calbeto.PrintInterfaceCreateOption* PrintInterfaceCreateOption_Assign(calbeto.PrintInterfaceCreateOption* @this, calbeto.PrintInterfaceCreateOption* A_0)
{
{
*(int*)((nint)@this + 4) = *(int*)((nint)A_0 + 4);
*(int*)((nint)@this + 8) = *(int*)((nint)A_0 + 8);
return @this;
}
}

internal static unsafe void* PrintInterfaceCreateOption_DeletingDestruct(calbeto.PrintInterfaceCreateOption* @this, uint A_0)
{
{
ela(@this);
if ((A_0 & 1u) != 0)
{
delete((void*)@this);
}
return @this;
}
}

/// <summary>
/// Copies the base, the three bytes at 8 to 10 and the int at 12. It then copies the smart pointer
/// at 16 through csb and the string at 20 through eiv.
/// </summary>
internal static unsafe calbeto.PrintStartPara* PrintStartPara_Assign(calbeto.PrintStartPara* @this, calbeto.PrintStartPara* A_0)
{
{
ekw((calbeto.RefCounted*)@this, (calbeto.RefCounted*)A_0);
*(byte*)((nint)@this + 8) = *(byte*)((nint)A_0 + 8);
*(byte*)((nint)@this + 9) = *(byte*)((nint)A_0 + 9);
*(byte*)((nint)@this + 10) = *(byte*)((nint)A_0 + 10);
*(int*)((nint)@this + 12) = *(int*)((nint)A_0 + 12);
csb((calbeto.uv*)((nint)@this + 16), (calbeto.uv*)((nint)A_0 + 16));
eiv((ATL.cl*)((nint)@this + 20), (ATL.cl*)((nint)A_0 + 20));
return @this;
}
}

internal static unsafe void* PrintStartPara_DeletingDestruct(calbeto.PrintStartPara* @this, uint A_0)
{
{
ekt(@this);
if ((A_0 & 1u) != 0)
{
delete((void*)@this);
}
return @this;
}
}

/// <summary>
/// Copies the base and the byte at offset 8.
/// </summary>
internal static unsafe calbeto.PrintResult* PrintResult_Assign(calbeto.PrintResult* @this, calbeto.PrintResult* A_0)
{
{
ekw((calbeto.RefCounted*)@this, (calbeto.RefCounted*)A_0);
*(byte*)((nint)@this + 8) = *(byte*)((nint)A_0 + 8);
return @this;
}
}

internal static unsafe void* PrintResult_DeletingDestruct(calbeto.PrintResult* @this, uint A_0)
{
{
eks(@this);
if ((A_0 & 1u) != 0)
{
delete((void*)@this);
}
return @this;
}
}

/// <summary>
/// The TeddyAdapter hooks cmz and cna do nothing.
/// </summary>
internal static unsafe void cmz(calbeto.TeddyAdapter* @this, calbeto.CPrintModule* A_0)
{
}

internal static unsafe void cna(calbeto.TeddyAdapter* @this)
{
}

/// <summary>
/// cnb and cnc read the bytes at 204 and 205 as separate flags.
/// </summary>
[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
internal static unsafe bool cnb(calbeto.TeddyAdapter* @this)
{
return *(byte*)((nint)@this + 204) != 0;
}

[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
internal static unsafe bool cnc(calbeto.TeddyAdapter* @this)
{
return *(byte*)((nint)@this + 205) != 0;
}

/// <summary>
/// Reinterprets the int at offset 88 as unsigned, so -1 comes back as 4294967295.
/// </summary>
internal static unsafe uint cnd(calbeto.TeddyAdapter* @this)
{
return (uint)(*(int*)((nint)@this + 88));
}

/// <summary>
/// Returns addresses inside the adapter, not copies. The options blocks at offsets 208 and 256 stay
/// valid only as long as the adapter does.
/// </summary>
internal static unsafe calbeto.CFMBOptions* TeddyAdapter_GetFMBOptions(calbeto.TeddyAdapter* @this)
{
return (calbeto.CFMBOptions*)((nint)@this + 208);
}

internal static unsafe calbeto.CCalcOptions* TeddyAdapter_GetCalcOptions(calbeto.TeddyAdapter* @this)
{
return (calbeto.CCalcOptions*)((nint)@this + 256);
}

/// <summary>
/// Hands the string field at offset 316 to eio and returns its result.
/// </summary>
internal static unsafe char* cng(calbeto.TeddyAdapter* @this)
{
return eio((ATL.fo*)((nint)@this + 316));
}

/// <summary>
/// Destructs the smart pointer argument through CPrintBlockPtr_Destruct and never reads the string
/// argument. The XML export and table adapter handlers below have the same shape.
/// </summary>
internal static unsafe void cnh(calbeto.TeddyAdapter* @this, char* A_0, calbeto.ue* A_1)
{
{
CPrintBlockPtr_Destruct(A_1);
}
}

internal static unsafe void cni(calbeto.TeddyAdapter* @this, char* A_0, calbeto.ue* A_1)
{
{
CPrintBlockPtr_Destruct(A_1);
}
}

/// <summary>
/// These four-string and int hooks are empty for every adapter type in this file.
/// </summary>
internal static unsafe void cnj(calbeto.TeddyAdapter* @this, char* A_0, char* A_1, char* A_2, char* A_3)
{
}

internal static unsafe void cnk(calbeto.TeddyAdapter* @this, int A_0)
{
}

/// <summary>
/// Resets the int at offset 304 to 0.
/// </summary>
internal static unsafe void cnl(calbeto.TeddyAdapter* @this)
{
{
*(int*)((nint)@this + 304) = 0;
}
}

internal static unsafe void cnm(calbeto.XMLExportAdapter* @this, char* A_0, calbeto.ue* A_1)
{
{
CPrintBlockPtr_Destruct(A_1);
}
}

internal static unsafe void cnn(calbeto.XMLExportAdapter* @this, char* A_0, calbeto.ue* A_1)
{
{
CPrintBlockPtr_Destruct(A_1);
}
}

internal static unsafe void cno(calbeto.XMLExportAdapter* @this, char* A_0, char* A_1, char* A_2, char* A_3)
{
}

internal static unsafe void cnp(calbeto.XMLExportAdapter* @this, int A_0)
{
}

internal static unsafe void cnq(calbeto.XMLExportAdapter2* @this, char* A_0, calbeto.ue* A_1)
{
{
CPrintBlockPtr_Destruct(A_1);
}
}

internal static unsafe void cnr(calbeto.XMLExportAdapter2* @this, char* A_0, calbeto.ue* A_1)
{
{
CPrintBlockPtr_Destruct(A_1);
}
}

internal static unsafe void cns(calbeto.XMLExportAdapter2* @this, char* A_0, char* A_1, char* A_2, char* A_3)
{
}

internal static unsafe void cnt(calbeto.XMLExportAdapter2* @this, int A_0)
{
}

/// <summary>
/// Copies the base as CContextChangedHandler through ekn, and the string at offset 4 through eiv.
/// </summary>
internal static unsafe calbeto.CTextCollector* CTextCollector_Assign(calbeto.CTextCollector* @this, calbeto.CTextCollector* A_0)
{
{
ekn((CContextChangedHandler*)@this, (CContextChangedHandler*)A_0);
eiv((ATL.cl*)((nint)@this + 4), (ATL.cl*)((nint)A_0 + 4));
return @this;
}
}

internal static unsafe void* CTextCollector_DeletingDestruct(calbeto.CTextCollector* @this, uint A_0)
{
{
elc(@this);
if ((A_0 & 1u) != 0)
{
delete((void*)@this);
}
return @this;
}
}

internal static unsafe void cny(calbeto.Druck2TableAdapter* @this, char* A_0, calbeto.ue* A_1)
{
{
CPrintBlockPtr_Destruct(A_1);
}
}

internal static unsafe void cnz(calbeto.Druck2TableAdapter* @this, char* A_0, calbeto.ue* A_1)
{
{
CPrintBlockPtr_Destruct(A_1);
}
}

internal static unsafe void coa(calbeto.Druck2TableAdapter* @this, char* A_0, char* A_1, char* A_2, char* A_3)
{
}

internal static unsafe void cob(calbeto.Druck2TableAdapter* @this, int A_0)
{
}

/// <summary>
/// Copies the int at offset 0 directly, then the two string fields at 4 and 8.
/// </summary>
internal static unsafe calbeto.CPrintTreeEntry* CPrintTreeEntry_Assign(calbeto.CPrintTreeEntry* @this, calbeto.CPrintTreeEntry* A_0)
{
{
*(int*)@this = *(int*)A_0;
eiv((ATL.cl*)((nint)@this + 4), (ATL.cl*)((nint)A_0 + 4));
eiv((ATL.cl*)((nint)@this + 8), (ATL.cl*)((nint)A_0 + 8));
return @this;
}
}

/// <summary>
/// Copies only the string at offset 4; the first four bytes keep their old value.
/// </summary>
internal static unsafe calbeto.CPrintDocOptions* CPrintDocOptions_Assign(calbeto.CPrintDocOptions* @this, calbeto.CPrintDocOptions* A_0)
{
{
eiv((ATL.cl*)((nint)@this + 4), (ATL.cl*)((nint)A_0 + 4));
return @this;
}
}

internal static unsafe void* CPrintDocOptions_DeletingDestruct(calbeto.CPrintDocOptions* @this, uint A_0)
{
{
ekz(@this);
if ((A_0 & 1u) != 0)
{
delete((void*)@this);
}
return @this;
}
}

internal static unsafe void coj(calbeto.DruckOptionen* @this, CPropertySheet* pPropSheet)
{
}

internal static unsafe void cok(calbeto.DruckOptionen* @this)
{
}

/// <summary>
/// Destruction and assignment of DruckOptionen go through the RefCounted base via ekv and ekw.
/// Assignment also copies the int at offset 8.
/// </summary>
internal static unsafe void DruckOptionen_Destruct(calbeto.DruckOptionen* @this)
{
{
ekv((calbeto.RefCounted*)@this);
}
}

internal static unsafe calbeto.DruckOptionen* DruckOptionen_Assign(calbeto.DruckOptionen* @this, calbeto.DruckOptionen* A_0)
{
{
ekw((calbeto.RefCounted*)@this, (calbeto.RefCounted*)A_0);
*(int*)((nint)@this + 8) = *(int*)((nint)A_0 + 8);
return @this;
}
}

internal static unsafe void* DruckOptionen_DeletingDestruct(calbeto.DruckOptionen* @this, uint A_0)
{
{
DruckOptionen_Destruct(@this);
if ((A_0 & 1u) != 0)
{
delete((void*)@this);
}
return @this;
}
}

internal static unsafe void* DruckDialogOptionen_DeletingDestruct(calbeto.DruckDialogOptionen* @this, uint A_0)
{
{
coq(@this);
if ((A_0 & 1u) != 0)
{
delete((void*)@this);
}
return @this;
}
}

/// <summary>
/// Calls ekx with 0.
/// </summary>
internal static unsafe void cow(calbeto.HeaderBlock* e)
{
ekx(e, (int)0);
}

/// <summary>
/// Reads the byte at offset 20 as a bool.
/// </summary>
[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
internal static unsafe bool coy(calbeto.DruckException* @this)
{
return *(byte*)((nint)@this + 20) != 0;
}

internal static unsafe void coz(calbeto.DruckException* e)
{
clc((CFileException*)e);
}

/// <summary>
/// BaseDruckModul has no fields of its own in these routines: destroy and assign touch only the
/// RefCounted base.
/// </summary>
internal static unsafe void BaseDruckModul_Destruct(calbeto.BaseDruckModul* e)
{
ekv((calbeto.RefCounted*)e);
}

internal static unsafe calbeto.BaseDruckModul* BaseDruckModul_Assign(calbeto.BaseDruckModul* @this, calbeto.BaseDruckModul* A_0)
{
{
ekw((calbeto.RefCounted*)@this, (calbeto.RefCounted*)A_0);
return @this;
}
}

internal static unsafe void* BaseDruckModul_DeletingDestruct(calbeto.BaseDruckModul* @this, uint A_0)
{
{
BaseDruckModul_Destruct(@this);
if ((A_0 & 1u) != 0)
{
delete((void*)@this);
}
return @this;
}
}

/// <summary>
/// cph and cpi are empty, as are cpn, cpo, cpp and cpr. cpj returns 1 for any enumAbfolge.
/// </summary>
internal static unsafe void cph(calbeto.CPrintModule* @this)
{
}

internal static unsafe void cpi(calbeto.CPrintModule* @this, CPropertySheet* pPropSheet)
{
}

internal static unsafe int cpj(calbeto.CPrintModule* @this, calbeto.CPrintModule.Abfolge enumAbfolge)
{
return 1;
}

[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
internal static unsafe bool cpk(calbeto.CPrintModule* @this)
{
return *(byte*)((nint)@this + 108) != 0;
}

/// <summary>
/// Returns the pointer stored at offset 16; CPrintModule_GetFmbEditDoc reads offset 12 instead.
/// </summary>
internal static unsafe calbeto.FmbInfo* CPrintModule_GetFmbInfo(calbeto.CPrintModule* @this)
{
return *(calbeto.FmbInfo**)((nint)@this + 16);
}

internal static unsafe calbeto.CFmbEditDoc* CPrintModule_GetFmbEditDoc(calbeto.CPrintModule* @this)
{
return *(calbeto.CFmbEditDoc**)((nint)@this + 12);
}

internal static unsafe void cpn(calbeto.CPrintModule* @this)
{
}

internal static unsafe void cpo(calbeto.CPrintModule* @this)
{
}

internal static unsafe void cpp(calbeto.CPrintModule* @this)
{
}

[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
internal static unsafe bool cpq(calbeto.CPrintModule* @this)
{
return *(byte*)((nint)@this + 140) != 0;
}

internal static unsafe void cpr(calbeto.CPrintModule* @this)
{
}

/// <summary>
/// Both layout types start with two strings at 0 and 4. LayoutModificationParam adds two vectors 12
/// bytes apart, at 8 and 20, each copied by cqr.
/// </summary>
internal static unsafe calbeto.LayoutModificationData* LayoutModificationData_Assign(calbeto.LayoutModificationData* @this, calbeto.LayoutModificationData* A_0)
{
{
eiv((ATL.cl*)@this, (ATL.cl*)A_0);
eiv((ATL.cl*)((nint)@this + 4), (ATL.cl*)((nint)A_0 + 4));
return @this;
}
}

internal static unsafe calbeto.LayoutModificationParam* LayoutModificationParam_Assign(calbeto.LayoutModificationParam* @this, calbeto.LayoutModificationParam* A_0)
{
{
eiv((ATL.cl*)@this, (ATL.cl*)A_0);
eiv((ATL.cl*)((nint)@this + 4), (ATL.cl*)((nint)A_0 + 4));
cqr((std.ui*)((nint)@this + 8), (std.ui*)((nint)A_0 + 8));
cqr((std.ui*)((nint)@this + 20), (std.ui*)((nint)A_0 + 20));
return @this;
}
}

/// <summary>
/// Each FastReports wrapper passes the int at offset 4 of the unmanaged object as the first
/// argument to its helper and adds nothing else.
/// </summary>
internal static unsafe void cqb(calbeto.FastReportsPrintAdapterImpl_Unmanaged* @this)
{
{
dtt(*(int*)((nint)@this + 4));
}
}

internal static unsafe void FastReportsPrintAdapterImpl_Unmanaged_StartNewPage(calbeto.FastReportsPrintAdapterImpl_Unmanaged* @this)
{
{
FastReportsPrintAdapterImpl_StartNewPage(*(int*)((nint)@this + 4));
}
}

[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
internal static unsafe bool cqd(calbeto.FastReportsPrintAdapterImpl_Unmanaged* @this)
{
return dtv(*(int*)((nint)@this + 4));
}

internal static unsafe void cqf(calbeto.FastReportsPrintAdapterImpl_Unmanaged* @this)
{
{
dtx(*(int*)((nint)@this + 4));
}
}

internal static unsafe void FastReportsPrintAdapterImpl_Unmanaged_SetInitialPageNumber(calbeto.FastReportsPrintAdapterImpl_Unmanaged* @this, int firstPage)
{
{
FastReportsPrintAdapterImpl_SetInitialPageNumber(*(int*)((nint)@this + 4), firstPage);
}
}

internal static unsafe void cqj(calbeto.FastReportsPrintAdapterImpl_Unmanaged* @this, calbeto.CPrintModule* pModule, std.xa* headerFMBs)
{
{
dud(*(int*)((nint)@this + 4), pModule, headerFMBs);
}
}

internal static unsafe void cqk(calbeto.FastReportsPrintAdapterImpl_Unmanaged* @this, calbeto.CPrintModule* pModule)
{
{
due(*(int*)((nint)@this + 4), pModule);
}
}

internal static unsafe void cqn(calbeto.FastReportsPrintAdapterImpl_Unmanaged* @this)
{
{
dug(*(int*)((nint)@this + 4));
}
}

/// <summary>
/// True only when eko returns 0.
/// </summary>
[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
internal static unsafe bool CString_Equals(ATL.cl* str1, char* psz2)
{
int x;
{
if (eko(str1, psz2) == 0) x = 1; else x = 0;
return x != 0;
}
}

internal static unsafe void cqq(std.ui* @this)
{
cra(@this);
}

/// <summary>
/// The vector keeps three pointers: first at 0, last at 4 and end of storage at 8. Elements are 8
/// bytes, so each distance is shifted right by 3.
/// </summary>
internal static unsafe uint LayoutModificationDataVector_Capacity(std.ui* @this)
{
// Example: first at 1000 and end of storage at 1032 give (1032 - 1000) >> 3 = 4 slots.
return (uint)(*(int*)((nint)@this + 8) - *(int*)@this >> 3);
}

/// <summary>
/// Begin and End build an iterator through crn from the first or last pointer, then return the h
/// they were given.
/// </summary>
internal static unsafe std.ty* LayoutModificationDataVector_Begin(std.ui* @this, std.ty* h)
{
{
crn(h, *(calbeto.LayoutModificationData**)@this, (std._Container_base0*)@this);
return h;
}
}

internal static unsafe std.ty* LayoutModificationDataVector_End(std.ui* @this, std.ty* h)
{
{
crn(h, *(calbeto.LayoutModificationData**)((nint)@this + 4), (std._Container_base0*)@this);
return h;
}
}

/// <summary>
/// With first at 1000 and last at 1024 the size is 3.
/// </summary>
internal static unsafe uint LayoutModificationDataVector_Size(std.ui* @this)
{
return (uint)(*(int*)((nint)@this + 4) - *(int*)@this >> 3);
}

/// <summary>
/// Equal first and last pointers mean empty, though storage may still be allocated.
/// </summary>
[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
internal static unsafe bool LayoutModificationDataVector_Empty(std.ui* @this)
{
int x;
{
if (*(int*)@this == *(int*)((nint)@this + 4)) x = 1; else x = 0;
return x != 0;
}
}

/// <summary>
/// Runs cqz over the live range, then sets last back to first. The storage and its capacity stay.
/// </summary>
internal static unsafe void LayoutModificationDataVector_Clear(std.ui* @this)
{
ekl((std._Container_base0*)@this);
// cqz must run before last is reset, because it needs the old last pointer as the end of the
// range.
cqz(@this, *(calbeto.LayoutModificationData**)@this, *(calbeto.LayoutModificationData**)((nint)@this + 4));
*(int*)((nint)@this + 4) = *(int*)@this;
}

/// <summary>
/// Zeroes the three vector pointers through crm and never reads A_0.
/// </summary>
internal static unsafe std.uj* crb(std.uj* @this, std.uk* A_0)
{
crm((std.ur*)@this);
return @this;
}

internal static unsafe void crc(std.uj* @this, std.ul* A_0)
{
}

internal static unsafe std.ul* crd(std.uj* @this, std.ul* h)
{
{
crj(h);
return h;
}
}

internal static unsafe void crf(std.ul* @this, calbeto.LayoutModificationData* _Ptr, uint _Count)
{
cri((std.uk*)@this, _Ptr, _Count);
}

/// <summary>
/// Frees _Ptr with delete and ignores the count argument.
/// </summary>
internal static unsafe void cri(std.uk* @this, calbeto.LayoutModificationData* _Ptr, uint __unnamed001)
{
delete((void*)_Ptr);
}

internal static unsafe std.ul* crj(std.ul* @this)
{
crp((std.uk*)@this);
return @this;
}

internal static unsafe std.ul* crj(std.ul* @this, std.uk* _Right)
{
crp((std.uk*)@this, _Right);
return @this;
}

internal static unsafe calbeto.LayoutModificationData* crk(std.ul* @this, uint _Count)
{
{
return crq((std.uk*)@this, _Count);
}
}

internal static unsafe std.uk* crl(std.uk* @this, std.uk* _Al)
{
{
cro(_Al, @this);
return @this;
}
}

/// <summary>
/// All three pointers start at 0, which LayoutModificationDataVector_Empty reports as empty.
/// </summary>
internal static unsafe std.ur* crm(std.ur* @this)
{
*(int*)@this = 0;
*(int*)((nint)@this + 4) = 0;
*(int*)((nint)@this + 8) = 0;
return @this;
}

/// <summary>
/// Stores the element pointer as a 32-bit int, then adopts the container through
/// IteratorBase0_Adopt, whose body is empty.
/// </summary>
internal static unsafe std.ty* crn(std.ty* @this, calbeto.LayoutModificationData* _Parg, std._Container_base0* _Pvector)
{
{
*(int*)@this = (int)_Parg;
IteratorBase0_Adopt((std._Iterator_base0*)@this, (void*)_Pvector);
}
return @this;
}

internal static unsafe std.uk* cro(std.uk* _Right, std.uk* A_0)
{
crp(A_0, _Right);
return A_0;
}

internal static unsafe std.uk* crp(std.uk* @this)
{
return @this;
}

[System.Runtime.CompilerServices.SpecialName]
internal static unsafe std.uk* crp(std.uk* @this, std.uk* A_0)
{
return @this;
}

/// <summary>
/// Forwards to cta with a null hint, so cta's allocation rules apply.
/// </summary>
internal static unsafe calbeto.LayoutModificationData* crq(std.uk* @this, uint _Count)
{
{
return cta(_Count, null);
}
}

internal static unsafe uint crr(std.ul* @this)
{
{
return crs((std.uk*)@this);
}
}

internal static unsafe uint crs(std.uk* A_0)
{
{
return crt(A_0);
}
}

/// <summary>
/// The largest count the allocator reports. cta uses the same bound, and 536870911 * 8 = 4294967288
/// bytes still fits in a uint.
/// </summary>
internal static unsafe uint crt(std.uk* @this)
{
return 536870911;
}

/// <summary>
/// Writes newValue into the slot that ctm returns for key.
/// </summary>
internal static unsafe void cru(ut* @this, int key, int newValue)
{
*ctm(@this, key) = newValue;
}

/// <summary>
/// Each smart pointer copy constructor first sets itself to 0. It then passes the source's raw
/// 32-bit value to its setter: ctn, ctp, ctr, cty, cum or cuo.
/// </summary>
[System.Runtime.CompilerServices.SpecialName]
internal static unsafe calbeto.ud* CPrintDocItemPtr_Construct(calbeto.ud* @this, calbeto.ud* rSmartPtr)
{
*(int*)@this = 0;
ctn(@this, *(int*)rSmartPtr);
return @this;
}

internal static unsafe void CPrintDocItemPtr_Destruct(calbeto.ud* @this)
{
cto(@this);
}

[System.Runtime.CompilerServices.SpecialName]
internal static unsafe calbeto.uf* DruckDialogOptionenPtr_Construct(calbeto.uf* @this, calbeto.uf* rSmartPtr)
{
*(int*)@this = 0;
ctp(@this, *(int*)rSmartPtr);
return @this;
}

internal static unsafe void DruckDialogOptionenPtr_Destruct(calbeto.uf* @this)
{
ctq(@this);
}

[System.Runtime.CompilerServices.SpecialName]
internal static unsafe calbeto.uv* crz(calbeto.uv* @this, calbeto.uv* rSmartPtr)
{
*(int*)@this = 0;
ctr(@this, *(int*)rSmartPtr);
return @this;
}

internal static unsafe void csa(calbeto.uv* @this)
{
cts(@this);
}

internal static unsafe calbeto.uv* csb(calbeto.uv* @this, calbeto.uv* rSmartPtr)
{
{
// A pointer assigned to itself is left alone; otherwise ctr takes the source's raw value.
if ((nint)@this != (nint)rSmartPtr) ctr(@this, *(int*)rSmartPtr);
return @this;
}
}

[System.Runtime.CompilerServices.SpecialName]
internal static unsafe calbeto.ue* CPrintBlockPtr_Construct(calbeto.ue* @this, calbeto.ue* rSmartPtr)
{
*(int*)@this = 0;
cty(@this, *(int*)rSmartPtr);
return @this;
}

internal static unsafe void CPrintBlockPtr_Destruct(calbeto.ue* e)
{
ctz(e);
}

/// <summary>
/// After the base step through cbx, the branch depends on ccc(A_0). When it is nonzero, ejj writes
/// the count at offset 8; otherwise cua receives eji's value and -1. Either way ekq then gets the
/// pointer at offset 4 and the count at offset 8, and in the second case it reads offset 8 only
/// after cua has run.
/// </summary>
internal static unsafe void csk(uz* e, CArchive* A_0)
{
cbx((CObject*)e, A_0);
if (ccc(A_0) != 0)
{
ejj(A_0, (uint)(*(int*)((nint)e + 8)));
}
else
{
cua(e, (int)eji(A_0), (int)-1);
}
ekq(A_0, *(int*)((nint)e + 4), *(int*)((nint)e + 8));
}

[System.Runtime.CompilerServices.SpecialName]
internal static unsafe calbeto.ug* TeddyModulOptionenPtr_Construct(calbeto.ug* @this, calbeto.ug* rSmartPtr)
{
*(int*)@this = 0;
cum(@this, *(int*)rSmartPtr);
return @this;
}

internal static unsafe void TeddyModulOptionenPtr_Destruct(calbeto.ug* @this)
{
cun(@this);
}

[System.Runtime.CompilerServices.SpecialName]
internal static unsafe calbeto.uh* CPrintInterfacePtr_Construct(calbeto.uh* @this, calbeto.uh* rSmartPtr)
{
*(int*)@this = 0;
cuo(@this, *(int*)rSmartPtr);
return @this;
}

internal static unsafe void CPrintInterfacePtr_Destruct(calbeto.uh* @this)
{
cup(@this);
}

/// <summary>
/// Returns the negation of cur.
/// </summary>
[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
internal static unsafe bool csw(std.ul* _Left, std.ul* _Right)
{
int x;
{
if (!cur(_Left, _Right)) x = 1; else x = 0;
return x != 0;
}
}

/// <summary>
/// These overloads compute cus of two pointer arguments and pass it as a fourth argument to the
/// four-argument form.
/// </summary>
internal static unsafe calbeto.LayoutModificationData* csx(calbeto.LayoutModificationData* _First, calbeto.LayoutModificationData* _Last, calbeto.LayoutModificationData* _Dest)
{
{
return csx(_First, _Last, _Dest, cus(_First, _Dest));
}
}

internal static unsafe void csz(calbeto.LayoutModificationData* _First, calbeto.LayoutModificationData* _Last, std.ul* _Al)
{
csz(_First, _Last, _Al, cus(_First, _Last));
}

internal static unsafe calbeto.LayoutModificationData* cta(uint _Count, calbeto.LayoutModificationData* __unnamed001)
{
void* @var = default;
if (_Count != 0)
{
if (536870911 >= _Count)
{
@var = @new(_Count * 8u);
}
if (@var == null) eki();
}
return (calbeto.LayoutModificationData*)@var;
}

internal static unsafe void* CString_DeletingDestruct(ATL.cl* @this, uint A_0)
{
{
eiu(@this);
if ((A_0 & 1u) != 0)
{
delete((void*)@this);
}
return @this;
}
}

/// <summary>
/// Calls cuh with 0.
/// </summary>
internal static unsafe void ctj(calbeto.vm* e)
{
cuh(e, (int)0);
}

/// <summary>
/// Uses the int overload, which only zeroes the pointer.
/// </summary>
internal static unsafe void ctl(calbeto.ue* e)
{
CPrintBlockPtr_Construct(e, (int)0);
}

/// <summary>
/// Assigns newValue through eiv into the slot that cvf returns for key.
/// </summary>
internal static unsafe void ctv(uw* @this, calbeto.CPrintBlock* key, ATL.cl* newValue)
{
eiv(cvf(@this, key), newValue);
}

/// <summary>
/// Same chunked transfer as the 12-byte SerializeElements, for an array of 4-byte print block
/// pointers.
/// </summary>
internal static unsafe void SerializeElements(CArchive* ar, calbeto.CPrintBlock** pElements, int nCount)
{
uint e;
uint h;
uint p;
calbeto.CPrintBlock** r;
uint s;
calbeto.CPrintBlock** t;
int x;
{
if (nCount != 0 && pElements == null) x = 0; else x = 1;
if (
x == 0) AfxThrowInvalidArgException();
if (ccc(ar) != 0)
{
h = (uint)nCount;
t = pElements;
while (h > 0)
{
// 536870911 * 4 = 2147483644 bytes, which still fits in an int for the pointer advance.
if (h < 536870911) { s = h; } else { s = 536870911; }
ejh(ar, t, s * 4u);
h = unchecked((uint)(h - s));
t = (calbeto.CPrintBlock**)((nint)t + (int)(s * 4u));
}
}
else
{
e = (uint)nCount;
r = pElements;
while (e > 0)
{
if (e < 536870911) { p = e; } else { p = 536870911; }
cce(ar, r, p * 4u);
e = unchecked((uint)(e - p));
r = (calbeto.CPrintBlock**)((nint)r + (int)(p * 4u));
}
}
}
}

/// <summary>
/// Ignores A_0 and only sets the pointer to 0.
/// </summary>
internal static unsafe calbeto.ue* CPrintBlockPtr_Construct(calbeto.ue* @this, int A_0)
{
{
*(int*)@this = 0;
return @this;
}
}

}
