/*
 * Adds a group's raw directory members and its member users to the shared entity.
 */
using System.Collections.Generic;
using System.DirectoryServices;

namespace QuariNex.Services.Platform.Core
{
    public interface IAdsGroup : IAdsEntityBase
    {
        PropertyValueCollection Members { get; set; }
        List<IAdsUser> GroupMembers { get; }
    }

}
