/*
 * Represents a directory user with its logon name, disabled flag and raw memberOf DNs.
 * ParentGroups resolves those DNs through the shared DN index to whichever entities have been
 * registered.
 */
using System.Collections.Generic;
using System.DirectoryServices;

using QuariNex.Services.Platform.Core;

namespace QuariNex.Services.Platform.Common
{
    public class AdsUser : AdsEntityBase, IAdsUser 
    {
        public string UserPrincipalName { get; set; }

        public bool IsDisable { get; set; }

        public PropertyValueCollection MemberOf { get; set; }

        public List<IAdsEntityBase> ParentGroups
        {
            get
            {
                return LookUpEntity(MemberOf);
            }
        }
    }
}
