/*
 * Hosts a WPF multi-language edit inside this native window and keeps its WPF parts in a static
 * table keyed by dialog control id. CreateMultiLangEdit fetches or creates the
 * MultiLangEditWrapper for the window's control id. It then fills the wrapper with a new
 * MultiLangString, a MultiLangEdit bound to that string, and an HwndSource that makes the edit a
 * child of m_hWnd. RemoveInstance disposes that HwndSource and drops the entry, so create and
 * remove meet only through the shared id.
 */
using System.Collections.Generic;
using System.Windows.Interop;
using QuariNex.Controls;

namespace calbeto
{
    // The other half of the multi-language edit window: its context-menu ids and the WPF edit it hosts.
    public partial class MultiLangEditCtrl
    {
        public const int IDC_MULTILANGEDIT_MENU_CUT = 32771;
        public const int IDC_MULTILANGEDIT_MENU_COPY = 32772;
        public const int IDC_MULTILANGEDIT_MENU_PASTE = 32773;
        public const int IDC_MULTILANGEDIT_MENU_UNDO = 32774;
        public const int IDC_MULTILANGEDIT_MENU_REDO = 32775;

        private readonly List<MultiLangEditCtrlEventHelper> _eventHelpers = new List<MultiLangEditCtrlEventHelper>();

        // Hosts a WPF MultiLangEdit over a new MultiLangString in this window, registered under the control id.
        public bool CreateMultiLangEdit(bool isMultiLine)
        {
            // Passing true makes GetInstance add a wrapper when the id has none; an existing
            // wrapper for the same id is reused and its three fields replaced.
            MultiLangEditWrapper wrapper = MultiLangEditWrapper.GetInstance((uint)GetDlgCtrlID(), true);
            wrapper._multiLangString = new MultiLangString();
            wrapper._wpfMultiLangEditControl = new MultiLangEdit { IsMultiLine = isMultiLine, DataContext = wrapper._multiLangString };
            HwndSourceParameters parameters = new HwndSourceParameters("MultiLangEdit", Width, Height);
            parameters.ParentWindow = m_hWnd;
            // The window takes the edit control's current Width and Height at creation and is made
            // a visible child of m_hWnd.
            parameters.WindowStyle = 0x50000000; // WS_CHILD | WS_VISIBLE
            wrapper._hws = new HwndSource(parameters) { RootVisual = wrapper._wpfMultiLangEditControl };
            // One helper is added per call, so calling this twice leaves two helpers in the list.
            _eventHelpers.Add(new MultiLangEditCtrlEventHelper(this));
            return true;
        }
    }

    // The WPF side of each multi-language edit window, kept per control id.
    public class MultiLangEditWrapper
    {
        private static readonly Dictionary<uint, MultiLangEditWrapper> _instances = new Dictionary<uint, MultiLangEditWrapper>();

        public MultiLangEdit _wpfMultiLangEditControl;
        public MultiLangString _multiLangString;
        public HwndSource _hws;

        public static MultiLangEditWrapper GetInstance(uint id, bool create = false)
        {
            MultiLangEditWrapper wrapper;
            // Without create, an unknown id returns null, the out default; with create, a new
            // wrapper is stored under the id and returned.
            if (!_instances.TryGetValue(id, out wrapper) && create)
            {
                wrapper = _instances[id] = new MultiLangEditWrapper();
            }
            return wrapper;
        }

        /// <summary>
        /// An id with no entry is ignored.
        /// </summary>
        public static void RemoveInstance(uint id)
        {
            MultiLangEditWrapper wrapper;
            if (_instances.TryGetValue(id, out wrapper))
            {
                // A wrapper whose HwndSource was never set has nothing to dispose but is still
                // removed.
                if (wrapper._hws != null)
                {
                    wrapper._hws.Dispose();
                }
                _instances.Remove(id);
            }
        }
    }
}
