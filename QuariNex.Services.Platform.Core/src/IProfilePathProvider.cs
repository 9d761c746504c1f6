/*
 * Maps a profile level to the profile path string used for it.
 */
using QuariNex.Platform.Core;

namespace QuariNex.Services.Platform.Core
{
    /// <summary>
    /// Provides the profile path for a profile level
    /// </summary>
    public interface IProfilePathProvider
    {
        string GetProfilePath(ProfileLevel category);
    }
}
