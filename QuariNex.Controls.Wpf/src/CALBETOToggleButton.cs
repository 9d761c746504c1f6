using System.Windows.Controls.Primitives;

namespace QuariNex.Controls.Wpf
{
    /// <summary>
    ///     Represents user interface (UI) functionality of a ToggleButton control.
    /// </summary>
    public class CALBETOToggleButton : ToggleButton
    {
		#region Constructor

        /// <summary>
        ///     Initializes a new instance of the CALBETOToggleButton class.
        /// </summary>
        public CALBETOToggleButton()
		{

		}

		#endregion Constructor
    }
}
