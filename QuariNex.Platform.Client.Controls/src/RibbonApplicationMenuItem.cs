/*
 * A ribbon menu item whose write-only Command property initializes the item from the command's
 * CmdCommand, but only when the assigned value is an IRibbonCommand; any other value is ignored.
 */
using System.Windows;
using System.Windows.Input;
using ICommand = System.Windows.Input.ICommand;
using QuariNex.Platform.Client.Core;
using QuariNex.Controls;

namespace QuariNex.Platform.Client.Controls
{
	public class RibbonApplicationMenuItem : RibbonMenuItem
	{
		public RibbonApplicationMenuItem()
			: base()
		{ }

		public ICommand Command
		{
			set
			{
				IRibbonCommand ribbonCommand = value as IRibbonCommand;
				if (ribbonCommand != null)
					base.Init(ribbonCommand.CmdCommand);
			}
		}
	}
}
