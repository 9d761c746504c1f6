/*
 * Provides reference-counted holders for call stubs that bind a CALBETOCellGrid to a delegate
 * taking two ints. CallStubPtr takes a reference on each stub it holds and gives it back on
 * reassignment, Release or Dispose. Callback and CallbackBase add only constructors, and
 * CallbackList disposes all its callbacks before emptying. A member call is identified by its
 * object and delegate pair, and invoking stubs pass both ints straight to the bound call.
 */
using System;
using System.Collections.Generic;

namespace calbeto
{
    delegate void CellGridMemberFunction(int arg1, int arg2);

    abstract class CallStub : ICallStubImp
    {
    }

    class CallStubPtr : IDisposable
    {
        private CallStub _pCallStub;

        /// <summary>
        /// Shares the other holder's stub and adds a reference of its own, so each holder releases
        /// independently.
        /// </summary>
        public CallStubPtr(CallStubPtr rSmartPtr)
        {
            _pCallStub = null;
            Assign(rSmartPtr._pCallStub);
        }

        public CallStubPtr(CallStub pRefCounted)
        {
            _pCallStub = null;
            Assign(pRefCounted);
        }

        public CallStub Get()
        {
            return _pCallStub;
        }

        /// <summary>
        /// Assigning the stub already held is a no-op, so its count is not raised twice. Otherwise
        /// the new stub gains a reference before the old one is released, and null simply empties
        /// the holder.
        /// </summary>
        public void Assign(CallStub pRefCounted)
        {
            if (_pCallStub != pRefCounted)
            {
                if (pRefCounted != null)
                {
                    pRefCounted.AddRef();
                }
                Release();
                _pCallStub = pRefCounted;
            }
        }

        public void Release()
        {
            if (_pCallStub != null)
            {
                // The field is cleared before the stub's Release runs, so this holder never points
                // at a stub it has already released. A second Release call finds null and does
                // nothing.
                CallStub pCallStub = _pCallStub;
                _pCallStub = null;
                pCallStub.Release();
            }
        }

        public void Dispose()
        {
            Release();
        }
    }

    class CallbackBase : CallStubPtr
    {
        public CallbackBase(CallbackBase rCallback)
            : base(rCallback)
        {
        }

        public CallbackBase(CallStub pCallStub)
            : base(pCallStub)
        {
        }
    }

    class Callback : CallbackBase
    {
        public Callback(Callback rCallback)
            : base(rCallback)
        {
        }

        public Callback(CallStub pCallStub)
            : base(pCallStub)
        {
        }
    }

    class CallbackList
    {
        private readonly List<Callback> _callbacks = new List<Callback>();

        /// <summary>
        /// Disposes each non-null callback, releasing its stub reference, and only then clears the
        /// list, so no reference is dropped without being released.
        /// </summary>
        public void RemoveAll()
        {
            int nCount = _callbacks.Count;
            for (int i = 0; i < nCount; i++)
            {
                Callback pCallback = _callbacks[i];
                if (pCallback != null)
                {
                    pCallback.Dispose();
                }
            }
            _callbacks.Clear();
        }
    }

    partial class MemberCallBase
    {
        public CallID GetCallID()
        {
            // Two calls compare as the same call only when both the object and the delegate match.
            return new CallID(_pObject, _pmfn);
        }
    }

    partial class MemberCall : MemberCallBase
    {
        public MemberCall(CALBETOCellGrid pObject, CellGridMemberFunction pmfn)
            : base(pObject, pmfn)
        {
        }

        /// <summary>
        /// Always null, so CreateCallStub below receives no default stub.
        /// </summary>
        public static CallStub GetDefaultCallStub(MemberCall rCall)
        {
            return null;
        }

        public static CallStub CreateCallStub(MemberCall rCall, CallStub CallStubInterface)
        {
            return CreateCallStub(rCall, CallStubInterface, GetDefaultCallStub(rCall));
        }
    }

    class CallIDRef : CallID
    {
        public CallIDRef(CallIDRef rCallID)
            : base(rCallID)
        {
        }

        public CallIDRef(CallID nID)
            : base(nID)
        {
        }
    }

    partial class MemberCallStub : CallStub
    {
        protected MemberCall _call;

        public CallID GetCallID()
        {
            return _call.GetCallID();
        }
    }

    partial class InvokingCallStub : MemberCallStub
    {
        /// <summary>
        /// Forwards both integers to the bound member call unchanged.
        /// </summary>
        public void Invoke(int arg1, int arg2)
        {
            _call.Invoke(arg1, arg2);
        }
    }
}
