/*
 * Default IFrameContainer base for container controls. It holds the owning frame, reports OnInit
 * as false, returns an empty layout string and ignores SetLayout, so derived containers override
 * only what they support.
 */
using System.Windows.Controls;
using QuariNex.Platform.Client.Core;

namespace QuariNex.Platform.Client.Wpf
{
    /// <summary>
    /// Inherit your container class from this class.
    /// </summary>
	public class FrameContainerBase: UserControl, IFrameContainer
	{
        #region IFrameContainer implementation

        public IFrame Frame { get; set; }

        public virtual bool OnInit()
        {
            return false;
        }

        public virtual string SaveLayout()
        {
            return string.Empty;
        }

        public virtual void SetLayout(string layout)
        {
        }

        #endregion
	}
}
