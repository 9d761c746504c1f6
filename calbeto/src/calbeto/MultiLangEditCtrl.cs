/*
 * Hosts a WPF multi-language edit control inside a native window and forwards work to it. Nearly
 * every method finds a shared wrapper by this window's dialog control ID and acts on that
 * wrapper's WPF control or string data. When no wrapper or no WPF control is found, the call does
 * nothing or returns 0. OnCreate fails creation when CreateMultiLangEdit returns false, and
 * OnDestroy removes the wrapper registration. Context-menu commands pass through OnCommand to WPF
 * clipboard and undo commands run on the keyboard-focused element.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Input;
using System.Windows.Interop;

namespace calbeto
{
	public partial class MultiLangEditCtrl : CWnd
	{
		/// <summary>
		/// GetDeviceCaps indices for the screen's horizontal and vertical pixels per logical inch,
		/// used by OnSize.
		/// </summary>
		private const int LOGPIXELSX = 88;
		private const int LOGPIXELSY = 90;

		private static class NativeMethods
		{
			[DllImport("user32.dll")]
			public static extern IntPtr GetDC(IntPtr hWnd);

			[DllImport("user32.dll")]
			public static extern int ReleaseDC(IntPtr hWnd, IntPtr hDC);

			[DllImport("gdi32.dll")]
			public static extern int GetDeviceCaps(IntPtr hdc, int nIndex);
		}

		public void HytControlAllLanguage()
		{
			// Null entries are skipped when disposing but still removed by the Clear below.
			for (int i = 0; i < _eventHelpers.Count; i++)
			{
				MultiLangEditCtrlEventHelper helper = _eventHelpers[i];
				if (helper != null)
				{
					helper.Dispose();
				}
			}

			_eventHelpers.Clear();

			// The wrapper is keyed by this control's ID; without one, or without its string
			// object, the language strings are left as they are.
			MultiLangEditWrapper wrapper = MultiLangEditWrapper.GetInstance((uint)GetDlgCtrlID());
			if (wrapper != null && wrapper._multiLangString != null)
			{
				wrapper._multiLangString.LangStrings.Clear();
			}
		}

		protected override bool OnCommand(IntPtr wParam, IntPtr lParam)
		{
			// The command ID is the low word of wParam; the mask drops the notification code in
			// the high word, so 0x00010123 gives 0x0123.
			int commandId = (int)(wParam.ToInt64() & 0xFFFF);

			if (commandId == IDC_MULTILANGEDIT_MENU_CUT)
			{
				OnCut();
				return true;
			}
			if (commandId == IDC_MULTILANGEDIT_MENU_COPY)
			{
				OnCopy();
				return true;
			}
			if (commandId == IDC_MULTILANGEDIT_MENU_PASTE)
			{
				OnPaste();
				return true;
			}
			if (commandId == IDC_MULTILANGEDIT_MENU_UNDO)
			{
				OnUndo();
				return true;
			}
			if (commandId == IDC_MULTILANGEDIT_MENU_REDO)
			{
				OnRedo();
				return true;
			}

			// IDs not matched above go to the base class so other commands keep working.
			return base.OnCommand(wParam, lParam);
		}

		// MultiLangEditCtrl message handlers
		protected override int OnCreate(CREATESTRUCT lpCreateStruct)
		{
			// Returning -1 aborts window creation, and the multi-language edit is only built once
			// the base creation has succeeded.
			if (base.OnCreate(lpCreateStruct) == -1)
				return -1;

			if (!CreateMultiLangEdit(false))
			{
				return -1;
			}

			return 0;
		}

		protected override void OnSize(uint nType, int cx, int cy)
		{
			base.OnSize(nType, cx, cy);

			MultiLangEditWrapper wrapper = MultiLangEditWrapper.GetInstance((uint)GetDlgCtrlID());
			if (wrapper != null && wrapper._wpfMultiLangEditControl != null)
			{
				//自适应分辨率
				IntPtr p_hDC = NativeMethods.GetDC(IntPtr.Zero);
				int dpiy = 0;
				int dpix = 0;
				double height = 0;
				double width = 0;
				dpiy = NativeMethods.GetDeviceCaps(p_hDC, LOGPIXELSY);
				dpix = NativeMethods.GetDeviceCaps(p_hDC, LOGPIXELSX);
				// Converts the pixel size to WPF device-independent units of 1/96 inch, so at 144
				// DPI a cx of 300 gives 300 * 96 / 144 = 200.
				height = cy * 96d / dpiy;
				width = cx * 96d / dpix;
				// The DC was taken for the whole screen with a zero handle, so it is released with
				// the same zero handle.
				NativeMethods.ReleaseDC(IntPtr.Zero, p_hDC);
				wrapper._wpfMultiLangEditControl.Width = width;
				wrapper._wpfMultiLangEditControl.Height = height;
			}
		}

		protected override void OnDestroy()
		{
			int elementID = GetDlgCtrlID();
			// After this removal, later wrapper lookups for this ID find nothing, and the other
			// methods fall back to doing nothing.
			MultiLangEditWrapper.RemoveInstance((uint)elementID);
			base.OnDestroy();
		}

		protected override void OnSetFocus(CWnd pOldWnd)
		{
			base.OnSetFocus(pOldWnd);

			MultiLangEditWrapper p = MultiLangEditWrapper.GetInstance((uint)GetDlgCtrlID());
			if (p != null && p._hws != null)
			{
				IKeyboardInputSink sink = p._hws;
				// Moves WPF keyboard focus to the first focusable element of the hosted content
				// when the native window gains focus.
				sink.TabInto(new TraversalRequest(FocusNavigationDirection.First));
			}
		}

		protected override void OnKillFocus(CWnd pNewWnd)
		{
			base.OnKillFocus(pNewWnd);
		}

		/// <summary>
		/// Each edit handler takes WPF's keyboard-focused element and runs the command only when
		/// CanExecute allows it. When nothing has focus or the command is not available, nothing
		/// happens.
		/// </summary>
		protected void OnCut()
		{
			UIElement focusedElement = null;
			RoutedUICommand cutCmd;

			focusedElement = (UIElement)Keyboard.FocusedElement;
			cutCmd = ApplicationCommands.Cut;

			if (focusedElement != null && cutCmd.CanExecute(null, focusedElement))
			{
				cutCmd.Execute(focusedElement, null);
			}
		}

		protected void OnCopy()
		{
			UIElement focusedElement = null;
			RoutedUICommand copyCmd;

			focusedElement = (UIElement)Keyboard.FocusedElement;
			copyCmd = ApplicationCommands.Copy;
			if (focusedElement != null && copyCmd.CanExecute(null, focusedElement))
			{
				copyCmd.Execute(focusedElement, null);
			}
		}

		protected void OnPaste()
		{
			UIElement focusedElement = null;
			RoutedUICommand pasteCmd;

			focusedElement = (UIElement)Keyboard.FocusedElement;
			pasteCmd = ApplicationCommands.Paste;
			if (focusedElement != null && pasteCmd.CanExecute(null, focusedElement))
			{
				pasteCmd.Execute(focusedElement, null);
			}
		}

		protected void OnUndo()
		{
			UIElement focusedElement = null;
			RoutedUICommand undoCmd;

			focusedElement = (UIElement)Keyboard.FocusedElement;
			undoCmd = ApplicationCommands.Undo;
			if (focusedElement != null && undoCmd.CanExecute(null, focusedElement))
			{
				undoCmd.Execute(focusedElement, null);
			}
		}

		protected void OnRedo()
		{
			UIElement focusedElement = null;
			RoutedUICommand redoCmd;

			focusedElement = (UIElement)Keyboard.FocusedElement;
			redoCmd = ApplicationCommands.Redo;
			if (focusedElement != null && redoCmd.CanExecute(null, focusedElement))
			{
				redoCmd.Execute(focusedElement, null);
			}
		}

		public void ImmediatelyUpdateDefaultText(bool ImmediatelyUpdate)
		{
			MultiLangEditWrapper p = MultiLangEditWrapper.GetInstance((uint)GetDlgCtrlID());
			if (p != null && p._wpfMultiLangEditControl != null)
			{
				// Passes the flag straight to the WPF control.
				p._wpfMultiLangEditControl.ImmediatelyUpdateDefaultText(ImmediatelyUpdate);
			}
		}

		public int GetSelectionStart()
		{
			MultiLangEditWrapper wrapper = null;
			wrapper = MultiLangEditWrapper.GetInstance((uint)GetDlgCtrlID());
			if (wrapper != null && wrapper._wpfMultiLangEditControl != null)
			{
				return wrapper._wpfMultiLangEditControl.SelectionStart;
			}
			// A return of 0 is used both for a missing control and for a selection that starts at
			// 0.
			return 0;
		}

		public int GetSelectionLength()
		{
			MultiLangEditWrapper wrapper = null;
			wrapper = MultiLangEditWrapper.GetInstance((uint)GetDlgCtrlID());
			if (wrapper != null && wrapper._wpfMultiLangEditControl != null)
			{
				return wrapper._wpfMultiLangEditControl.SelectionLength;
			}
			return 0;
		}

		public int GetMaxLength()
		{
			MultiLangEditWrapper wrapper = null;
			int nRet = 0;
			wrapper = MultiLangEditWrapper.GetInstance((uint)GetDlgCtrlID());
			if (wrapper != null && wrapper._wpfMultiLangEditControl != null)
			{
				nRet = wrapper._wpfMultiLangEditControl.MaxLength;
			}
			// Stays 0 when the wrapper or its WPF control is missing.
			return nRet;
		}

		public void SetSelectionStart(int nStart)
		{
			MultiLangEditWrapper wrapper = null;
			wrapper = MultiLangEditWrapper.GetInstance((uint)GetDlgCtrlID());
			if (wrapper != null && wrapper._wpfMultiLangEditControl != null)
			{
				// The value is dropped when the wrapper or its WPF control is missing; the setters
				// below follow the same rule.
				wrapper._wpfMultiLangEditControl.SelectionStart = nStart;
			}
		}

		public void SetSelectionLength(int nLen)
		{
			MultiLangEditWrapper wrapper = null;
			wrapper = MultiLangEditWrapper.GetInstance((uint)GetDlgCtrlID());
			if (wrapper != null && wrapper._wpfMultiLangEditControl != null)
			{
				wrapper._wpfMultiLangEditControl.SelectionLength = nLen;
			}
		}

		public void SetMaxLength(int maxLength)
		{
			MultiLangEditWrapper wrapper = null;
			wrapper = MultiLangEditWrapper.GetInstance((uint)GetDlgCtrlID());
			if (wrapper != null && wrapper._wpfMultiLangEditControl != null)
			{
				wrapper._wpfMultiLangEditControl.MaxLength = maxLength;
			}
		}

		public void SetResString(string culture)
		{
			MultiLangEditWrapper wrapper = null;
			wrapper = MultiLangEditWrapper.GetInstance((uint)GetDlgCtrlID());
			if (wrapper != null && wrapper._wpfMultiLangEditControl != null)
			{
				// The guard checks the WPF control, but the culture name is stored as the default
				// culture of the wrapper's multi-language string.
				wrapper._multiLangString.DefaultCultureName = culture;
			}
		}
	}
}
