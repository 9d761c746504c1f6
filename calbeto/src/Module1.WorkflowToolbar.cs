/*
 * Connects native toolbar and dialog objects to managed WPF controls and back. The call-stub code
 * builds member-call wrappers for the workflow toolbar and the admin dialog. It holds them in
 * smart pointers that call fsd on a stub when taking it and fqf when letting it go, and it empties
 * callback lists by deleting each stub. The toolbar control methods find the wrapper registered
 * for the control's window handle and pass sizing, button, selection, header and colour changes to
 * its WPF toolbar, converting between device pixels and WPF's 96-per-inch units. The button ID
 * list at offset 160 is kept index-aligned with the WPF buttons so a selection can be mapped back
 * to an ID, and each managed object kept in native memory lives in a GCHandle until its destruct
 * method frees it.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Security;
using System.Windows;

internal partial class Module1 {
	/// <summary>
	/// Copy-constructs a call id by passing both ids to fqh as CallID, then returns self so
	/// construction can be chained.
	/// </summary>
	internal static unsafe calbeto.agg* CallIdConstruct(calbeto.agg* self, calbeto.agg* other) {
		fqh((calbeto.CallID*)self, (calbeto.CallID*)other);
		return self;
	}

	/// <summary>
	/// Destroying a stub pointer only runs the base part, which releases the held stub through
	/// SmartPtrRelease.
	/// </summary>
	internal static unsafe void CallStubPtrDestruct(calbeto.agc* self) {
		CallStubPtrBaseDestruct((calbeto.agh*)self);
	}

	internal static unsafe void CallStubPtrDestruct(calbeto.age* self) {
		CallStubPtrBaseDestruct((calbeto.agi*)self);
	}

	internal static unsafe void CallStubPtrBaseDestruct(calbeto.agh* self) {
		SmartPtrDestruct((calbeto.agn*)self);
	}

	internal static unsafe void CallStubPtrBaseDestruct(calbeto.agi* self) {
		SmartPtrDestruct((calbeto.ago*)self);
	}

	internal static unsafe calbeto.agf* CallIdConstruct(calbeto.agf* self, calbeto.CallID* nID) {
		fqh((calbeto.CallID*)self, nID);
		return self;
	}

	/// <summary>
	/// Has no body, so destroying this id releases nothing.
	/// </summary>
	internal static unsafe void CallIdDestruct(calbeto.agf* self) {
	}

	internal static unsafe calbeto.agg* CallIdConstruct(calbeto.agg* self, calbeto.CallID* nID) {
		fqh((calbeto.CallID*)self, nID);
		return self;
	}

	internal static unsafe void CallIdDestruct(calbeto.agg* self) {
	}

	/// <summary>
	/// Empties a callback list. Each stored stub pointer is destroyed with flag 1, which also frees
	/// its storage, and the container is then handed to cwo. The count is read once before the loop
	/// from cwm, and entries are read as 32-bit pointer values. Null entries are skipped, so a list
	/// holding only nulls still reaches cwo.
	/// </summary>
	internal static unsafe void CallbackListRemoveAll(calbeto.afz* self) {
		int i = 0;
		int nsize = (int)cwm((std.fu*)((nint)self + 0));
		while ( i < nsize ) {
			calbeto.agc* pCallStub = (calbeto.agc*)*(int*)cwn((std.fu*)((nint)self + 0), (uint)i);
			if ( pCallStub != null )
				CallStubPtrDeletingDestructor(pCallStub, 1u);
			i++;
		}
		cwo((std.fu*)((nint)self + 0));
	}

	internal static unsafe void CallbackListRemoveAll(calbeto.aga* self) {
		int i = 0;
		int nsize = (int)cwm((std.fu*)((nint)self + 0));
		while ( i < nsize ) {
			calbeto.age* pCallStub = (calbeto.age*)*(int*)cwn((std.fu*)((nint)self + 0), (uint)i);
			if ( pCallStub != null )
				CallStubPtrDeletingDestructor(pCallStub, 1u);
			i++;
		}
		cwo((std.fu*)((nint)self + 0));
	}

	/// <summary>
	/// Builds a member-call object for a toolbar instance and a member-function pointer by
	/// forwarding both to fcq. The return of self lets it serve as a constructor.
	/// </summary>
	internal static unsafe calbeto.agb* WorkflowToolbarCallConstruct(calbeto.agb* self, calbeto.CALBETOWorkflowToolbar* pObject, a.aft pmfn) {
		fcq((calbeto.agl*)self, pObject, pmfn);
		return self;
	}

	internal static unsafe calbeto.agd* WorkflowToolbarCallConstruct(calbeto.agd* self, calbeto.CALBETOWorkflowToolbar* pObject, a.afu pmfn) {
		fcs((calbeto.agm*)self, pObject, pmfn);
		return self;
	}

	/// <summary>
	/// Copies the first two 32-bit words of the call, eight bytes in all, into the caller's CallID
	/// and returns that same buffer.
	/// </summary>
	internal static unsafe calbeto.CallID* MemberCallGetId(calbeto.agl* self, calbeto.CallID* callId) {
		*(int*)((nint)callId + 0) = *(int*)((nint)self + 0);
		*(int*)((nint)callId + 4) = *(int*)((nint)self + 4);
		return callId;
	}

	internal static unsafe calbeto.CallID* MemberCallGetId(calbeto.agm* self, calbeto.CallID* callId) {
		*(int*)((nint)callId + 0) = *(int*)((nint)self + 0);
		*(int*)((nint)callId + 4) = *(int*)((nint)self + 4);
		return callId;
	}

	internal static unsafe void SmartPtrDestruct(calbeto.agn* self) {
		SmartPtrRelease(self);
	}

	internal static unsafe void SmartPtrDestruct(calbeto.ago* self) {
		SmartPtrRelease(self);
	}

	/// <summary>
	/// Copy-constructs through the base and then SmartPtrConstruct, so the copy holds the same stub
	/// as other and takes it through fsd.
	/// </summary>
	internal static unsafe calbeto.agc* CallStubPtrConstruct(calbeto.agc* self, calbeto.agc* other) {
		CallStubPtrBaseConstruct((calbeto.agh*)self, (calbeto.agh*)other);
		return self;
	}

	/// <summary>
	/// Bit 1 of flags chooses whether storage is freed with fqg after destruction; with bit 1 clear
	/// only the held stub is released. self is returned in both cases.
	/// </summary>
	internal static unsafe void* CallStubPtrDeletingDestructor(calbeto.agc* self, uint flags) {
		CallStubPtrDestruct(self);
		if ( (flags & 1u) != 0 ) {
			fqg((void*)self);
		}
		return self;
	}

	internal static unsafe calbeto.age* CallStubPtrConstruct(calbeto.age* self, calbeto.age* other) {
		CallStubPtrBaseConstruct((calbeto.agi*)self, (calbeto.agi*)other);
		return self;
	}

	internal static unsafe void* CallStubPtrDeletingDestructor(calbeto.age* self, uint flags) {
		CallStubPtrDestruct(self);
		if ( (flags & 1u) != 0 ) {
			fqg((void*)self);
		}
		return self;
	}

	internal static unsafe calbeto.agh* CallStubPtrBaseConstruct(calbeto.agh* self, calbeto.agh* other) {
		SmartPtrConstruct((calbeto.agn*)self, (calbeto.agn*)other);
		return self;
	}

	internal static unsafe calbeto.agi* CallStubPtrBaseConstruct(calbeto.agi* self, calbeto.agi* other) {
		SmartPtrConstruct((calbeto.ago*)self, (calbeto.ago*)other);
		return self;
	}

	internal static unsafe calbeto.agc* CallStubPtrConstruct(calbeto.agc* self, calbeto.agj* pCallStub) {
		CallStubPtrBaseConstruct((calbeto.agh*)self, pCallStub);
		return self;
	}

	/// <summary>
	/// The field is zeroed before SmartPtrReset because Reset compares against the current value
	/// and releases it. Leaving it uninitialised would pass garbage to fqf.
	/// </summary>
	internal static unsafe calbeto.agn* SmartPtrConstruct(calbeto.agn* self, calbeto.agn* rSmartPtr) {
		*(int*)((nint)self + 0) = 0;
		SmartPtrReset(self, (calbeto.agj*)*(int*)((nint)rSmartPtr + 0));
		return self;
	}

	internal static unsafe calbeto.agj* SmartPtrGet(calbeto.agn* self) {
		return (calbeto.agj*)*(int*)((nint)self + 0);
	}

	/// <summary>
	/// The stored pointer is cleared before fqf is called. Any code reached from fqf that reads
	/// this smart pointer then sees it empty and cannot release the same stub a second time. When
	/// the pointer is already null, nothing happens.
	/// </summary>
	internal static unsafe void SmartPtrRelease(calbeto.agn* self) {
		if ( *(int*)((nint)self + 0) != 0 ) {
			calbeto.agj* pOldCallStub = (calbeto.agj*)*(int*)((nint)self + 0);
			*(int*)((nint)self + 0) = 0;
			fqf((calbeto.ICallStubImp*)pOldCallStub);
		}
	}

	internal static unsafe calbeto.age* CallStubPtrConstruct(calbeto.age* self, calbeto.agk* pCallStub) {
		CallStubPtrBaseConstruct((calbeto.agi*)self, pCallStub);
		return self;
	}

	internal static unsafe calbeto.ago* SmartPtrConstruct(calbeto.ago* self, calbeto.ago* rSmartPtr) {
		*(int*)((nint)self + 0) = 0;
		SmartPtrReset(self, (calbeto.agk*)*(int*)((nint)rSmartPtr + 0));
		return self;
	}

	internal static unsafe calbeto.agk* SmartPtrGet(calbeto.ago* self) {
		return (calbeto.agk*)*(int*)((nint)self + 0);
	}

	internal static unsafe void SmartPtrRelease(calbeto.ago* self) {
		if ( *(int*)((nint)self + 0) != 0 ) {
			calbeto.agk* pOldCallStub = (calbeto.agk*)*(int*)((nint)self + 0);
			*(int*)((nint)self + 0) = 0;
			fqf((calbeto.ICallStubImp*)pOldCallStub);
		}
	}

	/// <summary>
	/// GetDefaultCallStub returns null for this call type, so fdd always receives null as its third
	/// argument.
	/// </summary>
	internal static unsafe calbeto.agj* CreateCallStub(calbeto.agb* rCall, calbeto.agj* CallStubInterface) {
		return (calbeto.agj*)fdd(rCall, CallStubInterface, GetDefaultCallStub(rCall));
	}

	internal static unsafe calbeto.agk* CreateCallStub(calbeto.agd* rCall, calbeto.agk* CallStubInterface) {
		return (calbeto.agk*)fdh(rCall, CallStubInterface, GetDefaultCallStub(rCall));
	}

	internal static unsafe calbeto.agh* CallStubPtrBaseConstruct(calbeto.agh* self, calbeto.agj* pCallStub) {
		SmartPtrConstruct((calbeto.agn*)self, pCallStub);
		return self;
	}

	internal static unsafe calbeto.agj* SmartPtrGetPointer(calbeto.agn* self) {
		return (calbeto.agj*)*(int*)((nint)self + 0);
	}

	/// <summary>
	/// Assigning the pointer already held does nothing at all. Otherwise a non-null new pointer is
	/// passed to fsd before the old one is released through SmartPtrRelease, and the new value is
	/// stored last. Resetting to null releases the old stub and leaves the field zero.
	/// </summary>
	internal static unsafe void SmartPtrReset(calbeto.agn* self, calbeto.agj* pRefCounted) {
		if ( *(int*)((nint)self + 0) != (int)pRefCounted ) {
			if ( pRefCounted != null )
				fsd((calbeto.ICallStubImp*)pRefCounted);
			SmartPtrRelease(self);
			*(int*)((nint)self + 0) = (int)pRefCounted;
		}
	}

	internal static unsafe calbeto.agi* CallStubPtrBaseConstruct(calbeto.agi* self, calbeto.agk* pCallStub) {
		SmartPtrConstruct((calbeto.ago*)self, pCallStub);
		return self;
	}

	internal static unsafe calbeto.agk* SmartPtrGetPointer(calbeto.ago* self) {
		return (calbeto.agk*)*(int*)((nint)self + 0);
	}

	internal static unsafe void SmartPtrReset(calbeto.ago* self, calbeto.agk* pRefCounted) {
		if ( *(int*)((nint)self + 0) != (int)pRefCounted ) {
			if ( pRefCounted != null )
				fsd((calbeto.ICallStubImp*)pRefCounted);
			SmartPtrRelease(self);
			*(int*)((nint)self + 0) = (int)pRefCounted;
		}
	}

	internal static unsafe calbeto.agj* GetDefaultCallStub(calbeto.agb* call) {
		return null;
	}

	/// <summary>
	/// The member-call data begins 8 bytes into the stub, so its id is read from there.
	/// </summary>
	internal static unsafe calbeto.CallID* CallStubGetId(calbeto.agq* self, calbeto.CallID* callId) {
		MemberCallGetId((calbeto.agl*)((nint)self + 8), callId);
		return callId;
	}

	/// <summary>
	/// Invokes the call that sits 8 bytes into the stub, passing the single argument through to
	/// fdl. The caller's returnValue buffer is returned unchanged.
	/// </summary>
	internal static unsafe calbeto.DummyVoid* InvokingCallStubInvoke(calbeto.agp* self, calbeto.DummyVoid* returnValue, uint arg1) {
		fdl((calbeto.agb*)((nint)self + 8), returnValue, arg1);
		return returnValue;
	}

	internal static unsafe calbeto.agk* GetDefaultCallStub(calbeto.agd* call) {
		return null;
	}

	internal static unsafe calbeto.CallID* CallStubGetId(calbeto.ags* self, calbeto.CallID* callId) {
		MemberCallGetId((calbeto.agm*)((nint)self + 8), callId);
		return callId;
	}

	/// <summary>
	/// Same as the one-argument form, but forwards an int and a CRect to fdn.
	/// </summary>
	internal static unsafe calbeto.DummyVoid* InvokingCallStubInvoke(calbeto.agr* self, calbeto.DummyVoid* returnValue, int arg1, CRect arg2) {
		fdn((calbeto.agd*)((nint)self + 8), returnValue, arg1, arg2);
		return returnValue;
	}

	/// <summary>
	/// Starts from an empty field and then takes pRefCounted through Reset, so a null argument
	/// leaves the pointer empty and calls neither fsd nor fqf.
	/// </summary>
	internal static unsafe calbeto.agn* SmartPtrConstruct(calbeto.agn* self, calbeto.agj* pRefCounted) {
		*(int*)((nint)self + 0) = 0;
		SmartPtrReset(self, pRefCounted);
		return self;
	}

	internal static unsafe calbeto.ago* SmartPtrConstruct(calbeto.ago* self, calbeto.agk* pRefCounted) {
		*(int*)((nint)self + 0) = 0;
		SmartPtrReset(self, pRefCounted);
		return self;
	}

	/// <summary>
	/// Each release overload narrows the stub step by step until frx is called on it as an
	/// ICallStubImp.
	/// </summary>
	internal static unsafe void CallStubRelease(calbeto.agq* self) {
		CallStubInterfaceRelease((calbeto.agj*)self);
	}

	internal static unsafe void CallStubRelease(calbeto.ags* self) {
		CallStubInterfaceRelease((calbeto.agk*)self);
	}

	internal static unsafe void CallStubImplRelease(calbeto.agp* self) {
		CallStubRelease((calbeto.agq*)self);
	}

	internal static unsafe void CallStubInterfaceRelease(calbeto.agj* self) {
		frx((calbeto.ICallStubImp*)self);
	}

	internal static unsafe void CallStubImplRelease(calbeto.agr* self) {
		CallStubRelease((calbeto.ags*)self);
	}

	internal static unsafe void CallStubInterfaceRelease(calbeto.agk* self) {
		frx((calbeto.ICallStubImp*)self);
	}

	/// <summary>
	/// Returns the message map provided by fek for this control.
	/// </summary>
	internal static unsafe AFX_MSGMAP* CALBETOWorkflowToolbarCtrl_GetMessageMap(calbeto.CALBETOWorkflowToolbarCtrl* self) {
		return fek();
	}

	internal static unsafe void CALBETOWorkflowToolbarCtrl_OnDestroy(calbeto.CALBETOWorkflowToolbarCtrl* self) {
		fqj((CWnd*)self);
	}

	/// <summary>
	/// Converts the height stored as a double at offset 128, given in 96-per-inch units, into
	/// device pixels using the screen's vertical DPI (LOGPIXELSY, index 90). For example, 30 at 144
	/// DPI gives 30 / 96 * 144 = 45. The screen DC is released before returning.
	/// </summary>
	internal static unsafe double CALBETOWorkflowToolbarCtrl_GetHeight(calbeto.CALBETOWorkflowToolbarCtrl* self) {
		HDC__* hdc = GetDC(0);
		double result = *(double*)((nint)self + 128) / 96.0 * GetDeviceCaps(hdc, 90);
		ReleaseDC(0, hdc);
		return result;
	}

	/// <summary>
	/// Resizes the hosted WPF toolbar to fill the client area. The base CWnd handler runs first,
	/// and the wrapper is then looked up by this window's handle. Nothing happens when there is no
	/// wrapper or it has no WPF toolbar yet.
	/// </summary>
	internal static unsafe void CALBETOWorkflowToolbarCtrl_OnSize(calbeto.CALBETOWorkflowToolbarCtrl* self, uint nType, int cx, int cy) {
		calbeto.CALBETOWorkflowToolbarWrapper pToolbarWrapper = null;
		CWnd_OnSize((CWnd*)self, nType, cx, cy);
		HDC__* hDC;
		double nHeight;
		double nWidth;
		int hWnd = CWnd_GetSafeHwnd((CWnd*)self);
		pToolbarWrapper = calbeto.CALBETOWorkflowToolbarWrapper.GetInstance((uint)hWnd);
		if ( pToolbarWrapper != null && (object)pToolbarWrapper.@_wpftoolbar != null ) {
			hDC = GetDC(0);
			// Pixels are converted to WPF units using vertical DPI for height and horizontal DPI
			// (LOGPIXELSX, index 88) for width. For example, cy = 45 at 144 DPI gives 45 * 96 /
			// 144 = 30.
			nHeight = (double)cy * 96.0 / GetDeviceCaps(hDC, 90);
			nWidth = (double)cx * 96.0 / GetDeviceCaps(hDC, 88);
			ReleaseDC(0, hDC);
			((FrameworkElement)pToolbarWrapper.@_wpftoolbar).Width = nWidth;
			((FrameworkElement)pToolbarWrapper.@_wpftoolbar).Height = nHeight;
		}
	}

	/// <summary>
	/// Enables or disables the button at a zero-based index. An index outside 0..Count-1, or a
	/// missing wrapper, is ignored without error.
	/// </summary>
	internal static unsafe void CALBETOWorkflowToolbarCtrl_EnableButton(calbeto.CALBETOWorkflowToolbarCtrl* self, int ButtonID, [MarshalAs(UnmanagedType.U1)] bool bIsEnabled) {
		calbeto.CALBETOWorkflowToolbarWrapper pToolbarWrapper = null;
		int hWnd = CWnd_GetSafeHwnd((CWnd*)self);
		pToolbarWrapper = calbeto.CALBETOWorkflowToolbarWrapper.GetInstance((uint)hWnd);
		if ( pToolbarWrapper != null && ButtonID < pToolbarWrapper.@_wpftoolbar.ButtonItems.Count && ButtonID >= 0 )
			((UIElement)pToolbarWrapper.@_wpftoolbar.ButtonItems[ButtonID]).IsEnabled = bIsEnabled;
	}

	/// <summary>
	/// Returns 0 when no wrapper is registered for this window.
	/// </summary>
	internal static unsafe int CALBETOWorkflowToolbarCtrl_GetButtonCount(calbeto.CALBETOWorkflowToolbarCtrl* self) {
		calbeto.CALBETOWorkflowToolbarWrapper pToolbarWrapper = null;
		int nCount = 0;
		int hWnd = CWnd_GetSafeHwnd((CWnd*)self);
		pToolbarWrapper = calbeto.CALBETOWorkflowToolbarWrapper.GetInstance((uint)hWnd);
		if ( pToolbarWrapper != null )
			nCount = pToolbarWrapper.@_wpftoolbar.ButtonItems.Count;
		return nCount;
	}

	/// <summary>
	/// Removes the same index from the WPF buttons and from the ID list at offset 160, keeping the
	/// two aligned so selection events map to the right ID. The index is not range-checked here,
	/// and List.RemoveAt throws ArgumentOutOfRangeException for an invalid index.
	/// </summary>
	internal static unsafe void CALBETOWorkflowToolbarCtrl_RemoveButton(calbeto.CALBETOWorkflowToolbarCtrl* self, int ButtonID) {
		calbeto.CALBETOWorkflowToolbarWrapper pToolbarWrapper = null;
		int hWnd = CWnd_GetSafeHwnd((CWnd*)self);
		pToolbarWrapper = calbeto.CALBETOWorkflowToolbarWrapper.GetInstance((uint)hWnd);
		if ( pToolbarWrapper != null ) {
			pToolbarWrapper.@_wpftoolbar.ButtonItems.RemoveAt(ButtonID);
			IdListHandleTarget((ahf*)((nint)self + 160)).RemoveAt(ButtonID);
		}
	}

	/// <summary>
	/// Clears both the WPF buttons and the ID list together, so they stay aligned at zero entries.
	/// </summary>
	internal static unsafe void CALBETOWorkflowToolbarCtrl_RemoveAllButtons(calbeto.CALBETOWorkflowToolbarCtrl* self) {
		calbeto.CALBETOWorkflowToolbarWrapper pToolbarWrapper = null;
		int hWnd = CWnd_GetSafeHwnd((CWnd*)self);
		pToolbarWrapper = calbeto.CALBETOWorkflowToolbarWrapper.GetInstance((uint)hWnd);
		if ( pToolbarWrapper != null ) {
			pToolbarWrapper.@_wpftoolbar.ButtonItems.Clear();
			IdListHandleTarget((ahf*)((nint)self + 160)).Clear();
		}
	}

	/// <summary>
	/// The index is passed straight to SelectButtonAt without a range check.
	/// </summary>
	internal static unsafe void CALBETOWorkflowToolbarCtrl_SelectButton(calbeto.CALBETOWorkflowToolbarCtrl* self, int ButtonID) {
		calbeto.CALBETOWorkflowToolbarWrapper pToolbarWrapper = null;
		int hWnd = CWnd_GetSafeHwnd((CWnd*)self);
		pToolbarWrapper = calbeto.CALBETOWorkflowToolbarWrapper.GetInstance((uint)hWnd);
		if ( pToolbarWrapper != null )
			pToolbarWrapper.@_wpftoolbar.SelectButtonAt(ButtonID);
	}

	internal static unsafe void CALBETOWorkflowToolbarCtrl_ShowArrowHeader(calbeto.CALBETOWorkflowToolbarCtrl* self, [MarshalAs(UnmanagedType.U1)] bool bShow) {
		calbeto.CALBETOWorkflowToolbarWrapper pToolbarWrapper = null;
		int hWnd = CWnd_GetSafeHwnd((CWnd*)self);
		pToolbarWrapper = calbeto.CALBETOWorkflowToolbarWrapper.GetInstance((uint)hWnd);
		if ( pToolbarWrapper != null )
			pToolbarWrapper.@_wpftoolbar.ShowArrowHeader = bShow;
	}

	/// <summary>
	/// Handles a selection from the WPF toolbar. SelectedIndex is used as an index into the ID list
	/// at offset 160, and the ID found there is passed to fam with the field at offset 136. This
	/// depends on the ID list staying index-aligned with the buttons.
	/// </summary>
	internal static unsafe void fex(calbeto.CALBETOWorkflowToolbarCtrl* self, object sender, QuariNex.Controls.Wpf.CALBETOWorkFlowToolBar.WorkflowEventArgs e) {
		System.Collections.Generic.List<uint> IDList = null;
		IDList = IdListHandleGet((ahf*)((nint)self + 160));
		fam((calbeto.afv*)((nint)self + 136), IDList[e.SelectedIndex]);
	}

	/// <summary>
	/// Returns the address of the member at offset 136, the same one fex passes to fam.
	/// </summary>
	internal static unsafe calbeto.afv* fez(calbeto.CALBETOWorkflowToolbarCtrl* self) {
		return (calbeto.afv*)((nint)self + 136);
	}

	/// <summary>
	/// Returns the address of the member at offset 148.
	/// </summary>
	internal static unsafe calbeto.afw* ffa(calbeto.CALBETOWorkflowToolbarCtrl* self) {
		return (calbeto.afw*)((nint)self + 148);
	}

	/// <summary>
	/// Turns a Win32 COLORREF into a WPF brush for the toolbar background and forces a layout pass.
	/// Named colours are converted by name, and others by '#' plus the hex ARGB name. For example,
	/// cr = 0x000000FF gives red 255, green 0 and blue 0, named ffff0000, so "#ffff0000" becomes an
	/// opaque red brush. Nothing happens without a wrapper.
	/// </summary>
	internal static unsafe void CALBETOWorkflowToolbarCtrl_SetBackColor(calbeto.CALBETOWorkflowToolbarCtrl* self, uint cr) {
		System.Windows.Media.Brush background;
		calbeto.CALBETOWorkflowToolbarWrapper pToolbarWrapper = null;
		background = null;
		System.Windows.Media.BrushConverter converter = null;
		int hWnd = CWnd_GetSafeHwnd((CWnd*)self);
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

	/// <summary>
	/// Creates the delegate proxy for pNativeTarget only on first use, stores it in the GCHandle at
	/// offset 4, and returns that same proxy on every later call.
	/// </summary>
	internal static unsafe calbeto.CALBETOWorkflowToolbarCtrl.delegate_proxy_type WorkflowToolbarGetDelegateProxy(msclr.delegate_map.@internal.afx* self, calbeto.CALBETOWorkflowToolbarCtrl* pNativeTarget) {
		if ( WorkflowProxyHandleGet((afy*)((nint)self + 4)) == null )
			WorkflowProxyHandleSet((afy*)((nint)self + 4), new calbeto.CALBETOWorkflowToolbarCtrl.delegate_proxy_type(pNativeTarget));
		return WorkflowProxyHandleGet((afy*)((nint)self + 4));
	}

	/// <summary>
	/// Allocates a normal GCHandle with no target and stores it as a 32-bit value. The list is
	/// attached later through IdListHandleSet.
	/// </summary>
	[DebuggerStepThrough]
	[SecuritySafeCritical]
	internal static unsafe ahf* IdListHandleConstruct(ahf* self) {
		*(int*)self = (int)(IntPtr)GCHandle.Alloc((object)null);
		return self;
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	internal static unsafe void IdListHandleDestruct(ahf* self) {
		// Frees the handle and zeroes the stored value. The stored value must not be used again
		// until it is reconstructed.
		GCHandle handle = (GCHandle)new IntPtr(*(int*)self);
		handle.Free();
		*(int*)self = 0;
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	internal static unsafe ahf* IdListHandleSet(ahf* self, System.Collections.Generic.List<uint> t) {
		// Replaces the target of the existing handle rather than allocating a new one.
		GCHandle handle = (GCHandle)new IntPtr(*(int*)self);
		handle.Target = (object)t;
		return self;
	}

	[SecuritySafeCritical]
	internal static unsafe System.Collections.Generic.List<uint> IdListHandleGet(ahf* self) {
		// Get and Target both read the handle's current target and cast it to the list type. The
		// result is null when no list has been set.
		GCHandle handle = (GCHandle)new IntPtr(*(int*)self);
		return (System.Collections.Generic.List<uint>)handle.Target;
	}

	[SecuritySafeCritical]
	internal static unsafe System.Collections.Generic.List<uint> IdListHandleTarget(ahf* self) {
		GCHandle handle = (GCHandle)new IntPtr(*(int*)self);
		return (System.Collections.Generic.List<uint>)handle.Target;
	}

	/// <summary>
	/// Holds the lazily created delegate proxy and follows the same pattern as the ID list handle:
	/// it starts with a null target, is filled by Set, and is freed by Destruct.
	/// </summary>
	[DebuggerStepThrough]
	[SecuritySafeCritical]
	internal static unsafe afy* WorkflowProxyHandleConstruct(afy* self) {
		*(int*)self = (int)(IntPtr)GCHandle.Alloc((object)null);
		return self;
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	internal static unsafe void WorkflowProxyHandleDestruct(afy* self) {
		GCHandle handle = (GCHandle)new IntPtr(*(int*)self);
		handle.Free();
		*(int*)self = 0;
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	internal static unsafe afy* WorkflowProxyHandleSet(afy* self, calbeto.CALBETOWorkflowToolbarCtrl.delegate_proxy_type t) {
		GCHandle handle = (GCHandle)new IntPtr(*(int*)self);
		handle.Target = (object)t;
		return self;
	}

	[SecuritySafeCritical]
	internal static unsafe calbeto.CALBETOWorkflowToolbarCtrl.delegate_proxy_type WorkflowProxyHandleGet(afy* self) {
		GCHandle handle = (GCHandle)new IntPtr(*(int*)self);
		return (calbeto.CALBETOWorkflowToolbarCtrl.delegate_proxy_type)handle.Target;
	}

	[SecuritySafeCritical]
	internal static unsafe calbeto.CALBETOWorkflowToolbarCtrl.delegate_proxy_type WorkflowProxyHandleTarget(afy* self) {
		GCHandle handle = (GCHandle)new IntPtr(*(int*)self);
		return (calbeto.CALBETOWorkflowToolbarCtrl.delegate_proxy_type)handle.Target;
	}

	/// <summary>
	/// Destroys the events object, then frees its storage with delete only when bit 1 of flags is
	/// set.
	/// </summary>
	internal static unsafe void* CALBETOTableNavigatorItemNativeEvents_DeletingDestructor(calbeto.CALBETOTableNavigatorItemNativeEvents* self, uint flags) {
		CALBETOTableNavigatorItemNativeEvents_Destruct(self);
		if ( (flags & 1u) != 0 ) {
			delete((void*)self);
		}
		return self;
	}

	/// <summary>
	/// Destroying the object only frees the GCHandle at offset 4. The managed item itself is left
	/// to the garbage collector.
	/// </summary>
	internal static unsafe void CALBETOTableNavigatorItemNativeEvents_Destruct(calbeto.CALBETOTableNavigatorItemNativeEvents* self) {
		TableNavigatorItemHandleDestruct((ahl*)((nint)self + 4));
	}

	/// <summary>
	/// Forwards cleanup to the managed item only when the handle at offset 4 still has a non-null
	/// target.
	/// </summary>
	internal static unsafe void CALBETOTableNavigatorItemNativeEvents_CleanUpUnmanagedResources(calbeto.CALBETOTableNavigatorItemNativeEvents* self) {
		if ( TableNavigatorItemHandleGet((ahl*)((nint)self + 4)) != null )
			TableNavigatorItemHandleTarget((ahl*)((nint)self + 4)).CleanUpUnmanagedResources();
	}

	/// <summary>
	/// Unlike the ID list handle, this handle is created already pointing at the given item.
	/// </summary>
	internal static unsafe ahl* TableNavigatorItemHandleConstruct(ahl* self, calbeto.CALBETOTableNavigatorItem t) {
		*(int*)self = (int)(IntPtr)GCHandle.Alloc((object)t);
		return self;
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	internal static unsafe void TableNavigatorItemHandleDestruct(ahl* self) {
		GCHandle handle = (GCHandle)new IntPtr(*(int*)self);
		handle.Free();
		*(int*)self = 0;
	}

	[SecuritySafeCritical]
	internal static unsafe calbeto.CALBETOTableNavigatorItem TableNavigatorItemHandleGet(ahl* self) {
		GCHandle handle = (GCHandle)new IntPtr(*(int*)self);
		return (calbeto.CALBETOTableNavigatorItem)handle.Target;
	}

	[SecuritySafeCritical]
	internal static unsafe calbeto.CALBETOTableNavigatorItem TableNavigatorItemHandleTarget(ahl* self) {
		GCHandle handle = (GCHandle)new IntPtr(*(int*)self);
		return (calbeto.CALBETOTableNavigatorItem)handle.Target;
	}

	/// <summary>
	/// The value type is boxed when it is passed as object, so the handle refers to that boxed
	/// copy.
	/// </summary>
	internal static unsafe ahk* ValueHandleConstruct(ahk* self, System.ValueType t) {
		*(int*)self = (int)(IntPtr)GCHandle.Alloc((object)t);
		return self;
	}

	/// <summary>
	/// Copy-constructs by allocating a second, independent handle to the same target, so each owner
	/// can free its own handle without affecting the other.
	/// </summary>
	internal static unsafe ahk* ValueHandleConstruct(ahk* self, ahk* r) {
		GCHandle copy;
		GCHandle handle = (GCHandle)new IntPtr(*(int*)r);
		copy = GCHandle.Alloc(handle.Target);
		*(int*)self = (int)(IntPtr)copy;
		return self;
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	internal static unsafe void ValueHandleDestruct(ahk* self) {
		GCHandle handle = (GCHandle)new IntPtr(*(int*)self);
		handle.Free();
		*(int*)self = 0;
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	internal static unsafe void BitmapSourceHandleDestruct(ahm* self) {
		GCHandle handle = (GCHandle)new IntPtr(*(int*)self);
		handle.Free();
		*(int*)self = 0;
	}

	[SecuritySafeCritical]
	internal static unsafe System.Windows.Media.Imaging.BitmapSource BitmapSourceHandleGet(ahm* self) {
		GCHandle handle = (GCHandle)new IntPtr(*(int*)self);
		return (System.Windows.Media.Imaging.BitmapSource)handle.Target;
	}

	/// <summary>
	/// Reads the 32-bit value at the start of self as an ITableNavAdapter pointer.
	/// </summary>
	internal static unsafe calbeto.ITableNavAdapter* TableNavAdapterPtrGet(calbeto.acw* self) {
		return (calbeto.ITableNavAdapter*)*(int*)self;
	}

	/// <summary>
	/// Runs ftp to destroy the icon, then frees its storage with delete only when bit 1 of flags is
	/// set.
	/// </summary>
	internal static unsafe void* DataIcon_DeletingDestructor(calbeto.DataIcon* self, uint flags) {
		ftp(self);
		if ( (flags & 1u) != 0 ) {
			delete((void*)self);
		}
		return self;
	}

	internal static unsafe ahn* BitmapHandleConstruct(ahn* self, System.Drawing.Bitmap t) {
		*(int*)self = (int)(IntPtr)GCHandle.Alloc((object)t);
		return self;
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	internal static unsafe void BitmapHandleDestruct(ahn* self) {
		GCHandle handle = (GCHandle)new IntPtr(*(int*)self);
		handle.Free();
		*(int*)self = 0;
	}

	[SecuritySafeCritical]
	internal static unsafe System.Drawing.Bitmap BitmapHandleGet(ahn* self) {
		GCHandle handle = (GCHandle)new IntPtr(*(int*)self);
		return (System.Drawing.Bitmap)handle.Target;
	}

	internal static unsafe ahm* BitmapSourceHandleConstruct(ahm* self, System.Windows.Media.Imaging.BitmapSource t) {
		*(int*)self = (int)(IntPtr)GCHandle.Alloc((object)t);
		return self;
	}

	/// <summary>
	/// Like the value handle copy, this allocates a new handle to the source's target so each of
	/// the two handles can be freed on its own.
	/// </summary>
	internal static unsafe ahm* BitmapSourceHandleConstruct(ahm* self, ahm* r) {
		GCHandle copy;
		GCHandle handle = (GCHandle)new IntPtr(*(int*)r);
		copy = GCHandle.Alloc(handle.Target);
		*(int*)self = (int)(IntPtr)copy;
		return self;
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	internal static unsafe ahm* BitmapSourceHandleSet(ahm* self, System.Windows.Media.Imaging.BitmapSource t) {
		GCHandle handle = (GCHandle)new IntPtr(*(int*)self);
		handle.Target = (object)t;
		return self;
	}

	[SecuritySafeCritical]
	internal static unsafe System.Windows.Media.Imaging.BitmapSource BitmapSourceHandleTarget(ahm* self) {
		GCHandle handle = (GCHandle)new IntPtr(*(int*)self);
		return (System.Windows.Media.Imaging.BitmapSource)handle.Target;
	}

	[SecuritySafeCritical]
	internal static unsafe System.ValueType ValueHandleGet(ahk* self) {
		GCHandle handle = (GCHandle)new IntPtr(*(int*)self);
		return (System.ValueType)handle.Target;
	}

	/// <summary>
	/// Runs fhs on the dialog, then frees it with CObject_OperatorDelete only when bit 1 of flags
	/// is set.
	/// </summary>
	internal static unsafe void* CALBETOAdminDlg_DeletingDestructor(calbeto.CALBETOAdminDlg* self, uint flags) {
		fhs(self);
		if ( (flags & 1u) != 0 ) {
			CObject_OperatorDelete((void*)self);
		}
		return self;
	}

	internal static unsafe AFX_MSGMAP* CALBETOAdminDlg_GetMessageMap(calbeto.CALBETOAdminDlg* self) {
		return fhu();
	}

	/// <summary>
	/// Stores the mode as an int at offset 292.
	/// </summary>
	internal static unsafe void CALBETOAdminDlg_SetDialogMode(calbeto.CALBETOAdminDlg* self, calbeto.CALBETOAdminDlg.DialogMode Mode) {
		*(int*)((nint)self + 292) = (int)Mode;
	}

	internal static unsafe calbeto.ahr* AdminDlgCallConstruct(calbeto.ahr* self, calbeto.CALBETOAdminDlg* pObject, a.aho pmfn) {
		AdminDlgCallInit(self, pObject, pmfn);
		return self;
	}

	/// <summary>
	/// Construction and initialisation both end in fih, which receives the dialog and the
	/// member-function pointer.
	/// </summary>
	internal static unsafe calbeto.ahr* AdminDlgCallInit(calbeto.ahr* self, calbeto.CALBETOAdminDlg* pObject, a.aho pmfn) {
		fih((calbeto.ahs*)self, pObject, pmfn);
		return self;
	}

	internal static unsafe calbeto.CallID* MemberCallGetId(calbeto.ahs* self, calbeto.CallID* callId) {
		*(int*)((nint)callId + 0) = *(int*)((nint)self + 0);
		*(int*)((nint)callId + 4) = *(int*)((nint)self + 4);
		return callId;
	}

	/// <summary>
	/// GetDefaultCallStub returns null for this call type, so fik always receives null as its third
	/// argument.
	/// </summary>
	internal static unsafe calbeto.aak* CreateCallStub(calbeto.ahr* rCall, calbeto.aak* CallStubInterface) {
		return (calbeto.aak*)fik(rCall, CallStubInterface, GetDefaultCallStub(rCall));
	}

	internal static unsafe calbeto.aak* GetDefaultCallStub(calbeto.ahr* call) {
		return null;
	}

	internal static unsafe calbeto.CallID* CallStubGetId(calbeto.ahu* self, calbeto.CallID* callId) {
		MemberCallGetId((calbeto.ahs*)((nint)self + 8), callId);
		return callId;
	}

	/// <summary>
	/// This stub takes no arguments, so only the return buffer is passed to fio for the call
	/// located 8 bytes in.
	/// </summary>
	internal static unsafe calbeto.DummyVoid* InvokingCallStubInvoke(calbeto.aht* self, calbeto.DummyVoid* returnValue) {
		fio((calbeto.ahr*)((nint)self + 8), returnValue);
		return returnValue;
	}

	internal static unsafe void CallStubRelease(calbeto.ahu* self) {
		CallStubInterfaceRelease((calbeto.aak*)self);
	}

	internal static unsafe void CallStubImplRelease(calbeto.aht* self) {
		CallStubRelease((calbeto.ahu*)self);
	}

	/// <summary>
	/// Passes the window handle value read at offset 32 to the Win32 UpdateWindow call.
	/// </summary>
	internal static unsafe void CWnd_UpdateWindow(CWnd* self) {
		UpdateWindow(*(int*)((nint)self + 32));
	}

	internal static unsafe void CWnd_MoveWindow(CWnd* self, tagRECT* lpRect, int bRepaint) {
		// Converts RECT edges (left, top, right, bottom) into position and size. For example, {10,
		// 20, 110, 70} moves to 10,20 with width 100 and height 50.
		CWnd_MoveWindow(self, *(int*)((nint)lpRect + 0), *(int*)((nint)lpRect + 4), *(int*)((nint)lpRect + 8) - *(int*)((nint)lpRect + 0), *(int*)((nint)lpRect + 12) - *(int*)((nint)lpRect + 4), bRepaint);
	}

	/// <summary>
	/// Copies the base part through fpw, then copies the two 32-bit fields at offsets 4 and 8. It
	/// returns self.
	/// </summary>
	internal static unsafe calbeto.CALBETOProgressDlg* fix(calbeto.CALBETOProgressDlg* self, calbeto.CALBETOProgressDlg* other) {
		fpw((ATL.bi*)self, (ATL.bi*)other);
		*(int*)((nint)self + 4) = *(int*)((nint)other + 4);
		*(int*)((nint)self + 8) = *(int*)((nint)other + 8);
		return self;
	}

	internal static unsafe void fjg(calbeto.CALBETOProgressDlg* self, uint dwTimerAction) {
	}

	/// <summary>
	/// Forwards a WPF routed event to fss on the Event0 at offset 12. The sender and the arguments
	/// are not used.
	/// </summary>
	internal static unsafe void fjn(calbeto.CALBETOAdminDialogEvents* self, object sender, System.Windows.RoutedEventArgs e) {
		fss((calbeto.Event0*)((nint)self + 12));
	}

	/// <summary>
	/// Uses the same lazy pattern as the toolbar proxy: when fjz reads null from the handle at
	/// offset 4, a new proxy for pNativeTarget is stored through fjy, and the stored proxy is
	/// returned.
	/// </summary>
	internal static unsafe calbeto.CALBETOAdminDialogEvents.delegate_proxy_type AdminDialogEventsGetDelegateProxy(msclr.delegate_map.@internal.ahp* self, calbeto.CALBETOAdminDialogEvents* pNativeTarget) {
		if ( fjz((ahq*)((nint)self + 4)) == null )
			fjy((ahq*)((nint)self + 4), new calbeto.CALBETOAdminDialogEvents.delegate_proxy_type(pNativeTarget));
		return fjz((ahq*)((nint)self + 4));
	}
}
