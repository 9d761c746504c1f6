/*
 * Subclasses the DevExpress image edit tool button, adding no members or behavior.
 */
using DevExpress.Xpf.Editors;

namespace QuariNex.Controls
{
    public class ImageEditToolButton : DevExpress.Xpf.Editors.ImageEditToolButton
    {
        #region constructor
        public ImageEditToolButton()
        {
        }
        #endregion
    }
}
