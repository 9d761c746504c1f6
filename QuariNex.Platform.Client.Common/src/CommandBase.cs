/*
 * Default command that holds the client environment and returns false from Execute unless a
 * subclass overrides it.
 */
using System;
using QuariNex.Platform.Client.Core;

namespace QuariNex.Platform.Client.Common
{
    public class CommandBase : ICommand
    {
        public IClientEnvironment Environment { get; set; }

        public virtual bool Execute()
        {
            return false;
        }
    }
}
