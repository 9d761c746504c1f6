using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Security;
using System.Windows;

internal partial class Module1 {
	internal static unsafe calbeto.agg* fax(calbeto.agg* self, calbeto.agg* other) {
		fqh((calbeto.CallID*)self, (calbeto.CallID*)other);
		return self;
	}

	internal static unsafe void fay(calbeto.agc* self) {
		fba((calbeto.agh*)self);
	}

	internal static unsafe void faz(calbeto.age* self) {
		fbb((calbeto.agi*)self);
	}

	internal static unsafe void fba(calbeto.agh* self) {
		fbw((calbeto.agn*)self);
	}

	internal static unsafe void fbb(calbeto.agi* self) {
		fbx((calbeto.ago*)self);
	}

	internal static unsafe calbeto.agf* faw(calbeto.agf* self, calbeto.CallID* nID) {
		fqh((calbeto.CallID*)self, nID);
		return self;
	}

	internal static unsafe void fbc(calbeto.agf* self) {
	}

	internal static unsafe calbeto.agg* fax(calbeto.agg* self, calbeto.CallID* nID) {
		fqh((calbeto.CallID*)self, nID);
		return self;
	}

	internal static unsafe void fbd(calbeto.agg* self) {
	}

	internal static unsafe void fbg(calbeto.afz* self) {
		int i = 0;
		int nsize = (int)cwm((std.fu*)((nint)self + 0));
		while ( Convert.ToBoolean(i < nsize) ) {
			calbeto.agc* pCallStub = (calbeto.agc*)*(int*)cwn((std.fu*)((nint)self + 0), (uint)i);
			if ( pCallStub != null )
				fbz(pCallStub, 1u);
			i++;
		}
		cwo((std.fu*)((nint)self + 0));
	}

	internal static unsafe void fbm(calbeto.aga* self) {
		int i = 0;
		int nsize = (int)cwm((std.fu*)((nint)self + 0));
		while ( Convert.ToBoolean(i < nsize) ) {
			calbeto.age* pCallStub = (calbeto.age*)*(int*)cwn((std.fu*)((nint)self + 0), (uint)i);
			if ( pCallStub != null )
				fcb(pCallStub, 1u);
			i++;
		}
		cwo((std.fu*)((nint)self + 0));
	}

	internal static unsafe calbeto.agb* fbq(calbeto.agb* self, calbeto.CALBETOWorkflowToolbar* pObject, a.aft pmfn) {
		fcq((calbeto.agl*)self, pObject, pmfn);
		return self;
	}

	internal static unsafe calbeto.agd* fbs(calbeto.agd* self, calbeto.CALBETOWorkflowToolbar* pObject, a.afu pmfn) {
		fcs((calbeto.agm*)self, pObject, pmfn);
		return self;
	}

	internal static unsafe calbeto.CallID* fbu(calbeto.agl* self, calbeto.CallID* callId) {
		*(int*)((nint)callId + 0) = *(int*)((nint)self + 0);
		*(int*)((nint)callId + 4) = *(int*)((nint)self + 4);
		calbeto.CallID* result = callId;
		return result;
	}

	internal static unsafe calbeto.CallID* fbv(calbeto.agm* self, calbeto.CallID* callId) {
		*(int*)((nint)callId + 0) = *(int*)((nint)self + 0);
		*(int*)((nint)callId + 4) = *(int*)((nint)self + 4);
		calbeto.CallID* result = callId;
		return result;
	}

	internal static unsafe void fbw(calbeto.agn* self) {
		fcj(self);
	}

	internal static unsafe void fbx(calbeto.ago* self) {
		fcp(self);
	}

	internal static unsafe calbeto.agc* fby(calbeto.agc* self, calbeto.agc* other) {
		fcc((calbeto.agh*)self, (calbeto.agh*)other);
		return self;
	}

	internal static unsafe void* fbz(calbeto.agc* self, uint flags) {
		fay(self);
		if ( unchecked((nint)(ulong)(flags & unchecked((uint)1))) != 0 ) {
			fqg((void*)self);
		}
		return self;
	}

	internal static unsafe calbeto.age* fca(calbeto.age* self, calbeto.age* other) {
		fcd((calbeto.agi*)self, (calbeto.agi*)other);
		return self;
	}

	internal static unsafe void* fcb(calbeto.age* self, uint flags) {
		faz(self);
		if ( unchecked((nint)(ulong)(flags & unchecked((uint)1))) != 0 ) {
			fqg((void*)self);
		}
		return self;
	}

	internal static unsafe calbeto.agh* fcc(calbeto.agh* self, calbeto.agh* other) {
		fch((calbeto.agn*)self, (calbeto.agn*)other);
		return self;
	}

	internal static unsafe calbeto.agi* fcd(calbeto.agi* self, calbeto.agi* other) {
		fcn((calbeto.ago*)self, (calbeto.ago*)other);
		return self;
	}

	internal static unsafe calbeto.agc* fby(calbeto.agc* self, calbeto.agj* pCallStub) {
		fcc((calbeto.agh*)self, pCallStub);
		return self;
	}

	internal static unsafe calbeto.agn* fch(calbeto.agn* self, calbeto.agn* rSmartPtr) {
		*(int*)((nint)self + 0) = 0;
		fcy(self, (calbeto.agj*)*(int*)((nint)rSmartPtr + 0));
		return self;
	}

	internal static unsafe calbeto.agj* fci(calbeto.agn* self) {
		calbeto.agj* result = (calbeto.agj*)*(int*)((nint)self + 0);
		return result;
	}

	internal static unsafe void fcj(calbeto.agn* self) {
		if ( *(int*)((nint)self + 0) != 0 ) {
			calbeto.agj* pOldCallStub = (calbeto.agj*)*(int*)((nint)self + 0);
			*(int*)((nint)self + 0) = 0;
			fqf((calbeto.ICallStubImp*)pOldCallStub);
		}
	}

	internal static unsafe calbeto.age* fca(calbeto.age* self, calbeto.agk* pCallStub) {
		fcd((calbeto.agi*)self, pCallStub);
		return self;
	}

	internal static unsafe calbeto.ago* fcn(calbeto.ago* self, calbeto.ago* rSmartPtr) {
		*(int*)((nint)self + 0) = 0;
		fdb(self, (calbeto.agk*)*(int*)((nint)rSmartPtr + 0));
		return self;
	}

	internal static unsafe calbeto.agk* fco(calbeto.ago* self) {
		calbeto.agk* result = (calbeto.agk*)*(int*)((nint)self + 0);
		return result;
	}

	internal static unsafe void fcp(calbeto.ago* self) {
		if ( *(int*)((nint)self + 0) != 0 ) {
			calbeto.agk* pOldCallStub = (calbeto.agk*)*(int*)((nint)self + 0);
			*(int*)((nint)self + 0) = 0;
			fqf((calbeto.ICallStubImp*)pOldCallStub);
		}
	}

	internal static unsafe calbeto.agj* fcr(calbeto.agb* rCall, calbeto.agj* CallStubInterface) {
		return (calbeto.agj*)fdd(rCall, CallStubInterface, fdc(rCall));
	}

	internal static unsafe calbeto.agk* fct(calbeto.agd* rCall, calbeto.agk* CallStubInterface) {
		return (calbeto.agk*)fdh(rCall, CallStubInterface, fdg(rCall));
	}

	internal static unsafe calbeto.agh* fcc(calbeto.agh* self, calbeto.agj* pCallStub) {
		fch((calbeto.agn*)self, pCallStub);
		return self;
	}

	internal static unsafe calbeto.agj* fcx(calbeto.agn* self) {
		calbeto.agj* result = (calbeto.agj*)*(int*)((nint)self + 0);
		return result;
	}

	internal static unsafe void fcy(calbeto.agn* self, calbeto.agj* pRefCounted) {
		if ( *(int*)((nint)self + 0) != (int)pRefCounted ) {
			if ( pRefCounted != null )
				fsd((calbeto.ICallStubImp*)pRefCounted);
			fcj(self);
			*(int*)((nint)self + 0) = (int)pRefCounted;
		}
	}

	internal static unsafe calbeto.agi* fcd(calbeto.agi* self, calbeto.agk* pCallStub) {
		fcn((calbeto.ago*)self, pCallStub);
		return self;
	}

	internal static unsafe calbeto.agk* fda(calbeto.ago* self) {
		calbeto.agk* result = (calbeto.agk*)*(int*)((nint)self + 0);
		return result;
	}

	internal static unsafe void fdb(calbeto.ago* self, calbeto.agk* pRefCounted) {
		if ( *(int*)((nint)self + 0) != (int)pRefCounted ) {
			if ( pRefCounted != null )
				fsd((calbeto.ICallStubImp*)pRefCounted);
			fcp(self);
			*(int*)((nint)self + 0) = (int)pRefCounted;
		}
	}

	internal static unsafe calbeto.agj* fdc(calbeto.agb* call) {
		calbeto.agj* result = null;
		return result;
	}

	internal static unsafe calbeto.CallID* fde(calbeto.agq* self, calbeto.CallID* callId) {
		fbu((calbeto.agl*)((nint)self + 8), callId);
		calbeto.CallID* result = callId;
		return result;
	}

	internal static unsafe calbeto.DummyVoid* fdf(calbeto.agp* self, calbeto.DummyVoid* returnValue, uint arg1) {
		fdl((calbeto.agb*)((nint)self + 8), returnValue, arg1);
		calbeto.DummyVoid* result = returnValue;
		return result;
	}

	internal static unsafe calbeto.agk* fdg(calbeto.agd* call) {
		calbeto.agk* result = null;
		return result;
	}

	internal static unsafe calbeto.CallID* fdi(calbeto.ags* self, calbeto.CallID* callId) {
		fbv((calbeto.agm*)((nint)self + 8), callId);
		calbeto.CallID* result = callId;
		return result;
	}

	internal static unsafe calbeto.DummyVoid* fdj(calbeto.agr* self, calbeto.DummyVoid* returnValue, int arg1, CRect arg2) {
		fdn((calbeto.agd*)((nint)self + 8), returnValue, arg1, arg2);
		calbeto.DummyVoid* result = returnValue;
		return result;
	}

	internal static unsafe calbeto.agn* fch(calbeto.agn* self, calbeto.agj* pRefCounted) {
		*(int*)((nint)self + 0) = 0;
		fcy(self, pRefCounted);
		return self;
	}

	internal static unsafe calbeto.ago* fcn(calbeto.ago* self, calbeto.agk* pRefCounted) {
		*(int*)((nint)self + 0) = 0;
		fdb(self, pRefCounted);
		return self;
	}

	internal static unsafe void fdp(calbeto.agq* self) {
		fdt((calbeto.agj*)self);
	}

	internal static unsafe void fdr(calbeto.ags* self) {
		fdv((calbeto.agk*)self);
	}

	internal static unsafe void fds(calbeto.agp* self) {
		fdp((calbeto.agq*)self);
	}

	internal static unsafe void fdt(calbeto.agj* self) {
		frx((calbeto.ICallStubImp*)self);
	}

	internal static unsafe void fdu(calbeto.agr* self) {
		fdr((calbeto.ags*)self);
	}

	internal static unsafe void fdv(calbeto.agk* self) {
		frx((calbeto.ICallStubImp*)self);
	}

	internal static unsafe AFX_MSGMAP* fej(calbeto.CALBETOWorkflowToolbarCtrl* self) {
		AFX_MSGMAP* result = fek();
		return result;
	}

	internal static unsafe void fem(calbeto.CALBETOWorkflowToolbarCtrl* self) {
		fqj((CWnd*)self);
	}

	internal static unsafe double fen(calbeto.CALBETOWorkflowToolbarCtrl* self) {
		HDC__* hdc = GetDC(0);
		double result = *(double*)((nint)self + 128) / 96.0 * GetDeviceCaps(hdc, 90);
		ReleaseDC(0, hdc);
		return result;
	}

	internal static unsafe void feo(calbeto.CALBETOWorkflowToolbarCtrl* self, uint nType, int cx, int cy) {
		calbeto.CALBETOWorkflowToolbarWrapper pToolbarWrapper = null;
		dbl((CWnd*)self, nType, cx, cy);
		HDC__* hDC;
		double nHeight;
		double nWidth;
		int hWnd = dbs((CWnd*)self);
		pToolbarWrapper = calbeto.CALBETOWorkflowToolbarWrapper.GetInstance((uint)hWnd);
		if ( pToolbarWrapper != null && (object)pToolbarWrapper.@_wpftoolbar != null ) {
			hDC = GetDC(0);
			nHeight = (double)cy * 96.0 / GetDeviceCaps(hDC, 90);
			nWidth = (double)cx * 96.0 / GetDeviceCaps(hDC, 88);
			ReleaseDC(0, hDC);
			((FrameworkElement)pToolbarWrapper.@_wpftoolbar).Width = nWidth;
			((FrameworkElement)pToolbarWrapper.@_wpftoolbar).Height = nHeight;
		}
	}

	internal static unsafe void fep(calbeto.CALBETOWorkflowToolbarCtrl* self, int ButtonID, [MarshalAs(UnmanagedType.U1)] bool bIsEnabled) {
		calbeto.CALBETOWorkflowToolbarWrapper pToolbarWrapper = null;
		int hWnd = dbs((CWnd*)self);
		pToolbarWrapper = calbeto.CALBETOWorkflowToolbarWrapper.GetInstance((uint)hWnd);
		if ( pToolbarWrapper != null && ButtonID < pToolbarWrapper.@_wpftoolbar.ButtonItems.Count && ButtonID >= 0 )
			((UIElement)pToolbarWrapper.@_wpftoolbar.ButtonItems[ButtonID]).IsEnabled = bIsEnabled;
	}

	internal static unsafe int feq(calbeto.CALBETOWorkflowToolbarCtrl* self) {
		calbeto.CALBETOWorkflowToolbarWrapper pToolbarWrapper = null;
		int nCount = 0;
		int result;
		int hWnd = dbs((CWnd*)self);
		pToolbarWrapper = calbeto.CALBETOWorkflowToolbarWrapper.GetInstance((uint)hWnd);
		if ( pToolbarWrapper != null )
			nCount = pToolbarWrapper.@_wpftoolbar.ButtonItems.Count;
		result = nCount;
		return result;
	}

	internal static unsafe void fet(calbeto.CALBETOWorkflowToolbarCtrl* self, int ButtonID) {
		calbeto.CALBETOWorkflowToolbarWrapper pToolbarWrapper = null;
		int hWnd = dbs((CWnd*)self);
		pToolbarWrapper = calbeto.CALBETOWorkflowToolbarWrapper.GetInstance((uint)hWnd);
		if ( pToolbarWrapper != null ) {
			pToolbarWrapper.@_wpftoolbar.ButtonItems.RemoveAt(ButtonID);
			ffk((ahf*)((nint)self + 160)).RemoveAt(ButtonID);
		}
	}

	internal static unsafe void feu(calbeto.CALBETOWorkflowToolbarCtrl* self) {
		calbeto.CALBETOWorkflowToolbarWrapper pToolbarWrapper = null;
		int hWnd = dbs((CWnd*)self);
		pToolbarWrapper = calbeto.CALBETOWorkflowToolbarWrapper.GetInstance((uint)hWnd);
		if ( pToolbarWrapper != null ) {
			pToolbarWrapper.@_wpftoolbar.ButtonItems.Clear();
			ffk((ahf*)((nint)self + 160)).Clear();
		}
	}

	internal static unsafe void fev(calbeto.CALBETOWorkflowToolbarCtrl* self, int ButtonID) {
		calbeto.CALBETOWorkflowToolbarWrapper pToolbarWrapper = null;
		int hWnd = dbs((CWnd*)self);
		pToolbarWrapper = calbeto.CALBETOWorkflowToolbarWrapper.GetInstance((uint)hWnd);
		if ( pToolbarWrapper != null )
			pToolbarWrapper.@_wpftoolbar.SelectButtonAt(ButtonID);
	}

	internal static unsafe void few(calbeto.CALBETOWorkflowToolbarCtrl* self, [MarshalAs(UnmanagedType.U1)] bool bShow) {
		calbeto.CALBETOWorkflowToolbarWrapper pToolbarWrapper = null;
		int hWnd = dbs((CWnd*)self);
		pToolbarWrapper = calbeto.CALBETOWorkflowToolbarWrapper.GetInstance((uint)hWnd);
		if ( pToolbarWrapper != null )
			pToolbarWrapper.@_wpftoolbar.ShowArrowHeader = bShow;
	}

	internal static unsafe void fex(calbeto.CALBETOWorkflowToolbarCtrl* self, object sender, QuariNex.Controls.Wpf.CALBETOWorkFlowToolBar.WorkflowEventArgs e) {
		System.Collections.Generic.List<uint> IDList = null;
		IDList = ffj((ahf*)((nint)self + 160));
		fam((calbeto.afv*)((nint)self + 136), IDList[e.SelectedIndex]);
	}

	internal static unsafe calbeto.afv* fez(calbeto.CALBETOWorkflowToolbarCtrl* self) {
		calbeto.afv* result = (calbeto.afv*)((nint)self + 136);
		return result;
	}

	internal static unsafe calbeto.afw* ffa(calbeto.CALBETOWorkflowToolbarCtrl* self) {
		calbeto.afw* result = (calbeto.afw*)((nint)self + 148);
		return result;
	}

	internal static unsafe void ffb(calbeto.CALBETOWorkflowToolbarCtrl* self, uint cr) {
		System.Windows.Media.Brush background;
		calbeto.CALBETOWorkflowToolbarWrapper pToolbarWrapper = null;
		background = null;
		System.Windows.Media.BrushConverter converter = null;
		int hWnd = dbs((CWnd*)self);
		pToolbarWrapper = calbeto.CALBETOWorkflowToolbarWrapper.GetInstance((uint)hWnd);
		if ( pToolbarWrapper != null ) {
			System.Drawing.Color cscolor = System.Drawing.ColorTranslator.FromWin32((int)cr);
			background = null;
			converter = new System.Windows.Media.BrushConverter();
			if ( cscolor.IsNamedColor )
				background = (System.Windows.Media.Brush)converter.ConvertFromString(cscolor.Name);
			else
				background = (System.Windows.Media.Brush)converter.ConvertFromString("#" + cscolor.Name);
			((System.Windows.Controls.Control)pToolbarWrapper.@_wpftoolbar).Background = background;
			((UIElement)pToolbarWrapper.@_wpftoolbar).UpdateLayout();
		}
	}

	internal static unsafe calbeto.CALBETOWorkflowToolbarCtrl.delegate_proxy_type fff(msclr.delegate_map.@internal.afx* self, calbeto.CALBETOWorkflowToolbarCtrl* pNativeTarget) {
		if ( ffp((afy*)((nint)self + 4)) == null )
			ffo((afy*)((nint)self + 4), new calbeto.CALBETOWorkflowToolbarCtrl.delegate_proxy_type(pNativeTarget));
		calbeto.CALBETOWorkflowToolbarCtrl.delegate_proxy_type result = ffp((afy*)((nint)self + 4));
		return result;
	}

	[DebuggerStepThrough]
	[SecuritySafeCritical]
	internal static unsafe ahf* ffg(ahf* self) {
		*(int*)self = (int)(IntPtr)GCHandle.Alloc((object)null);
		return self;
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	internal static unsafe void ffh(ahf* self) {
		GCHandle handle = (GCHandle)new IntPtr(*(int*)self);
		handle.Free();
		*(int*)self = 0;
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	internal static unsafe ahf* ffi(ahf* self, System.Collections.Generic.List<uint> t) {
		ahf* result;
		GCHandle handle = (GCHandle)new IntPtr(*(int*)self);
		handle.Target = (object)t;
		result = self;
		return result;
	}

	[SecuritySafeCritical]
	internal static unsafe System.Collections.Generic.List<uint> ffj(ahf* self) {
		System.Collections.Generic.List<uint> result;
		GCHandle handle = (GCHandle)new IntPtr(*(int*)self);
		result = (System.Collections.Generic.List<uint>)handle.Target;
		return result;
	}

	[SecuritySafeCritical]
	internal static unsafe System.Collections.Generic.List<uint> ffk(ahf* self) {
		System.Collections.Generic.List<uint> result;
		GCHandle handle = (GCHandle)new IntPtr(*(int*)self);
		result = (System.Collections.Generic.List<uint>)handle.Target;
		return result;
	}

	[DebuggerStepThrough]
	[SecuritySafeCritical]
	internal static unsafe afy* ffm(afy* self) {
		*(int*)self = (int)(IntPtr)GCHandle.Alloc((object)null);
		return self;
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	internal static unsafe void ffn(afy* self) {
		GCHandle handle = (GCHandle)new IntPtr(*(int*)self);
		handle.Free();
		*(int*)self = 0;
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	internal static unsafe afy* ffo(afy* self, calbeto.CALBETOWorkflowToolbarCtrl.delegate_proxy_type t) {
		afy* result;
		GCHandle handle = (GCHandle)new IntPtr(*(int*)self);
		handle.Target = (object)t;
		result = self;
		return result;
	}

	[SecuritySafeCritical]
	internal static unsafe calbeto.CALBETOWorkflowToolbarCtrl.delegate_proxy_type ffp(afy* self) {
		calbeto.CALBETOWorkflowToolbarCtrl.delegate_proxy_type result;
		GCHandle handle = (GCHandle)new IntPtr(*(int*)self);
		result = (calbeto.CALBETOWorkflowToolbarCtrl.delegate_proxy_type)handle.Target;
		return result;
	}

	[SecuritySafeCritical]
	internal static unsafe calbeto.CALBETOWorkflowToolbarCtrl.delegate_proxy_type ffq(afy* self) {
		calbeto.CALBETOWorkflowToolbarCtrl.delegate_proxy_type result;
		GCHandle handle = (GCHandle)new IntPtr(*(int*)self);
		result = (calbeto.CALBETOWorkflowToolbarCtrl.delegate_proxy_type)handle.Target;
		return result;
	}

	internal static unsafe void* fgd(calbeto.CALBETOTableNavigatorItemNativeEvents* self, uint flags) {
		fge(self);
		if ( unchecked((nint)(ulong)(flags & unchecked((uint)1))) != 0 ) {
			delete((void*)self);
		}
		return self;
	}

	internal static unsafe void fge(calbeto.CALBETOTableNavigatorItemNativeEvents* self) {
		fgl((ahl*)((nint)self + 4));
	}

	internal static unsafe void fgj(calbeto.CALBETOTableNavigatorItemNativeEvents* self) {
		if ( fgm((ahl*)((nint)self + 4)) != null )
			fgn((ahl*)((nint)self + 4)).CleanUpUnmanagedResources();
	}

	internal static unsafe ahl* fgk(ahl* self, calbeto.CALBETOTableNavigatorItem t) {
		*(int*)self = (int)(IntPtr)GCHandle.Alloc((object)t);
		return self;
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	internal static unsafe void fgl(ahl* self) {
		GCHandle handle = (GCHandle)new IntPtr(*(int*)self);
		handle.Free();
		*(int*)self = 0;
	}

	[SecuritySafeCritical]
	internal static unsafe calbeto.CALBETOTableNavigatorItem fgm(ahl* self) {
		calbeto.CALBETOTableNavigatorItem result;
		GCHandle handle = (GCHandle)new IntPtr(*(int*)self);
		result = (calbeto.CALBETOTableNavigatorItem)handle.Target;
		return result;
	}

	[SecuritySafeCritical]
	internal static unsafe calbeto.CALBETOTableNavigatorItem fgn(ahl* self) {
		calbeto.CALBETOTableNavigatorItem result;
		GCHandle handle = (GCHandle)new IntPtr(*(int*)self);
		result = (calbeto.CALBETOTableNavigatorItem)handle.Target;
		return result;
	}

	internal static unsafe ahk* fgo(ahk* self, System.ValueType t) {
		*(int*)self = (int)(IntPtr)GCHandle.Alloc((object)t);
		return self;
	}

	internal static unsafe ahk* fgo(ahk* self, ahk* r) {
		GCHandle copy;
		GCHandle handle = (GCHandle)new IntPtr(*(int*)r);
		copy = GCHandle.Alloc(handle.Target);
		*(int*)self = (int)(IntPtr)copy;
		return self;
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	internal static unsafe void fgp(ahk* self) {
		GCHandle handle = (GCHandle)new IntPtr(*(int*)self);
		handle.Free();
		*(int*)self = 0;
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	internal static unsafe void fgq(ahm* self) {
		GCHandle handle = (GCHandle)new IntPtr(*(int*)self);
		handle.Free();
		*(int*)self = 0;
	}

	[SecuritySafeCritical]
	internal static unsafe System.Windows.Media.Imaging.BitmapSource fgr(ahm* self) {
		System.Windows.Media.Imaging.BitmapSource result;
		GCHandle handle = (GCHandle)new IntPtr(*(int*)self);
		result = (System.Windows.Media.Imaging.BitmapSource)handle.Target;
		return result;
	}

	internal static unsafe calbeto.ITableNavAdapter* fgv(calbeto.acw* self) {
		calbeto.ITableNavAdapter* result = (calbeto.ITableNavAdapter*)*(int*)self;
		return result;
	}

	internal static unsafe void* fhe(calbeto.DataIcon* self, uint flags) {
		ftp(self);
		if ( unchecked((nint)(ulong)(flags & unchecked((uint)1))) != 0 ) {
			delete((void*)self);
		}
		return self;
	}

	internal static unsafe ahn* fhg(ahn* self, System.Drawing.Bitmap t) {
		*(int*)self = (int)(IntPtr)GCHandle.Alloc((object)t);
		return self;
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	internal static unsafe void fhh(ahn* self) {
		GCHandle handle = (GCHandle)new IntPtr(*(int*)self);
		handle.Free();
		*(int*)self = 0;
	}

	[SecuritySafeCritical]
	internal static unsafe System.Drawing.Bitmap fhi(ahn* self) {
		System.Drawing.Bitmap result;
		GCHandle handle = (GCHandle)new IntPtr(*(int*)self);
		result = (System.Drawing.Bitmap)handle.Target;
		return result;
	}

	internal static unsafe ahm* fhj(ahm* self, System.Windows.Media.Imaging.BitmapSource t) {
		*(int*)self = (int)(IntPtr)GCHandle.Alloc((object)t);
		return self;
	}

	internal static unsafe ahm* fhj(ahm* self, ahm* r) {
		GCHandle copy;
		GCHandle handle = (GCHandle)new IntPtr(*(int*)r);
		copy = GCHandle.Alloc(handle.Target);
		*(int*)self = (int)(IntPtr)copy;
		return self;
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	internal static unsafe ahm* fhk(ahm* self, System.Windows.Media.Imaging.BitmapSource t) {
		ahm* result;
		GCHandle handle = (GCHandle)new IntPtr(*(int*)self);
		handle.Target = (object)t;
		result = self;
		return result;
	}

	[SecuritySafeCritical]
	internal static unsafe System.Windows.Media.Imaging.BitmapSource fhl(ahm* self) {
		System.Windows.Media.Imaging.BitmapSource result;
		GCHandle handle = (GCHandle)new IntPtr(*(int*)self);
		result = (System.Windows.Media.Imaging.BitmapSource)handle.Target;
		return result;
	}

	[SecuritySafeCritical]
	internal static unsafe System.ValueType fhm(ahk* self) {
		System.ValueType result;
		GCHandle handle = (GCHandle)new IntPtr(*(int*)self);
		result = (System.ValueType)handle.Target;
		return result;
	}

	internal static unsafe void* fhp(calbeto.CALBETOAdminDlg* self, uint flags) {
		fhs(self);
		if ( unchecked((nint)(ulong)(flags & unchecked((uint)1))) != 0 ) {
			dbu((void*)self);
		}
		return self;
	}

	internal static unsafe AFX_MSGMAP* fht(calbeto.CALBETOAdminDlg* self) {
		AFX_MSGMAP* result = fhu();
		return result;
	}

	internal static unsafe void fhy(calbeto.CALBETOAdminDlg* self, calbeto.CALBETOAdminDlg.DialogMode Mode) {
		*(int*)((nint)self + 292) = (int)Mode;
	}

	internal static unsafe calbeto.ahr* fib(calbeto.ahr* self, calbeto.CALBETOAdminDlg* pObject, a.aho pmfn) {
		fie(self, pObject, pmfn);
		calbeto.ahr* result = self;
		return result;
	}

	internal static unsafe calbeto.ahr* fie(calbeto.ahr* self, calbeto.CALBETOAdminDlg* pObject, a.aho pmfn) {
		fih((calbeto.ahs*)self, pObject, pmfn);
		return self;
	}

	internal static unsafe calbeto.CallID* fig(calbeto.ahs* self, calbeto.CallID* callId) {
		*(int*)((nint)callId + 0) = *(int*)((nint)self + 0);
		*(int*)((nint)callId + 4) = *(int*)((nint)self + 4);
		calbeto.CallID* result = callId;
		return result;
	}

	internal static unsafe calbeto.aak* fii(calbeto.ahr* rCall, calbeto.aak* CallStubInterface) {
		return (calbeto.aak*)fik(rCall, CallStubInterface, fij(rCall));
	}

	internal static unsafe calbeto.aak* fij(calbeto.ahr* call) {
		calbeto.aak* result = null;
		return result;
	}

	internal static unsafe calbeto.CallID* fil(calbeto.ahu* self, calbeto.CallID* callId) {
		fig((calbeto.ahs*)((nint)self + 8), callId);
		calbeto.CallID* result = callId;
		return result;
	}

	internal static unsafe calbeto.DummyVoid* fim(calbeto.aht* self, calbeto.DummyVoid* returnValue) {
		fio((calbeto.ahr*)((nint)self + 8), returnValue);
		calbeto.DummyVoid* result = returnValue;
		return result;
	}

	internal static unsafe void fiq(calbeto.ahu* self) {
		ehk((calbeto.aak*)self);
	}

	internal static unsafe void fir(calbeto.aht* self) {
		fiq((calbeto.ahu*)self);
	}

	internal static unsafe void fiu(CWnd* self) {
		UpdateWindow(*(int*)((nint)self + 32));
	}

	internal static unsafe void fiv(CWnd* self, tagRECT* lpRect, int bRepaint) {
		fiv(self, *(int*)((nint)lpRect + 0), *(int*)((nint)lpRect + 4), *(int*)((nint)lpRect + 8) - *(int*)((nint)lpRect + 0), *(int*)((nint)lpRect + 12) - *(int*)((nint)lpRect + 4), bRepaint);
	}

	internal static unsafe calbeto.CALBETOProgressDlg* fix(calbeto.CALBETOProgressDlg* self, calbeto.CALBETOProgressDlg* other) {
		fpw((ATL.bi*)self, (ATL.bi*)other);
		*(int*)((nint)self + 4) = *(int*)((nint)other + 4);
		*(int*)((nint)self + 8) = *(int*)((nint)other + 8);
		calbeto.CALBETOProgressDlg* result = self;
		return result;
	}

	internal static unsafe void fjg(calbeto.CALBETOProgressDlg* self, uint dwTimerAction) {
	}

	internal static unsafe void fjn(calbeto.CALBETOAdminDialogEvents* self, object sender, System.Windows.RoutedEventArgs e) {
		fss((calbeto.Event0*)((nint)self + 12));
	}

	internal static unsafe calbeto.CALBETOAdminDialogEvents.delegate_proxy_type fjq(msclr.delegate_map.@internal.ahp* self, calbeto.CALBETOAdminDialogEvents* pNativeTarget) {
		if ( fjz((ahq*)((nint)self + 4)) == null )
			fjy((ahq*)((nint)self + 4), new calbeto.CALBETOAdminDialogEvents.delegate_proxy_type(pNativeTarget));
		calbeto.CALBETOAdminDialogEvents.delegate_proxy_type result = fjz((ahq*)((nint)self + 4));
		return result;
	}
}
