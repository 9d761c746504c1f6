/*
 * Plain public-field holder for an access object id, its parent id, an optional inheritance flag
 * and a rights list.
 */
using System.Collections.Generic;
using QuariNex.Platform.Core;

namespace QuariNex.Services.Platform.Client.Logic.Security
{
    public class DynamicAcessObject
    {
        public int AccessObjectId;
        public int ParentAccessObjectId;
        public bool? IsInherited;
        public IList<AcessRight2Owner> AccessRightList;
    }
}
