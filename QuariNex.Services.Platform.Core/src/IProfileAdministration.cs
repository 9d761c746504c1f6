/*
 * Loads or deletes stored profiles that match a filter profile, with deletes returning an int, and
 * creates profile objects that can serve as filters.
 */
using System.Collections.Generic;
using QuariNex.Platform.Core;

namespace QuariNex.Services.Platform.Core
{
    public interface IProfileAdministration
    {
        IEnumerable<IProfileDataEx> Load(IProfileDataEx filter);

        int Delete(IProfileDataEx filter);

        int Delete(IProfileDataEx[] filter);

        IProfileDataEx CreateProfileData();
    }
}
