/*
 * Subclasses the DevExpress list box editor, adding no members or behavior.
 */
using DevExpress.Xpf.Editors;

namespace QuariNex.Controls
{
    public class ListBoxEdit : DevExpress.Xpf.Editors.ListBoxEdit
    {
        #region constructor
        public ListBoxEdit()
        {
        }
        #endregion
    }
}
