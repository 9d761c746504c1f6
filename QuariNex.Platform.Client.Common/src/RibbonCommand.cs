/*
 * A routed command built from an IRibbonCmdCommand, whose keyboard gestures are copied into this
 * command's own InputGestures so those gestures invoke it.
 */
using System.Windows.Input;
using QuariNex.Platform.Client.Core;

namespace QuariNex.Platform.Client.Common
{
    public class RibbonCommand : RoutedCommand, IRibbonCommand
    {
        IRibbonCmdCommand _cmdCommand;

        // Constructor
        public RibbonCommand(IRibbonCmdCommand cmdCommand)
        {
            CmdCommand = cmdCommand;
        }

        public IRibbonCmdCommand CmdCommand
        {
            get { return _cmdCommand; }
            private set
            {
                Assign(value);
            }
        }

        protected void Assign(IRibbonCmdCommand cmdCommand)
        {
            if (cmdCommand != null)
            {
                // Existing gestures are cleared only when the source has some; a null or empty
                // source list leaves them as they are, and a null cmdCommand is still stored.
                if (cmdCommand.InputGestures != null && cmdCommand.InputGestures.Count > 0)
                {
                    InputGestures.Clear();
                    foreach (InputGesture inputGesture in cmdCommand.InputGestures)
                    {
                        InputGestures.Add(inputGesture);
                    }
                }
            }
            _cmdCommand = cmdCommand;
        }
    }
}
