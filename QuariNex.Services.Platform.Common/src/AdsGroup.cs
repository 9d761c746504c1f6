/*
 * Represents a directory group whose raw member DNs are kept in Members. GroupMembers resolves
 * them through the shared DN index and keeps only users, so members never loaded as AdsUser
 * objects are left out.
 */
using System.Collections.Generic;
using System.DirectoryServices;

using QuariNex.Services.Platform.Core;

namespace QuariNex.Services.Platform.Common
{
    public class AdsGroup : AdsEntityBase, IAdsGroup
    {
        public List<IAdsUser> GroupMembers
        {
            get
            {
                List<IAdsUser> lstUser = new List<IAdsUser>();           
                List<IAdsEntityBase> lstMember = LookUpEntity(Members);
                foreach (var member in lstMember)
                {
                    if (member is IAdsUser)
                    {
                        lstUser.Add(member as IAdsUser);
                    }
                }

                return lstUser;
            }
        }

        public PropertyValueCollection Members { get; set; }
    }
}
