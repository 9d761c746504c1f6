/*
 * A sealed message container that carries what to delete, as ids or as business proxies. The proxy
 * list starts empty, while the id array stays null until it is set.
 */
using System.Collections.Generic;
using QuariNex.Platform.Client.Core;
using QuariNex.Platform.Common;

namespace QuariNex.Platform.Client.Common
{
    public sealed class DeleteMessageContainer : MessageContainer
    {
        #region Private Fields

        List<IBusinessProxy> _objectsToDelete = new List<IBusinessProxy>();

        #endregion

        #region Properties

        public int[] ObjectsToDeleteId { get; set; }

        public List<IBusinessProxy> ObjectsToDelete { get { return _objectsToDelete; } set { _objectsToDelete = value; } }
        #endregion
    }
}
