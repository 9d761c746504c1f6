/*
 * A WPF ICommand that also exposes its ribbon display data through CmdCommand.
 */
using System.Windows.Input;

namespace QuariNex.Platform.Client.Core
{
  public interface IRibbonCommand : System.Windows.Input.ICommand
  {
    IRibbonCmdCommand CmdCommand { get; }
  }
}
