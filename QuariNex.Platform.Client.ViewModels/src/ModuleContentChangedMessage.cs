/*
 * Message whose payload is the changed module content, handed straight to the base constructor.
 */
using QuariNex.Platform.Client.Common;
using QuariNex.Platform.Client.Core;

namespace QuariNex.Platform.Client.ViewModels
{
    public class ModuleContentChangedMessage : Message<IModuleContent>
    {
        public ModuleContentChangedMessage(IModuleContent mmoduleContent)
            : base(mmoduleContent)
        {
        }
    }
}
