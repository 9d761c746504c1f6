/*
 * A message container that lists business proxies to save; the list is null until it is assigned.
 */
using System.Collections.Generic;
using QuariNex.Platform.Client.Core;
using QuariNex.Platform.Common;

namespace QuariNex.Platform.Client.Common
{
    public class SaveMessageContainer : MessageContainer
    {
        #region Properties

        public List<IBusinessProxy> ObjectsToSave { get; set; }

        #endregion
    }
}
