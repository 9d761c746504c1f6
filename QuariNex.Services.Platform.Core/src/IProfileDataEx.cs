/*
 * Extends the platform profile data with configuration, group and user names.
 */
using QuariNex.Platform.Core;

namespace QuariNex.Services.Platform.Core
{
    public interface IProfileDataEx : IProfileData
    {
        string ConfigurationName { get; set; }

        string GroupName { get; set; }

        string UserName { get; set; }
    }
}
