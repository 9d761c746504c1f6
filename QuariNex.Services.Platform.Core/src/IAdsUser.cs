/*
 * Extends the shared entity for users, pairing raw membership values from the directory with a
 * getter-only list of parent entities.
 */
using System.Collections.Generic;
using System.DirectoryServices;

namespace QuariNex.Services.Platform.Core
{
    public interface IAdsUser : IAdsEntityBase
    {
        List<IAdsEntityBase> ParentGroups { get; }

        bool IsDisable { get; set; }

        string UserPrincipalName { get; set; }

        PropertyValueCollection MemberOf { get; set; }
    }
}
