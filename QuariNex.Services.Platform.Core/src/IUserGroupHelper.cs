/*
 * Creates a user from authentication data and returns a bool outcome.
 */
using QuariNex.Platform.Core;

namespace QuariNex.Services.Platform.Core
{
    /// <summary>
    /// for use registration purpose
    /// </summary>
    public interface IUserGroupHelper
    {
        bool CreateUser(IUserAuthenticationData data);
    }
}
