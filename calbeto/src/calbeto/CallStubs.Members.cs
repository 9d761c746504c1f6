namespace calbeto
{
    // The other halves of the call stubs: a reference-counted stub base, the id of a member call, and the call itself.
    class ICallStubImp
    {
        private int _refCount;

        public int AddRef()
        {
            return ++_refCount;
        }

        public int Release()
        {
            return --_refCount;
        }
    }

    class CallID
    {
        public readonly object Object;
        public readonly System.Delegate Function;

        public CallID(object pObject, System.Delegate pmfn)
        {
            Object = pObject;
            Function = pmfn;
        }

        public CallID(CallID rCallID)
            : this(rCallID.Object, rCallID.Function)
        {
        }
    }

    partial class MemberCallBase
    {
        protected CALBETOCellGrid _pObject;
        protected CellGridMemberFunction _pmfn;

        public MemberCallBase(CALBETOCellGrid pObject, CellGridMemberFunction pmfn)
        {
            _pObject = pObject;
            _pmfn = pmfn;
        }

        // The stub given for the call's interface, else the default one, else a new stub invoking the call.
        protected static CallStub CreateCallStub(MemberCall rCall, CallStub callStubInterface, CallStub defaultCallStub)
        {
            return callStubInterface ?? defaultCallStub ?? new InvokingCallStub(rCall);
        }
    }

    partial class MemberCall
    {
        public void Invoke(int arg1, int arg2)
        {
            _pmfn(arg1, arg2);
        }
    }

    partial class MemberCallStub
    {
        public MemberCallStub(MemberCall call)
        {
            _call = call;
        }
    }

    partial class InvokingCallStub
    {
        public InvokingCallStub(MemberCall call)
            : base(call)
        {
        }
    }
}
