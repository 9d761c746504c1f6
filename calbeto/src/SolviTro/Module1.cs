using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Security;

namespace SolviTro;

internal partial class Module1
{
    internal static unsafe void NavigatorToolbarCtrl_SetSearchTrigger(calbeto.CALBETOTableNavigatorToolbarCtrl* self, calbeto.ESearchTrigger trigger)
    {
        calbeto.CALBETOTableNavigatorToolbarWrapper result = null;
        *(int*)((ulong)self + 196uL) = (int)trigger;
        int windowKey = CWnd_GetSafeHwnd((CWnd*)self);
        result = calbeto.CALBETOTableNavigatorToolbarWrapper.GetInstance((uint)windowKey);
        if (result != null)
        {
            switch (*(int*)((ulong)self + 196uL))
            {
                case 0:
                    result._wpftablenavigator.SearchTrigger = (global::QuariNex.Controls.Wpf.Common.ESearchTrigger)0;
                    break;
                case 1:
                    result._wpftablenavigator.SearchTrigger = (global::QuariNex.Controls.Wpf.Common.ESearchTrigger)1;
                    break;
                case 3:
                    result._wpftablenavigator.SearchTrigger = (global::QuariNex.Controls.Wpf.Common.ESearchTrigger)3;
                    break;
                default:
                    result._wpftablenavigator.SearchTrigger = (global::QuariNex.Controls.Wpf.Common.ESearchTrigger)2;
                    break;
            }
        }
    }

    internal static unsafe void AdapterVector_Destroy(std.acz* self)
    {
        erl(self);
    }

    internal static unsafe uint AdapterVector_Size(std.acz* self)
    {
        return (uint)(*(int*)((ulong)self + 4uL) - *(int*)self >> 2);
    }

    internal static unsafe calbeto.acw* AdapterVector_At(std.acz* self, uint _Pos)
    {
        return (calbeto.acw*)(*(int*)self + (int)(_Pos * 4u));
    }

    [DebuggerStepThrough]
    [SecurityCritical]
    internal static unsafe void GcRoot_Free(adb* self)
    {
        GCHandle handle = (GCHandle)new IntPtr(*(int*)self);
        handle.Free();
        *(int*)self = 0;
    }

    internal static unsafe void AdapterVector_Reserve(std.acz* self, uint _Count)
    {
        if (AdapterVector_Capacity(self) < _Count)
        {
            if (erv(self) < _Count)
            {
                erx(self);
            }
            erw(self, _Count);
        }
    }

    internal static unsafe uint AdapterVector_Capacity(std.acz* self)
    {
        return (uint)(*(int*)((ulong)self + 8uL) - *(int*)self >> 2);
    }

    internal static unsafe std.adh* AdapterVector_Begin(std.acz* self, std.adh* result)
    {
        AdapterIterator_Construct(result, (calbeto.acw*)*(int*)self, (std._Container_base0*)self);
        return result;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool AdapterVector_Empty(std.acz* self)
    {
        return *(int*)self == *(int*)((ulong)self + 4uL);
    }

    internal static unsafe void AdapterVector_Clear(std.acz* self)
    {
        fpt((std._Container_base0*)self);
        erk(self, (calbeto.acw*)*(int*)self, (calbeto.acw*)*(int*)((ulong)self + 4uL));
        *(int*)((ulong)self + 4uL) = *(int*)self;
    }

    internal static unsafe void AdapterVectorValue_AssignAllocator(std.adi* self, std.adj* allocator)
    {
    }

    internal static unsafe std.adj* AdapterVectorValue_GetAllocator(std.adi* self, std.adj* result)
    {
        AdapterAllocator_Construct(result);
        return result;
    }

    internal static unsafe void AdapterAllocator_Deallocate(std.adj* self, calbeto.acw* _Ptr, uint _Count)
    {
        AdapterAllocatorBase_Deallocate((std.ado*)self, _Ptr, _Count);
    }

    [SecurityCritical]
    [DebuggerStepThrough]
    internal static unsafe void GcRoot_Free(adm* self)
    {
        GCHandle handle = (GCHandle)new IntPtr(*(int*)self);
        handle.Free();
        *(int*)self = 0;
    }

    [SecuritySafeCritical]
    internal static unsafe calbeto.CALBETOTableNavigatorToolbarCtrlEvents.delegate_proxy_type DelegateProxyRoot_Get(adm* self)
    {
        GCHandle handle = (GCHandle)new IntPtr(*(int*)self);
        return (calbeto.CALBETOTableNavigatorToolbarCtrlEvents.delegate_proxy_type)handle.Target;
    }

    [SecuritySafeCritical]
    internal static unsafe calbeto.CALBETOTableNavigatorToolbarCtrlEvents.delegate_proxy_type DelegateProxyRoot_Target(adm* self)
    {
        GCHandle handle = (GCHandle)new IntPtr(*(int*)self);
        return (calbeto.CALBETOTableNavigatorToolbarCtrlEvents.delegate_proxy_type)handle.Target;
    }

    internal static unsafe std.adh* AdapterIterator_Advance(std.adh* self, int _Off)
    {
        AdapterConstIterator_Advance((std.acq*)self, _Off);
        return self;
    }

    internal static unsafe std.adh* AdapterVector_End(std.acz* self, std.adh* result)
    {
        AdapterIterator_Construct(result, (calbeto.acw*)*(int*)((ulong)self + 4uL), (std._Container_base0*)self);
        return result;
    }

    internal static unsafe std.ado* AdapterAllocatorBase_Construct(std.ado* self)
    {
        return self;
    }

    internal static unsafe void AdapterAllocatorBase_Deallocate(std.ado* self, calbeto.acw* _Ptr, uint unusedCount)
    {
        delete((void*)_Ptr);
    }

    internal static unsafe std.adi* AdapterVectorValue_Construct(std.adi* self, std.ado* allocator)
    {
        AdapterVectorStorage_Construct((std.ads*)self);
        return self;
    }

    internal static unsafe std.adj* AdapterAllocator_Construct(std.adj* self)
    {
        AdapterAllocatorBase_Construct((std.ado*)self);
        return self;
    }

    internal static unsafe calbeto.acw* AdapterAllocator_Allocate(std.adj* self, uint _Count)
    {
        return AdapterAllocatorBase_Allocate((std.ado*)self, _Count);
    }

    internal static unsafe std.adh* AdapterIterator_Construct(std.adh* self, calbeto.acw* _Parg, std._Container_base0* _Pvector)
    {
        AdapterConstIterator_Construct((std.acq*)self, _Parg, _Pvector);
        return self;
    }

    internal static unsafe std.acq* AdapterConstIterator_Advance(std.acq* self, int _Off)
    {
        *(int*)self = *(int*)self + _Off * 4;
        return self;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool AdapterConstIterator_Equals(std.acq* self, std.acq* _Right)
    {
        AdapterConstIterator_CheckCompatible(self, _Right);
        return *(int*)self == *(int*)_Right;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool AdapterConstIterator_NotEquals(std.acq* self, std.acq* _Right)
    {
        return !AdapterConstIterator_Equals(self, _Right);
    }

    internal static unsafe calbeto.acw* AdapterAllocatorBase_Allocate(std.ado* self, uint _Count)
    {
        return AdapterPtr_AllocateArray(_Count, null);
    }

    internal static unsafe uint AdapterAllocator_MaxSize(std.adj* self)
    {
        return AdapterAllocatorTraits_MaxSize((std.ado*)self);
    }

    internal static unsafe std.ads* AdapterVectorStorage_Construct(std.ads* self)
    {
        *(int*)self = 0;
        *(int*)((ulong)self + 4uL) = 0;
        *(int*)((ulong)self + 8uL) = 0;
        return self;
    }

    internal static unsafe std.acq* AdapterConstIterator_Construct(std.acq* self, calbeto.acw* _Parg, std._Container_base0* _Pvector)
    {
        *(int*)self = (int)_Parg;
        cks((std._Iterator_base0*)self, (void*)_Pvector);
        return self;
    }

    internal static unsafe void AdapterConstIterator_CheckCompatible(std.acq* self, std.acq* other)
    {
    }

    internal static unsafe uint AdapterAllocatorTraits_MaxSize(std.ado* _Al)
    {
        return AdapterAllocatorBase_MaxSize(_Al);
    }

    internal static unsafe uint AdapterAllocatorBase_MaxSize(std.ado* self)
    {
        return 1073741823u;
    }

    internal static unsafe calbeto.acw* AdapterPtr_Construct(calbeto.acw* self, calbeto.acw* rSmartPtr)
    {
        *(int*)self = 0;
        euc(self, (calbeto.ITableNavAdapter*)*(int*)rSmartPtr);
        return self;
    }

    internal static unsafe calbeto.acw* AdapterPtr_Construct(calbeto.acw* self, calbeto.ITableNavAdapter* pRefCounted)
    {
        *(int*)self = 0;
        euc(self, pRefCounted);
        return self;
    }

    internal static unsafe calbeto.acw* AdapterPtr_Construct(calbeto.acw* self, int unused)
    {
        *(int*)self = 0;
        return self;
    }

    internal static unsafe void AdapterPtr_Destruct(calbeto.acw* self)
    {
        eud(self);
    }

    internal static unsafe calbeto.acw* AdapterPtr_Assign(calbeto.acw* self, calbeto.acw* rSmartPtr)
    {
        if (self != rSmartPtr)
        {
            euc(self, (calbeto.ITableNavAdapter*)*(int*)rSmartPtr);
        }
        return self;
    }

    internal static unsafe calbeto.acw* AdapterPtr_Assign(calbeto.acw* self, calbeto.ITableNavAdapter* pRefCounted)
    {
        euc(self, pRefCounted);
        return self;
    }

    internal static unsafe calbeto.ITableNavAdapter* AdapterPtr_Get(calbeto.acw* self)
    {
        return (calbeto.ITableNavAdapter*)*(int*)self;
    }

    internal static unsafe calbeto.ITableNavAdapter* AdapterPtr_Arrow(calbeto.acw* self)
    {
        return (calbeto.ITableNavAdapter*)*(int*)self;
    }

    internal static unsafe calbeto.aea* CallStubArray_Construct(calbeto.aea* self)
    {
        ctx((std.fu*)self);
        return self;
    }

    internal static unsafe calbeto.aeb* Receiver_Construct(calbeto.aeb* self, calbeto.CALBETOTableNavigatorItemNativeEvents* pObject, a.ack pmfn)
    {
        Receiver_Initialize(self, pObject, pmfn);
        return self;
    }

    internal static unsafe calbeto.aec* Receiver_Construct(calbeto.aec* self, calbeto.CALBETOTableNavigatorItemNativeEvents* pObject, a.acl pmfn)
    {
        Receiver_Initialize(self, pObject, pmfn);
        return self;
    }

    internal static unsafe calbeto.aee* Receiver_Construct(calbeto.aee* self, calbeto.CALBETOTableNavigatorToolbarCtrl* pObject, a.acm pmfn)
    {
        Receiver_Initialize(self, pObject, pmfn);
        return self;
    }

    internal static unsafe calbeto.aef* Receiver_Construct(calbeto.aef* self, calbeto.CALBETOTableNavigatorToolbarCtrl* pObject, a.acn pmfn)
    {
        Receiver_Initialize(self, pObject, pmfn);
        return self;
    }

    internal static unsafe calbeto.aeg* Receiver_Construct(calbeto.aeg* self, calbeto.CALBETOTableNavigatorToolbarCtrl* pObject, a.aco pmfn)
    {
        Receiver_Initialize(self, pObject, pmfn);
        return self;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool AdapterAllocator_NotEquals(std.adj* _Left, std.adj* _Right)
    {
        return !euz(_Left, _Right);
    }

    internal static unsafe calbeto.acw* AdapterPtr_CopyRange(calbeto.acw* _First, calbeto.acw* _Last, calbeto.acw* _Dest)
    {
        std._Nonscalar_ptr_iterator_tag category = AdapterPtr_IteratorCategory(_First, _Dest);
        return AdapterPtr_CopyRange(_First, _Last, _Dest, category);
    }

    internal static unsafe calbeto.acw* AdapterPtr_MoveRange(calbeto.acw* _First, calbeto.acw* _Last, calbeto.acw* _Dest)
    {
        std._Nonscalar_ptr_iterator_tag category = AdapterPtr_IteratorCategory(_First, _Dest);
        return AdapterPtr_MoveRange(_First, _Last, _Dest, category);
    }

    internal static unsafe void AdapterPtr_DestroyRange(calbeto.acw* _First, calbeto.acw* _Last, std.adj* _Al)
    {
        std._Nonscalar_ptr_iterator_tag category = AdapterPtr_IteratorCategory(_First, _Last);
        AdapterPtr_DestroyRange(_First, _Last, _Al, category);
    }

    internal static unsafe calbeto.acw* AdapterPtr_AllocateArray(uint _Count, calbeto.acw* unused)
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
                fpu();
            }
        }
        return (calbeto.acw*)memory;
    }

    internal static unsafe calbeto.aeh* CallIdHolder_Construct(calbeto.aeh* self, calbeto.aeh* other)
    {
        fqh((calbeto.CallID*)self, (calbeto.CallID*)other);
        return self;
    }

    internal static unsafe void CallStubHolder_Destruct(calbeto.aed* self)
    {
        CallStubHolder_Destruct((calbeto.aei*)self);
    }

    internal static unsafe void CallStubHolder_Destruct(calbeto.aei* self)
    {
        CallStubPtr_Destruct((calbeto.aep*)self);
    }

    internal static unsafe calbeto.aeh* CallIdHolder_Construct(calbeto.aeh* self, calbeto.CallID* nID)
    {
        fqh((calbeto.CallID*)self, nID);
        return self;
    }

    internal static unsafe void CallIdHolder_Destruct(calbeto.aeh* self)
    {
    }

    internal static unsafe void CallStubArray_Destruct(calbeto.aea* self)
    {
        int count = (int)cwm((std.fu*)self);
        for (int index = 0; index < count; index++)
        {
            calbeto.aed* holder = (calbeto.aed*)*(int*)cwn((std.fu*)self, (uint)index);
            if (holder != null)
            {
                CallStubHolder_Delete(holder, 1u);
            }
        }
        cwo((std.fu*)self);
    }

    internal static unsafe calbeto.aeb* Receiver_Initialize(calbeto.aeb* self, calbeto.CALBETOTableNavigatorItemNativeEvents* pObject, a.ack pmfn)
    {
        evn((calbeto.aej*)self, pObject, pmfn);
        return self;
    }

    internal static unsafe calbeto.CallID* ReceiverCallId_Get(calbeto.aej* self, calbeto.CallID* result)
    {
        fqh(result, *(int*)self, *(int*)((ulong)self + 4uL));
        return result;
    }

    internal static unsafe calbeto.aec* Receiver_Initialize(calbeto.aec* self, calbeto.CALBETOTableNavigatorItemNativeEvents* pObject, a.acl pmfn)
    {
        evo((calbeto.aek*)self, pObject, pmfn);
        return self;
    }

    internal static unsafe calbeto.CallID* ReceiverCallId_Get(calbeto.aek* self, calbeto.CallID* result)
    {
        fqh(result, *(int*)self, *(int*)((ulong)self + 4uL));
        return result;
    }

    internal static unsafe calbeto.aee* Receiver_Initialize(calbeto.aee* self, calbeto.CALBETOTableNavigatorToolbarCtrl* pObject, a.acm pmfn)
    {
        evr((calbeto.aem*)self, pObject, pmfn);
        return self;
    }

    internal static unsafe calbeto.CallID* ReceiverCallId_Get(calbeto.aem* self, calbeto.CallID* result)
    {
        fqh(result, *(int*)self, *(int*)((ulong)self + 4uL));
        return result;
    }

    internal static unsafe calbeto.aef* Receiver_Initialize(calbeto.aef* self, calbeto.CALBETOTableNavigatorToolbarCtrl* pObject, a.acn pmfn)
    {
        evs((calbeto.aen*)self, pObject, pmfn);
        return self;
    }

    internal static unsafe calbeto.CallID* ReceiverCallId_Get(calbeto.aen* self, calbeto.CallID* result)
    {
        fqh(result, *(int*)self, *(int*)((ulong)self + 4uL));
        return result;
    }

    internal static unsafe calbeto.aeg* Receiver_Initialize(calbeto.aeg* self, calbeto.CALBETOTableNavigatorToolbarCtrl* pObject, a.aco pmfn)
    {
        evt((calbeto.aeo*)self, pObject, pmfn);
        return self;
    }

    internal static unsafe calbeto.CallID* ReceiverCallId_Get(calbeto.aeo* self, calbeto.CallID* result)
    {
        fqh(result, *(int*)self, *(int*)((ulong)self + 4uL));
        return result;
    }

    internal static unsafe std._Nonscalar_ptr_iterator_tag AdapterPtr_IteratorCategory(calbeto.acw* first, calbeto.acw* second)
    {
        return default(std._Nonscalar_ptr_iterator_tag);
    }

    internal static unsafe calbeto.acw* AdapterPtr_CopyRange(calbeto.acw* _First, calbeto.acw* _Last, calbeto.acw* _Dest, std._Nonscalar_ptr_iterator_tag category)
    {
        while (_First != _Last)
        {
            AdapterPtr_Assign(_Dest, _First);
            _Dest = (calbeto.acw*)((ulong)_Dest + 4uL);
            _First = (calbeto.acw*)((ulong)_First + 4uL);
        }
        return _Dest;
    }

    internal static unsafe calbeto.acw* AdapterPtr_UninitializedCopy(calbeto.acw* _First, calbeto.acw* _Last, calbeto.acw* _Dest, std.adj* _Al)
    {
        std._Nonscalar_ptr_iterator_tag category = AdapterPtr_IteratorCategory(_First, _Dest);
        return evy(_First, _Last, _Dest, _Al, category);
    }

    internal static unsafe calbeto.acw* AdapterPtr_MoveRange(calbeto.acw* _First, calbeto.acw* _Last, calbeto.acw* _Dest, std._Nonscalar_ptr_iterator_tag category)
    {
        while (_First != _Last)
        {
            AdapterPtr_Assign(_Dest, AdapterPtr_Move(_First));
            _Dest = (calbeto.acw*)((ulong)_Dest + 4uL);
            _First = (calbeto.acw*)((ulong)_First + 4uL);
        }
        return _Dest;
    }

    internal static unsafe void AdapterPtr_DestroyRange(calbeto.acw* _First, calbeto.acw* _Last, std.adj* _Al, std._Nonscalar_ptr_iterator_tag category)
    {
        while (_First != _Last)
        {
            AdapterAllocator_Destroy(_Al, _First);
            _First = (calbeto.acw*)((ulong)_First + 4uL);
        }
    }

    internal static unsafe calbeto.acw* AdapterPtr_UninitializedMove(calbeto.acw* _First, calbeto.acw* _Last, calbeto.acw* _Dest, std.adj* _Al)
    {
        std._Nonscalar_ptr_iterator_tag category = AdapterPtr_IteratorCategory(_First, _Dest);
        return ewc(_First, _Last, _Dest, _Al, AdapterPtr_ValueType(_First), category);
    }

    internal static unsafe void CallStubPtr_Destruct(calbeto.aep* self)
    {
        CallStubPtr_Release(self);
    }

    internal static unsafe calbeto.aed* CallStubHolder_Construct(calbeto.aed* self, calbeto.aed* other)
    {
        CallStubHolder_Construct((calbeto.aei*)self, (calbeto.aei*)other);
        return self;
    }

    internal static unsafe void* CallStubHolder_Delete(calbeto.aed* self, uint flags)
    {
        CallStubHolder_Destruct(self);
        if ((flags & 1u) != 0u)
        {
            fqg((void*)self);
        }
        return (void*)self;
    }

    internal static unsafe calbeto.aei* CallStubHolder_Construct(calbeto.aei* self, calbeto.aei* other)
    {
        CallStubPtr_Construct((calbeto.aep*)self, (calbeto.aep*)other);
        return self;
    }

    internal static unsafe std.ado* AdapterAllocatorBase_Construct(std.ado* self, std.ado* other)
    {
        return self;
    }

    internal static unsafe calbeto.aed* CallStubHolder_Construct(calbeto.aed* self, calbeto.ael* pCallStub)
    {
        CallStubHolder_Construct((calbeto.aei*)self, pCallStub);
        return self;
    }

    internal static unsafe calbeto.aep* CallStubPtr_Construct(calbeto.aep* self, calbeto.aep* rSmartPtr)
    {
        *(int*)self = 0;
        CallStubPtr_Reset(self, (calbeto.ael*)*(int*)rSmartPtr);
        return self;
    }

    internal static unsafe calbeto.ael* CallStubPtr_Get(calbeto.aep* self)
    {
        return (calbeto.ael*)*(int*)self;
    }

    internal static unsafe void CallStubPtr_Release(calbeto.aep* self)
    {
        if (*(int*)self != 0)
        {
            calbeto.ael* callStub = (calbeto.ael*)*(int*)self;
            *(int*)self = 0;
            fqf((calbeto.ICallStubImp*)callStub);
        }
    }

    internal static unsafe calbeto.aak* CreateCallStub(calbeto.aeb* rCall, calbeto.aak* CallStubInterface)
    {
        return (calbeto.aak*)ewi(rCall, CallStubInterface, CallStubInterfaceTag(rCall));
    }

    internal static unsafe calbeto.ael* CreateCallStub(calbeto.aec* rCall, calbeto.ael* CallStubInterface)
    {
        return (calbeto.ael*)ewm(rCall, CallStubInterface, CallStubInterfaceTag(rCall));
    }

    internal static unsafe calbeto.ael* CreateCallStub(calbeto.aee* rCall, calbeto.ael* CallStubInterface)
    {
        return (calbeto.ael*)ewq(rCall, CallStubInterface, CallStubInterfaceTag(rCall));
    }

    internal static unsafe calbeto.aak* CreateCallStub(calbeto.aef* rCall, calbeto.aak* CallStubInterface)
    {
        return (calbeto.aak*)ewu(rCall, CallStubInterface, CallStubInterfaceTag(rCall));
    }

    internal static unsafe calbeto.lq* CreateCallStub(calbeto.aeg* rCall, calbeto.lq* CallStubInterface)
    {
        return (calbeto.lq*)ewy(rCall, CallStubInterface, CallStubInterfaceTag(rCall));
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool AdapterAllocatorBase_Equals(std.ado* left, std.ado* right)
    {
        return true;
    }

    internal static unsafe calbeto.acw* AdapterPtr_Move(calbeto.acw* _Arg)
    {
        return _Arg;
    }

    internal static unsafe void AdapterAllocator_Destroy(std.adj* self, calbeto.acw* _Ptr)
    {
        AdapterAllocatorTraits_Destroy((std.ado*)self, _Ptr);
    }

    internal static unsafe calbeto.acw* AdapterPtr_ValueType(calbeto.acw* element)
    {
        return null;
    }

    internal static unsafe calbeto.aei* CallStubHolder_Construct(calbeto.aei* self, calbeto.ael* pCallStub)
    {
        CallStubPtr_Construct((calbeto.aep*)self, pCallStub);
        return self;
    }

    internal static unsafe calbeto.ael* CallStubPtr_Arrow(calbeto.aep* self)
    {
        return (calbeto.ael*)*(int*)self;
    }

    internal static unsafe void CallStubPtr_Reset(calbeto.aep* self, calbeto.ael* pRefCounted)
    {
        if (*(int*)self != (int)pRefCounted)
        {
            if (pRefCounted != null)
            {
                fsd((calbeto.ICallStubImp*)pRefCounted);
            }
            CallStubPtr_Release(self);
            *(int*)self = (int)pRefCounted;
        }
    }

    internal static unsafe calbeto.aak* CallStubInterfaceTag(calbeto.aeb* receiver)
    {
        return null;
    }

    internal static unsafe calbeto.CallID* CallStub_GetCallId(calbeto.aer* self, calbeto.CallID* result)
    {
        ReceiverCallId_Get((calbeto.aej*)((ulong)self + 8uL), result);
        return result;
    }

    internal static unsafe calbeto.DummyVoid* CallStub_Invoke(calbeto.aeq* self, calbeto.DummyVoid* result)
    {
        exf((calbeto.aeb*)((ulong)self + 8uL), result);
        return result;
    }

    internal static unsafe calbeto.ael* CallStubInterfaceTag(calbeto.aec* receiver)
    {
        return null;
    }

    internal static unsafe calbeto.CallID* CallStub_GetCallId(calbeto.aet* self, calbeto.CallID* result)
    {
        ReceiverCallId_Get((calbeto.aek*)((ulong)self + 8uL), result);
        return result;
    }

    internal static unsafe calbeto.ael* CallStubInterfaceTag(calbeto.aee* receiver)
    {
        return null;
    }

    internal static unsafe calbeto.CallID* CallStub_GetCallId(calbeto.aev* self, calbeto.CallID* result)
    {
        ReceiverCallId_Get((calbeto.aem*)((ulong)self + 8uL), result);
        return result;
    }

    internal static unsafe calbeto.aak* CallStubInterfaceTag(calbeto.aef* receiver)
    {
        return null;
    }

    internal static unsafe calbeto.CallID* CallStub_GetCallId(calbeto.aex* self, calbeto.CallID* result)
    {
        ReceiverCallId_Get((calbeto.aen*)((ulong)self + 8uL), result);
        return result;
    }

    internal static unsafe calbeto.DummyVoid* CallStub_Invoke(calbeto.aew* self, calbeto.DummyVoid* result)
    {
        exl((calbeto.aef*)((ulong)self + 8uL), result);
        return result;
    }

    internal static unsafe calbeto.lq* CallStubInterfaceTag(calbeto.aeg* receiver)
    {
        return null;
    }

    internal static unsafe calbeto.CallID* CallStub_GetCallId(calbeto.aez* self, calbeto.CallID* result)
    {
        ReceiverCallId_Get((calbeto.aeo*)((ulong)self + 8uL), result);
        return result;
    }

    internal static unsafe void AdapterAllocator_ConstructCopy(std.adj* self, calbeto.acw* _Ptr, calbeto.acw* _V0)
    {
        AdapterAllocatorTraits_ConstructCopy((std.ado*)self, _Ptr, AdapterPtr_ForwardCopy(_V0));
    }

    internal static unsafe void AdapterAllocatorTraits_Destroy(std.ado* _Al, calbeto.acw* _Ptr)
    {
        AdapterAllocatorBase_Destroy(_Al, _Ptr);
    }

    internal static unsafe void AdapterAllocator_ConstructMove(std.adj* self, calbeto.acw* _Ptr, calbeto.acw* _V0)
    {
        AdapterAllocatorTraits_ConstructMove((std.ado*)self, _Ptr, AdapterPtr_ForwardMove(_V0));
    }

    internal static unsafe calbeto.aep* CallStubPtr_Construct(calbeto.aep* self, calbeto.ael* pRefCounted)
    {
        *(int*)self = 0;
        CallStubPtr_Reset(self, pRefCounted);
        return self;
    }

    internal static unsafe calbeto.acw* AdapterPtr_ForwardCopy(calbeto.acw* _Arg)
    {
        return _Arg;
    }

    internal static unsafe void AdapterAllocatorTraits_ConstructCopy(std.ado* _Al, calbeto.acw* _Ptr, calbeto.acw* _V0)
    {
        eyp(_Al, _Ptr, AdapterPtr_ForwardCopy(_V0));
    }

    internal static unsafe void AdapterAllocatorBase_Destroy(std.ado* self, calbeto.acw* _Ptr)
    {
        AdapterPtr_Delete(_Ptr, 0u);
    }

    internal static unsafe calbeto.acw* AdapterPtr_ForwardMove(calbeto.acw* _Arg)
    {
        return _Arg;
    }

    internal static unsafe void AdapterAllocatorTraits_ConstructMove(std.ado* _Al, calbeto.acw* _Ptr, calbeto.acw* _V0)
    {
        eyq(_Al, _Ptr, AdapterPtr_ForwardMove(_V0));
    }

    internal static unsafe void CallStubBase_Destruct(calbeto.aer* self)
    {
        CallStubInterfaceRelease((calbeto.aak*)self);
    }

    internal static unsafe void CallStubBase_Destruct(calbeto.aet* self)
    {
        CallStubInterface_Destruct((calbeto.ael*)self);
    }

    internal static unsafe void CallStubBase_Destruct(calbeto.aev* self)
    {
        CallStubInterface_Destruct((calbeto.ael*)self);
    }

    internal static unsafe void CallStubBase_Destruct(calbeto.aex* self)
    {
        CallStubInterfaceRelease((calbeto.aak*)self);
    }

    internal static unsafe void CallStubBase_Destruct(calbeto.aez* self)
    {
        eow((calbeto.lq*)self);
    }

    internal static unsafe void* AdapterPtr_Delete(calbeto.acw* self, uint flags)
    {
        AdapterPtr_Destruct(self);
        if ((flags & 1u) != 0u)
        {
            delete((void*)self);
        }
        return (void*)self;
    }

    internal static unsafe void CallStub_Destruct(calbeto.aeq* self)
    {
        CallStubBase_Destruct((calbeto.aer*)self);
    }

    internal static unsafe void CallStub_Destruct(calbeto.aes* self)
    {
        CallStubBase_Destruct((calbeto.aet*)self);
    }

    internal static unsafe void CallStubInterface_Destruct(calbeto.ael* self)
    {
        frx((calbeto.ICallStubImp*)self);
    }

    internal static unsafe void CallStub_Destruct(calbeto.aeu* self)
    {
        CallStubBase_Destruct((calbeto.aev*)self);
    }

    internal static unsafe void CallStub_Destruct(calbeto.aew* self)
    {
        CallStubBase_Destruct((calbeto.aex*)self);
    }

    internal static unsafe void CallStub_Destruct(calbeto.aey* self)
    {
        CallStubBase_Destruct((calbeto.aez*)self);
    }

    internal static unsafe int DispatchMessage(tagMSG* lpMsg)
    {
        return DispatchMessageW(lpMsg);
    }

    internal static unsafe void Wnd_ForwardDefault(CWnd* self, int x, int y)
    {
        fqk(self);
    }

    internal static unsafe int WorkflowToolbar_GetCanFloat(calbeto.CALBETOWorkflowToolbar* self)
    {
        return *(int*)((ulong)self + 3312uL);
    }

    internal static unsafe void WorkflowToolbar_SetCanFloat(calbeto.CALBETOWorkflowToolbar* self, int bCanFloat)
    {
        *(int*)((ulong)self + 3312uL) = bCanFloat;
    }

    internal static unsafe void* WorkflowToolbar_Delete(calbeto.CALBETOWorkflowToolbar* self, uint flags)
    {
        ezn(self);
        if ((flags & 1u) != 0u)
        {
            CObject_OperatorDelete((void*)self);
        }
        return (void*)self;
    }

    internal static unsafe CRuntimeClass* WorkflowToolbar_GetRuntimeClass()
    {
        return dpv();
    }

    internal static unsafe calbeto.afv* ButtonClickedEvent_Construct(calbeto.afv* self)
    {
        ButtonClickedEventBase_Construct((calbeto.afz*)self);
        return self;
    }

    internal static unsafe void ButtonClickedEvent_Destruct(calbeto.afv* self)
    {
        fal((calbeto.afz*)self);
    }

    internal static unsafe calbeto.afw* DropDownSelectedEvent_Construct(calbeto.afw* self)
    {
        DropDownSelectedEventBase_Construct((calbeto.aga*)self);
        return self;
    }

    internal static unsafe void DropDownSelectedEvent_Destruct(calbeto.afw* self)
    {
        fao((calbeto.aga*)self);
    }

    internal static unsafe AFX_MSGMAP* WorkflowToolbar_GetMessageMap(calbeto.CALBETOWorkflowToolbar* self)
    {
        return ezp();
    }

    internal static unsafe void WorkflowToolbar_OnSize(calbeto.CALBETOWorkflowToolbar* self, uint nType, int cx, int cy)
    {
        fth((CMFCToolBar*)self, nType, cx, cy);
        if (*(int*)((ulong)self + 3304uL) != 0)
        {
            fsg(*(int*)((ulong)self + 3304uL), 0, 0, 0, cx, cy, 22u);
            dte(*(int*)((ulong)self + 3304uL), 0, 0, 389u);
        }
    }

    internal static unsafe void WorkflowToolbar_EnableButton(calbeto.CALBETOWorkflowToolbar* self, int ButtonID, [MarshalAs(UnmanagedType.U1)] bool bIsEnabled)
    {
        calbeto.CALBETOWorkflowToolbarCtrl* control = (calbeto.CALBETOWorkflowToolbarCtrl*)*(int*)((ulong)self + 3304uL);
        if (control != null)
        {
            CALBETOWorkflowToolbarCtrl_EnableButton(control, ButtonID, bIsEnabled);
        }
    }

    internal static unsafe void WorkflowToolbar_Show(calbeto.CALBETOWorkflowToolbar* self, [MarshalAs(UnmanagedType.U1)] bool bShow)
    {
        calbeto.CALBETOWorkflowToolbarCtrl* control = (calbeto.CALBETOWorkflowToolbarCtrl*)*(int*)((ulong)self + 3304uL);
        if (control != null)
        {
            CALBETOWorkflowToolbarCtrl_ShowArrowHeader(control, bShow);
        }
    }

    internal static unsafe void WorkflowToolbar_Update(calbeto.CALBETOWorkflowToolbar* self)
    {
        calbeto.CALBETOWorkflowToolbarCtrl* control = (calbeto.CALBETOWorkflowToolbarCtrl*)*(int*)((ulong)self + 3304uL);
        if (control != null)
        {
            CALBETOWorkflowToolbarCtrl_RemoveAllButtons(control);
        }
    }

    internal static unsafe int WorkflowToolbar_QueryState(calbeto.CALBETOWorkflowToolbar* self)
    {
        calbeto.CALBETOWorkflowToolbarCtrl* control;
        int result = 0;
        control = (calbeto.CALBETOWorkflowToolbarCtrl*)*(int*)((ulong)self + 3304uL);
        if (control != null)
        {
            result = CALBETOWorkflowToolbarCtrl_GetButtonCount(control);
        }
        return result;
    }

    internal static unsafe void WorkflowToolbar_SetActiveButton(calbeto.CALBETOWorkflowToolbar* self, int ButtonID)
    {
        calbeto.CALBETOWorkflowToolbarCtrl* control = (calbeto.CALBETOWorkflowToolbarCtrl*)*(int*)((ulong)self + 3304uL);
        if (control != null)
        {
            CALBETOWorkflowToolbarCtrl_RemoveButton(control, ButtonID);
        }
    }

    internal static unsafe void WorkflowToolbar_ResetButton(calbeto.CALBETOWorkflowToolbar* self, int ButtonID)
    {
        calbeto.CALBETOWorkflowToolbarCtrl* control = (calbeto.CALBETOWorkflowToolbarCtrl*)*(int*)((ulong)self + 3304uL);
        if (control != null)
        {
            CALBETOWorkflowToolbarCtrl_SelectButton(control, ButtonID);
        }
    }

    internal static unsafe void WorkflowToolbar_RaiseButtonClicked(calbeto.CALBETOWorkflowToolbar* self, uint ButtonID)
    {
        fam((calbeto.afv*)((ulong)self + 3320uL), ButtonID);
    }

    internal static unsafe void WorkflowToolbar_RaiseDropDownSelected(calbeto.CALBETOWorkflowToolbar* self, int nSelectedIndex, CRect rcButton)
    {
        fap((calbeto.afw*)((ulong)self + 3332uL), nSelectedIndex, rcButton);
    }

    internal static unsafe calbeto.afv* WorkflowToolbar_ButtonClickedEvent(calbeto.CALBETOWorkflowToolbar* self)
    {
        return (calbeto.afv*)((ulong)self + 3320uL);
    }

    internal static unsafe calbeto.afw* WorkflowToolbar_DropDownSelectedEvent(calbeto.CALBETOWorkflowToolbar* self)
    {
        return (calbeto.afw*)((ulong)self + 3332uL);
    }

    internal static unsafe calbeto.afz* ButtonClickedEventBase_Construct(calbeto.afz* self)
    {
        ctx((std.fu*)self);
        return self;
    }

    internal static unsafe calbeto.aga* DropDownSelectedEventBase_Construct(calbeto.aga* self)
    {
        ctx((std.fu*)self);
        return self;
    }

    internal static unsafe calbeto.agb* WorkflowToolbarReceiver_Construct(calbeto.agb* self, calbeto.CALBETOWorkflowToolbar* pObject, a.aft pmfn)
    {
        WorkflowToolbarCallConstruct(self, pObject, pmfn);
        return self;
    }

    internal static unsafe calbeto.agd* WorkflowToolbarReceiver_Construct(calbeto.agd* self, calbeto.CALBETOWorkflowToolbar* pObject, a.afu pmfn)
    {
        WorkflowToolbarCallConstruct(self, pObject, pmfn);
        return self;
    }

    internal static unsafe calbeto.agf* WorkflowCallId_Copy(calbeto.agf* self, calbeto.agf* other)
    {
        fqh((calbeto.CallID*)self, (calbeto.CallID*)other);
        return self;
    }
}
