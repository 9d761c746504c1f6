internal partial class Module1 {
    [System.Runtime.CompilerServices.SpecialName]
    internal static unsafe std.exception_ptr* CopyConstructExceptionPtr(std.exception_ptr* self, std.exception_ptr* _Rhs) {
        __ExceptionPtrCopy((void*)self, (void*)_Rhs);
        return self;
    }
    [System.Runtime.CompilerServices.SpecialName]
    internal static unsafe std._Iterator_base12* CopyConstructIteratorBase12(std._Iterator_base12* self, std._Iterator_base12* _Right) {
        *(int*)self = 0;
        *(int*)((nint)self + 4) = 0;
        AssignIteratorBase12(self, _Right);
        return self;
    }
    internal static unsafe void DestroyIteratorBase12(std._Iterator_base12* self) {
    }
    [System.Runtime.CompilerServices.SpecialName]
    internal static unsafe std.EmptyTag* AssignEmptyTag(std.EmptyTag* self, std.EmptyTag* other) {
        return self;
    }
    internal static unsafe void CellsWorkbookDestruct(calbeto.CellsWorkbook* self) {
        calbeto.CellsWorkbookImpl* impl = *(calbeto.CellsWorkbookImpl**)self;
        void* deleted;
        if (impl != null) {
            deleted = CellsWorkbookImplDelete(impl, 1u);
        } else {
            deleted = null;
        }
        *(int*)self = 0;
    }
    internal static unsafe void* CellsWorkbookImplDelete(calbeto.CellsWorkbookImpl* self, uint flags) {
        CellsWorkbookImplDestruct(self);
        if ((flags & 1u) != 0u) {
            delete((void*)self);
        }
        return (void*)self;
    }
    internal static unsafe void CellsWorkbookCalculateFormula(calbeto.CellsWorkbook* self) {
        CellsWorkbookImplCalculateFormula(*(calbeto.CellsWorkbookImpl**)self);
    }
    internal static unsafe byte* CellsWorkbookGetFileBytes(calbeto.CellsWorkbook* self, int* nLength) {
        return CellsWorkbookImplGetFileBytes(*(calbeto.CellsWorkbookImpl**)self, nLength);
    }
    internal static unsafe void CellsWorkbookLoad(calbeto.CellsWorkbook* self, byte* pFileBytes, int nLength) {
        CellsWorkbookImplLoad(*(calbeto.CellsWorkbookImpl**)self, pFileBytes, nLength);
    }
    internal static unsafe void CellsWorkbookClearSheet(calbeto.CellsWorkbook* self, int nIndex) {
        CellsWorkbookImplClearSheet(*(calbeto.CellsWorkbookImpl**)self, nIndex);
    }
    internal static unsafe void CellsWorkbookInsertRow(calbeto.CellsWorkbook* self, int nSheet, int nTo) {
        CellsWorkbookImplInsertRow(*(calbeto.CellsWorkbookImpl**)self, nSheet, nTo);
    }
    internal static unsafe void CellsWorkbookMoveRow(calbeto.CellsWorkbook* self, int nSheet, int nFrom, int nTo) {
        CellsWorkbookImplMoveRow(*(calbeto.CellsWorkbookImpl**)self, nSheet, nFrom, nTo);
    }
    internal static unsafe void CellsWorkbookCopyRow(calbeto.CellsWorkbook* self, int nSheet, int nRow, int nTo) {
        CellsWorkbookImplCopyRow(*(calbeto.CellsWorkbookImpl**)self, nSheet, nRow, nTo);
    }
    internal static unsafe void CellsWorkbookDeleteRow(calbeto.CellsWorkbook* self, int nSheet, int nRow) {
        CellsWorkbookImplDeleteRow(*(calbeto.CellsWorkbookImpl**)self, nSheet, nRow);
    }
    internal static unsafe void CellsWorkbookInsertCol(calbeto.CellsWorkbook* self, int nSheet, int nTo) {
        CellsWorkbookImplInsertCol(*(calbeto.CellsWorkbookImpl**)self, nSheet, nTo);
    }
    internal static unsafe void CellsWorkbookMoveCol(calbeto.CellsWorkbook* self, int nSheet, int nFrom, int nTo) {
        CellsWorkbookImplMoveCol(*(calbeto.CellsWorkbookImpl**)self, nSheet, nFrom, nTo);
    }
    internal static unsafe void CellsWorkbookCopyCol(calbeto.CellsWorkbook* self, int nSheet, int nCol, int nTo) {
        CellsWorkbookImplCopyCol(*(calbeto.CellsWorkbookImpl**)self, nSheet, nCol, nTo);
    }
    internal static unsafe void CellsWorkbookDeleteCol(calbeto.CellsWorkbook* self, int nSheet, int nCol) {
        CellsWorkbookImplDeleteCol(*(calbeto.CellsWorkbookImpl**)self, nSheet, nCol);
    }
    internal static unsafe void CellsWorkbookSetCellValue(calbeto.CellsWorkbook* self, int nCellValue, int nSheetIndex, int nRowIndex, int nColumnIndex) {
        CellsWorkbookImplSetCellValue(*(calbeto.CellsWorkbookImpl**)self, nCellValue, nSheetIndex, nRowIndex, nColumnIndex);
    }
    internal static unsafe void CellsWorkbookSetCellValue(calbeto.CellsWorkbook* self, double dCellValue, int nSheetIndex, int nRowIndex, int nColumnIndex) {
        CellsWorkbookImplSetCellValue(*(calbeto.CellsWorkbookImpl**)self, dCellValue, nSheetIndex, nRowIndex, nColumnIndex);
    }
    internal static unsafe void CellsWorkbookSetCellNumberFormat(calbeto.CellsWorkbook* self, int nFormat, int nSheetIndex, int nRowIndex, int nColumnIndex) {
        CellsWorkbookImplSetCellNumberFormat(*(calbeto.CellsWorkbookImpl**)self, nFormat, nSheetIndex, nRowIndex, nColumnIndex);
    }
    internal static unsafe void CellsWorkbookSetCellReadOnly(calbeto.CellsWorkbook* self, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool bReadOnly, int nSheetIndex, int nRowIndex, int nColumnIndex) {
        CellsWorkbookImplSetCellReadOnly(*(calbeto.CellsWorkbookImpl**)self, bReadOnly, nSheetIndex, nRowIndex, nColumnIndex);
    }
    internal static unsafe double CellsWorkbookGetCellDouble(calbeto.CellsWorkbook* self, int nSheetIndex, int nRowIndex, int nColumnIndex) {
        return CellsWorkbookImplGetCellDouble(*(calbeto.CellsWorkbookImpl**)self, nSheetIndex, nRowIndex, nColumnIndex);
    }
    internal static unsafe int CellsWorkbookGetCellInt(calbeto.CellsWorkbook* self, int nSheetIndex, int nRowIndex, int nColumnIndex) {
        return CellsWorkbookImplGetCellInt(*(calbeto.CellsWorkbookImpl**)self, nSheetIndex, nRowIndex, nColumnIndex);
    }
    internal static unsafe ATL.COleDateTime* CellsWorkbookGetCellDate(calbeto.CellsWorkbook* self, ATL.COleDateTime* result, int nSheetIndex, int nRowIndex, int nColumnIndex) {
        CellsWorkbookImplGetCellDate(*(calbeto.CellsWorkbookImpl**)self, result, nSheetIndex, nRowIndex, nColumnIndex);
        return result;
    }
    internal static unsafe void CellsWorkbookRemoveCellNames(calbeto.CellsWorkbook* self, int sheetIndex) {
        CellsWorkbookImplRemoveCellNames(*(calbeto.CellsWorkbookImpl**)self, sheetIndex);
    }
    internal static unsafe void CellsWorkbookSetCellNames(calbeto.CellsWorkbook* self, std.CellNameVector* rgCellNames) {
        CellsWorkbookImplSetCellNames(*(calbeto.CellsWorkbookImpl**)self, rgCellNames);
    }
    internal static unsafe calbeto.CellsWorkbookImpl* CellsWorkbookImplConstruct(calbeto.CellsWorkbookImpl* self) {
        *(int*)self = -1;
        *(int*)self = calbeto.CellsWorkbookRegistry.NextID();
        return self;
    }
    internal static unsafe void CellsWorkbookImplDestruct(calbeto.CellsWorkbookImpl* self) {
        calbeto.CellsWorkbookRegistry.RemoveInstance(*(int*)self);
        *(int*)self = -1;
    }
    internal static unsafe void CellsWorkbookImplCalculateFormula(calbeto.CellsWorkbookImpl* self) {
        calbeto.CellsWorkbookRegistry.GetInstance(*(int*)self).CalculateFormula();
    }
    internal static unsafe void CellsWorkbookImplLoad(calbeto.CellsWorkbookImpl* self, byte* pFileBytes, int nLength) {
        byte[] bytes = null;
        System.IO.MemoryStream stream = null;
        bytes = new byte[nLength];
        nint source = new System.IntPtr((void*)pFileBytes);
        System.Runtime.InteropServices.Marshal.Copy(source, bytes, 0, nLength);
        stream = new System.IO.MemoryStream();
        stream.Write(bytes, 0, bytes.Length);
        calbeto.CellsWorkbookRegistry.GetInstance(*(int*)self).Load((System.IO.Stream)stream);
    }
    internal static unsafe void CellsWorkbookImplClearSheet(calbeto.CellsWorkbookImpl* self, int nIndex) {
        calbeto.CellsWorkbookRegistry.GetInstance(*(int*)self).ClearSheet(nIndex);
    }
    internal static unsafe void CellsWorkbookImplInsertRow(calbeto.CellsWorkbookImpl* self, int nSheet, int nTo) {
        calbeto.CellsWorkbookRegistry.GetInstance(*(int*)self).InsertRow(nSheet, nTo);
    }
    internal static unsafe void CellsWorkbookImplMoveRow(calbeto.CellsWorkbookImpl* self, int nSheet, int nFrom, int nTo) {
        calbeto.CellsWorkbookRegistry.GetInstance(*(int*)self).MoveRow(nSheet, nFrom, nTo);
    }
    internal static unsafe void CellsWorkbookImplCopyRow(calbeto.CellsWorkbookImpl* self, int nSheet, int nRow, int nTo) {
        calbeto.CellsWorkbookRegistry.GetInstance(*(int*)self).CopyRow(nSheet, nRow, nTo);
    }
    internal static unsafe void CellsWorkbookImplDeleteRow(calbeto.CellsWorkbookImpl* self, int nSheet, int nRow) {
        calbeto.CellsWorkbookRegistry.GetInstance(*(int*)self).DeleteRow(nSheet, nRow);
    }
    internal static unsafe void CellsWorkbookImplInsertCol(calbeto.CellsWorkbookImpl* self, int nSheet, int nTo) {
        calbeto.CellsWorkbookRegistry.GetInstance(*(int*)self).InsertCol(nSheet, nTo);
    }
    internal static unsafe void CellsWorkbookImplMoveCol(calbeto.CellsWorkbookImpl* self, int nSheet, int nFrom, int nTo) {
        calbeto.CellsWorkbookRegistry.GetInstance(*(int*)self).MoveCol(nSheet, nFrom, nTo);
    }
    internal static unsafe void CellsWorkbookImplCopyCol(calbeto.CellsWorkbookImpl* self, int nSheet, int nCol, int nTo) {
        calbeto.CellsWorkbookRegistry.GetInstance(*(int*)self).CopyCol(nSheet, nCol, nTo);
    }
    internal static unsafe void CellsWorkbookImplDeleteCol(calbeto.CellsWorkbookImpl* self, int nSheet, int nCol) {
        calbeto.CellsWorkbookRegistry.GetInstance(*(int*)self).DeleteCol(nSheet, nCol);
    }
    internal static unsafe void CellsWorkbookImplSetCellValue(calbeto.CellsWorkbookImpl* self, int nCellValue, int nSheetIndex, int nRowIndex, int nColumnIndex) {
        calbeto.CellsWorkbookRegistry.GetInstance(*(int*)self).SetCellValue((object)nCellValue, nSheetIndex, nRowIndex, nColumnIndex);
        calbeto.CellsWorkbookRegistry.GetInstance(*(int*)self).SetCellNumberFormat(1, nSheetIndex, nRowIndex, nColumnIndex);
    }
    internal static unsafe void CellsWorkbookImplSetCellValue(calbeto.CellsWorkbookImpl* self, double dCellValue, int nSheetIndex, int nRowIndex, int nColumnIndex) {
        calbeto.CellsWorkbookRegistry.GetInstance(*(int*)self).SetCellValue((object)dCellValue, nSheetIndex, nRowIndex, nColumnIndex);
        calbeto.CellsWorkbookRegistry.GetInstance(*(int*)self).SetCellNumberFormat(2, nSheetIndex, nRowIndex, nColumnIndex);
    }
    internal static unsafe void CellsWorkbookImplSetCellNumberFormat(calbeto.CellsWorkbookImpl* self, int nFormat, int nSheetIndex, int nRowIndex, int nColumnIndex) {
        calbeto.CellsWorkbookRegistry.GetInstance(*(int*)self).SetCellNumberFormat(nFormat, nSheetIndex, nRowIndex, nColumnIndex);
    }
    internal static unsafe void CellsWorkbookImplSetCellReadOnly(calbeto.CellsWorkbookImpl* self, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool bReadOnly, int nSheetIndex, int nRowIndex, int nColumnIndex) {
        calbeto.CellsWorkbookRegistry.GetInstance(*(int*)self).SetCellProtected(nSheetIndex, nRowIndex, nColumnIndex, bReadOnly);
    }
    internal static unsafe double CellsWorkbookImplGetCellDouble(calbeto.CellsWorkbookImpl* self, int nSheetIndex, int nRowIndex, int nColumnIndex) {
        double result = 0d;
        try {
            QuariNex.iTWO.Office.Client.Common.CALBETOCellWorkbook workbook = calbeto.CellsWorkbookRegistry.GetInstance(*(int*)self);
            if ((object)workbook != null) {
                object cellValue = workbook.GetCellValue(nSheetIndex, nRowIndex, nColumnIndex);
                if (cellValue != null) {
                    result = (double)cellValue;
                }
            }
        } catch (System.InvalidCastException) {
        }
        return result;
    }
    internal static unsafe int CellsWorkbookImplGetCellInt(calbeto.CellsWorkbookImpl* self, int nSheetIndex, int nRowIndex, int nColumnIndex) {
        int result = 0;
        try {
            QuariNex.iTWO.Office.Client.Common.CALBETOCellWorkbook workbook = calbeto.CellsWorkbookRegistry.GetInstance(*(int*)self);
            if ((object)workbook != null) {
                object cellValue = workbook.GetCellValue(nSheetIndex, nRowIndex, nColumnIndex);
                if (cellValue != null) {
                    result = (int)cellValue;
                }
            }
        } catch (System.InvalidCastException) {
        }
        return result;
    }
    internal static unsafe void CellsWorkbookImplRemoveCellNames(calbeto.CellsWorkbookImpl* self, int sheetIndex) {
        try {
            QuariNex.iTWO.Office.Client.Common.CALBETOCellWorkbook workbook = calbeto.CellsWorkbookRegistry.GetInstance(*(int*)self);
            if ((object)workbook != null) {
                workbook.RemoveCellNamesToSheet(sheetIndex);
            }
        } catch (System.Exception) {
        }
    }
    internal static unsafe void CellNameVectorClear(std.CellNameVector* self) {
        ContainerBaseOrphanAll((std._Container_base0*)self);
        CellNameVectorDestroy(self, *(std.CellNameItem**)self, *(std.CellNameItem**)((nint)self + 4));
        *(int*)((nint)self + 4) = *(int*)self;
    }
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool CellNameVectorInside(std.CellNameVector* self, std.CellNameItem* _Ptr) {
        bool beforeEnd = (nuint)(nint)_Ptr < (uint)(*(int*)((nint)self + 4));
        bool notBeforeStart = (uint)(*(int*)self) <= (nuint)(nint)_Ptr;
        return beforeEnd && notBeforeStart;
    }
    internal static unsafe void CellNameVectorReserve(std.CellNameVector* self, uint _Count) {
        if (CellNameVectorUnusedCapacity(self) < _Count) {
            if (CellNameVectorMaxSize(self) - CellNameVectorSize(self) < _Count) {
                CellNameVectorThrowLengthError(self);
            }
            CellNameVectorReallocate(self, CellNameVectorGrowTo(self, CellNameVectorSize(self) + _Count));
        }
    }
    internal static unsafe void CellNameVectorOrphanRange(std.CellNameVector* self, std.CellNameItem* first, std.CellNameItem* last) {
    }
    internal static unsafe std.CellNameAllocator* CellNameVectorGetAllocator(std.CellNameVectorAlloc* self, std.CellNameAllocator* result) {
        CellNameAllocatorConstruct(result);
        return result;
    }
    internal static unsafe uint CellNameVectorUnusedCapacity(std.CellNameVector* self) {
        return (uint)(*(int*)((nint)self + 8) - *(int*)((nint)self + 4) >> 3);
    }
    internal static unsafe uint CellNameVectorSize(std.CellNameVector* self) {
        return (uint)(*(int*)((nint)self + 4) - *(int*)self >> 3);
    }
    internal static unsafe uint CellNameVectorGrowTo(std.CellNameVector* self, uint _Count) {
        uint capacity = CellNameVectorCapacity(self);
        int grown;
        if (CellNameVectorMaxSize(self) - capacity / 2u < capacity) {
            grown = 0;
        } else {
            grown = (int)(capacity + capacity / 2u);
        }
        capacity = (uint)grown;
        if (capacity < _Count) {
            capacity = _Count;
        }
        return capacity;
    }
    internal static unsafe std.CellNameAllocator* CellNameAllocatorConstruct(std.CellNameAllocator* self) {
        CellNameAllocatorBaseConstruct((std.CellNameAllocatorBase*)self);
        return self;
    }
    internal static unsafe uint CellNameVectorCapacity(std.CellNameVector* self) {
        return (uint)(*(int*)((nint)self + 8) - *(int*)self >> 3);
    }
    internal static unsafe std.CellNameAllocatorBase* CellNameAllocatorBaseConstruct(std.CellNameAllocatorBase* self) {
        return self;
    }
    internal static unsafe std.CellNameItem* CellNameAllocatorAllocate(std.CellNameAllocator* self, uint _Count) {
        return CellNameAllocatorBaseAllocate((std.CellNameAllocatorBase*)self, _Count);
    }
    internal static unsafe void CellNameAllocatorDeallocate(std.CellNameAllocator* self, std.CellNameItem* _Ptr, uint _Count) {
        CellNameAllocatorBaseDeallocate((std.CellNameAllocatorBase*)self, _Ptr, _Count);
    }
    internal static unsafe uint CellNameAllocatorMaxSize(std.CellNameAllocator* self) {
        return CellNameAllocatorTraitsMaxSize((std.CellNameAllocatorBase*)self);
    }
    internal static unsafe void CellNameAllocatorBaseDeallocate(std.CellNameAllocatorBase* self, std.CellNameItem* _Ptr, uint count) {
        delete((void*)_Ptr);
    }
    internal static unsafe std.CellNameItem* CellNameAllocatorBaseAllocate(std.CellNameAllocatorBase* self, uint _Count) {
        return AllocateCellNames(_Count, null);
    }
    internal static unsafe uint CellNameAllocatorTraitsMaxSize(std.CellNameAllocatorBase* _Al) {
        return CellNameAllocatorBaseMaxSize(_Al);
    }
    internal static unsafe uint CellNameAllocatorBaseMaxSize(std.CellNameAllocatorBase* self) {
        return 536870911u;
    }
    internal static unsafe std.CellNameItem* MoveCellName(std.CellNameItem* _Val) {
        return _Val;
    }
    internal static unsafe std.CellNameItem* ForwardCellName(std.CellNameItem* _Arg) {
        return _Arg;
    }
    internal static unsafe void CellNameAllocatorConstructElement(std.CellNameAllocator* self, std.CellNameItem* _Ptr, std.CellNameItem* _V0) {
        CellNameAllocatorTraitsConstruct((std.CellNameAllocatorBase*)self, _Ptr, ForwardCellName(_V0));
    }
    internal static unsafe void DestroyCellNameRange(std.CellNameItem* _First, std.CellNameItem* _Last, std.CellNameAllocator* _Al) {
        std._Nonscalar_ptr_iterator_tag category = GetPointerCategory(_First, _Last);
        DestroyCellNameRange(_First, _Last, _Al, category);
    }
    internal static unsafe ATL.CString* ForwardCString(ATL.CString* _Arg) {
        return _Arg;
    }
    internal static unsafe void CellNameAllocatorTraitsConstruct(std.CellNameAllocatorBase* _Al, std.CellNameItem* _Ptr, std.CellNameItem* _V0) {
        CellNameAllocatorBaseConstructElement(_Al, _Ptr, ForwardCellName(_V0));
    }
    internal static unsafe std._Nonscalar_ptr_iterator_tag GetPointerCategory(std.CellNameItem* first, std.CellNameItem* last) {
        std._Nonscalar_ptr_iterator_tag category, tag = default;
        category = tag;
        return category;
    }
    internal static unsafe std.CellNameItem* UninitializedMoveCellNames(std.CellNameItem* _First, std.CellNameItem* _Last, std.CellNameItem* _Dest, std.CellNameAllocator* _Al) {
        std._Nonscalar_ptr_iterator_tag category = GetPointerCategory(_First, _Dest);
        return UninitializedMoveCellNamesImpl(_First, _Last, _Dest, _Al, GetValueTypePointer(_First), category);
    }
    internal static unsafe ATL.CString* MoveCString(ATL.CString* _Arg) {
        return _Arg;
    }
    internal static unsafe void CellNameAllocatorDestroy(std.CellNameAllocator* self, std.CellNameItem* _Ptr) {
        CellNameAllocatorTraitsDestroy((std.CellNameAllocatorBase*)self, _Ptr);
    }
    internal static unsafe std.CellNameItem* GetValueTypePointer(std.CellNameItem* iterator) {
        return null;
    }
    internal static unsafe void CellNameAllocatorTraitsDestroy(std.CellNameAllocatorBase* _Al, std.CellNameItem* _Ptr) {
        CellNameAllocatorBaseDestroy(_Al, _Ptr);
    }
    internal static unsafe void CellNameAllocatorBaseDestroy(std.CellNameAllocatorBase* self, std.CellNameItem* _Ptr) {
        CellNameItemDelete(_Ptr, 0u);
    }
    internal static unsafe void* CellNameItemDelete(std.CellNameItem* self, uint flags) {
        CellNameItemDestruct(self);
        if ((flags & 1u) != 0u) {
            delete((void*)self);
        }
        return (void*)self;
    }
    internal static unsafe void delete(void* pointer, void* place) {
    }
    internal static unsafe void* @new(uint size, void* _Where) {
        return _Where;
    }
    internal static unsafe ATL.COleDateTime* OleDateTimeConstruct(ATL.COleDateTime* self, double dtSrc) {
        *(double*)self = dtSrc;
        *(int*)((nint)self + 8) = 0;
        return self;
    }
    internal static unsafe void OleDateTimeSetStatus(ATL.COleDateTime* self, ATL.COleDateTime.DateTimeStatus status) {
        *(int*)((nint)self + 8) = (int)status;
    }
    internal static unsafe ATL.COleDateTime* OleDateTimeConstructDefault(ATL.COleDateTime* self) {
        *(double*)self = 0d;
        *(int*)((nint)self + 8) = 0;
        return self;
    }
    internal static unsafe ATL.IAtlStringMgr* GetAtlStringManager() {
        return AfxGetStringManager();
    }
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool OleDateTimeGetAsSystemTime(ATL.COleDateTime* self, _SYSTEMTIME* sysTime) {
        return (int)OleDateTimeGetStatus(self) == 0 && VariantTimeToSystemTime(*(double*)self, sysTime) != 0;
    }
    internal static unsafe ATL.COleDateTime.DateTimeStatus OleDateTimeGetStatus(ATL.COleDateTime* self) {
        return (ATL.COleDateTime.DateTimeStatus)(*(int*)((nint)self + 8));
    }
    internal static unsafe calbeto.ClipboardHelper* ClipboardHelperAssign(calbeto.ClipboardHelper* self, calbeto.ClipboardHelper* other) {
        return self;
    }
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool CanEditWindow(CWnd* pWnd) {
        return IsEditWindow(pWnd) && IsWritableWindow(pWnd);
    }
    internal static unsafe void ExecuteCut(CFrameWnd* pFrame) {
        CWnd* focusWnd = WndGetFocus();
        System.Windows.Input.RoutedUICommand command = System.Windows.Input.ApplicationCommands.Cut;
        System.Windows.UIElement focused = (System.Windows.UIElement)(object)System.Windows.Input.Keyboard.FocusedElement;
        if ((object)focused != null && command.CanExecute((object)null, (System.Windows.IInputElement)focused)) {
            command.Execute((object)focused, (System.Windows.IInputElement)null);
        } else if (focusWnd != null && IsWindow(*(HWND__**)((nint)focusWnd + 32)) != 0) {
            SendMessageToWnd(focusWnd, 768u, 0u, 0);
        }
    }
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool ExecuteUndo(CFrameWnd* pFrame) {
        bool handled = false;
        CWnd* focusWnd = WndGetFocus();
        if (IsEditWindow(focusWnd) && SendMessageToWnd(focusWnd, 198u, 0u, 0) != 0) {
            if (focusWnd != null && IsWindow(*(HWND__**)((nint)focusWnd + 32)) != 0) {
                handled = true;
                SendMessageToWnd(focusWnd, 199u, 0u, 0);
            }
        } else {
            System.Windows.Input.RoutedUICommand command = System.Windows.Input.ApplicationCommands.Undo;
            System.Windows.UIElement focused = (System.Windows.UIElement)(object)System.Windows.Input.Keyboard.FocusedElement;
            if ((object)focused != null && command.CanExecute((object)null, (System.Windows.IInputElement)focused)) {
                handled = true;
                command.Execute((object)focused, (System.Windows.IInputElement)null);
            }
        }
        return handled;
    }
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool ExecuteRedo(CFrameWnd* pFrame) {
        bool handled = false;
        CWnd* focusWnd = WndGetFocus();
        if (IsEditWindow(focusWnd) && SendMessageToWnd(focusWnd, 1109u, 0u, 0) != 0) {
            if (focusWnd != null && IsWindow(*(HWND__**)((nint)focusWnd + 32)) != 0) {
                handled = true;
                SendMessageToWnd(focusWnd, 1108u, 0u, 0);
            }
        } else {
            System.Windows.Input.RoutedUICommand command = System.Windows.Input.ApplicationCommands.Redo;
            System.Windows.UIElement focused = (System.Windows.UIElement)(object)System.Windows.Input.Keyboard.FocusedElement;
            if ((object)focused != null && command.CanExecute((object)null, (System.Windows.IInputElement)focused)) {
                handled = true;
                command.Execute((object)focused, (System.Windows.IInputElement)null);
            }
        }
        return handled;
    }
    internal static unsafe void ExecuteClear(CFrameWnd* pFrame) {
        CWnd* focusWnd = WndGetFocus();
        if (focusWnd != null && IsWindow(*(HWND__**)((nint)focusWnd + 32)) != 0) {
            SendMessageToWnd(focusWnd, 771u, 0u, 0);
        }
    }
    internal static unsafe CWnd* WndGetParent(CWnd* self) {
        return WndFromHandle(GetParent(*(HWND__**)((nint)self + 32)));
    }
    internal static unsafe CWnd* WndGetFocus() {
        return WndFromHandle(GetFocus());
    }
    internal static unsafe int SendMessage(HWND__* hWnd, uint Msg, uint wParam, int lParam) {
        return SendMessageW(hWnd, Msg, wParam, lParam);
    }
    internal static unsafe int WndSendMessage(CWnd* self, uint message, uint wParam, int lParam) {
        return SendMessage(*(HWND__**)((nint)self + 32), message, wParam, lParam);
    }
    internal static unsafe int SendMessageToWnd(CWnd* self, uint message, uint wParam, int lParam) {
        return WndSendMessage(self, message, wParam, lParam);
    }
    internal static unsafe int GetClassName(HWND__* hWnd, char* lpClassName, int nMaxCount) {
        return GetClassNameW(hWnd, lpClassName, nMaxCount);
    }
    internal static unsafe HWND__* FindNextTabStop(HWND__* wnd, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool forward) {
        HWND__* current = wnd;
        HWND__* found = null;
        do {
            current = GetWindow(current, (uint)(forward ? 2 : 3));
            if (current == null) {
                current = GetWindow(wnd, (uint)(forward ? 0 : 1));
            }
            if ((nint)current == (nint)wnd) {
                break;
            }
            uint style = (uint)GetWindowLongW(current, -16);
            if ((style & 65536u) == 65536u) {
                found = current;
            }
        } while (found == null);
        return found;
    }
    internal static unsafe void IteratorBase0Adopt(std._Iterator_base0* self, void* parent) {
    }
    internal static unsafe void* MultiLangEditCtrlDelete(calbeto.MultiLangEditCtrl* self, uint flags) {
        MultiLangEditCtrlDestruct(self);
        if ((flags & 1u) != 0u) {
            MfcFreeObject((void*)self);
        }
        return (void*)self;
    }
    internal static unsafe void EventHelperAttach(MultiLangEditCtrlEventHelper* self, QuariNex.Controls.LangString langString) {
        langString.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(GetDelegateProxy((msclr.delegate_map.@internal.DelegateProxyFactory*)self, self).OnLangStringChanged);
    }
    internal static unsafe void EventHelperDetach(MultiLangEditCtrlEventHelper* self, QuariNex.Controls.LangString langString) {
        langString.PropertyChanged -= new System.ComponentModel.PropertyChangedEventHandler(GetDelegateProxy((msclr.delegate_map.@internal.DelegateProxyFactory*)self, self).OnLangStringChanged);
    }
    internal static unsafe CRuntimeClass* MultiLangEditCtrlGetBaseClass() {
        return CWndGetThisClass();
    }
    internal static unsafe void DdxMultiLangEditCtrl(CDataExchange* pDX, int nIDC, calbeto.MultiLangEditCtrl* ctrl) {
        if (*(int*)((nint)ctrl + 32) == 0) {
            HWND__* controlWnd = DataExchangePrepareCtrl(pDX, nIDC);
            if (WndSubclassWindow((CWnd*)ctrl, controlWnd) != 0) {
                if (!MultiLangEditCtrlInitialize(ctrl, true)) {
                    AfxThrowNotSupportedException();
                }
            } else {
                AfxThrowNotSupportedException();
            }
        }
    }
    internal static unsafe calbeto.WrapperRoot* WrapperRootConstruct(calbeto.WrapperRoot* self) {
        WrapperRootBaseConstruct((calbeto.WrapperRootBase*)self);
        return self;
    }
    internal static unsafe void WrapperRootDestruct(calbeto.WrapperRoot* self) {
        WrapperRootBaseDestruct((calbeto.WrapperRootBase*)self);
    }
    internal static unsafe int MultiLangEditCtrlPreCreateWindow(calbeto.MultiLangEditCtrl* self, tagCREATESTRUCTW* cs) {
        *(int*)((nint)cs + 40) = multiLangEditClassName;
        return WndPreCreateWindow((CWnd*)self, cs);
    }
    internal static unsafe void MultiLangEditCtrlSetLanguageIndicatorMode(calbeto.MultiLangEditCtrl* self, calbeto.MultiLangEditCtrl.LanguageIndicatorShowMode mode) {
        calbeto.MultiLangEditWrapper wrapper = calbeto.MultiLangEditWrapper.GetInstance(WndGetSafeHwnd((CWnd*)self));
        if (wrapper != null && (object)wrapper._wpfMultiLangEditControl != null) {
            wrapper._wpfMultiLangEditControl.LanguageIndicatorMode = mode;
        }
    }
    internal static void MultiLangEditCtrlSetDefaultLanguageIndicatorMode(calbeto.MultiLangEditCtrl.LanguageIndicatorShowMode mode) {
        defaultLanguageIndicatorMode = mode;
    }
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool MultiLangEditCtrlGetReadOnly(calbeto.MultiLangEditCtrl* self) {
        bool readOnly = false;
        calbeto.MultiLangEditWrapper wrapper = calbeto.MultiLangEditWrapper.GetInstance(WndGetSafeHwnd((CWnd*)self));
        if (wrapper != null && (object)wrapper._wpfMultiLangEditControl != null) {
            readOnly = wrapper._wpfMultiLangEditControl.IsReadOnly;
        }
        return readOnly;
    }
    internal static unsafe void MultiLangEditCtrlSetReadOnly(calbeto.MultiLangEditCtrl* self, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool readOnly) {
        calbeto.MultiLangEditWrapper wrapper = calbeto.MultiLangEditWrapper.GetInstance(WndGetSafeHwnd((CWnd*)self));
        if (wrapper != null && (object)wrapper._wpfMultiLangEditControl != null) {
            wrapper._wpfMultiLangEditControl.IsReadOnly = readOnly;
        }
    }
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool MultiLangEditCtrlGetMultiLine(calbeto.MultiLangEditCtrl* self) {
        bool multiLine = false;
        calbeto.MultiLangEditWrapper wrapper = calbeto.MultiLangEditWrapper.GetInstance(WndGetSafeHwnd((CWnd*)self));
        if (wrapper != null && (object)wrapper._wpfMultiLangEditControl != null) {
            multiLine = wrapper._wpfMultiLangEditControl.IsMultiLine;
        }
        return multiLine;
    }
    internal static unsafe void MultiLangEditCtrlSetMultiLine(calbeto.MultiLangEditCtrl* self, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool multiLine) {
        calbeto.MultiLangEditWrapper wrapper = calbeto.MultiLangEditWrapper.GetInstance(WndGetSafeHwnd((CWnd*)self));
        if (wrapper != null && (object)wrapper._wpfMultiLangEditControl != null) {
            wrapper._wpfMultiLangEditControl.IsMultiLine = multiLine;
        }
    }
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool MultiLangEditCtrlHasFocus(calbeto.MultiLangEditCtrl* self) {
        calbeto.MultiLangEditWrapper wrapper = calbeto.MultiLangEditWrapper.GetInstance(WndGetSafeHwnd((CWnd*)self));
        bool hasFocus;
        if (wrapper != null && (object)wrapper._wpfMultiLangEditControl != null) {
            hasFocus = ((System.Windows.UIElement)wrapper._wpfMultiLangEditControl).IsKeyboardFocusWithin;
        } else {
            hasFocus = false;
        }
        return hasFocus;
    }
    internal static unsafe void MultiLangEditCtrlReplaceSel(calbeto.MultiLangEditCtrl* self, ATL.CString* s) {
        calbeto.MultiLangEditWrapper wrapper = calbeto.MultiLangEditWrapper.GetInstance(WndGetSafeHwnd((CWnd*)self));
        if (wrapper != null && (object)wrapper._wpfMultiLangEditControl != null) {
            string text = new string(SimpleStringGetString((ATL.CSimpleString*)s));
            wrapper._wpfMultiLangEditControl.SelectedText = text;
        }
    }
    internal static unsafe int MultiLangEditCtrlGetSelectionStart(calbeto.MultiLangEditCtrl* self) {
        calbeto.MultiLangEditWrapper wrapper = calbeto.MultiLangEditWrapper.GetInstance(WndGetSafeHwnd((CWnd*)self));
        int selectionStart;
        if (wrapper != null && (object)wrapper._wpfMultiLangEditControl != null) {
            selectionStart = wrapper._wpfMultiLangEditControl.SelectionStart;
        } else {
            selectionStart = -1;
        }
        return selectionStart;
    }
    internal static unsafe void MultiLangEditCtrlSetSelectionStart(calbeto.MultiLangEditCtrl* self, int nPos) {
        calbeto.MultiLangEditWrapper wrapper = calbeto.MultiLangEditWrapper.GetInstance(WndGetSafeHwnd((CWnd*)self));
        if (wrapper != null && (object)wrapper._wpfMultiLangEditControl != null) {
            wrapper._wpfMultiLangEditControl.SelectionStart = nPos;
        }
    }
}
