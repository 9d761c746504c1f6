/*
 * A command base that adds only the IAdminCommand marker and no members of its own.
 */
using QuariNex.Platform.Client.Core;

namespace QuariNex.Platform.Client.Common
{
   
    public class AdminCommandBase : CommandBase, IAdminCommand
    {
    }
}
