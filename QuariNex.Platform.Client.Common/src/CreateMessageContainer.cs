using System.Collections.Generic;
using QuariNex.Platform.Client.Core;
using QuariNex.Platform.Common;

namespace QuariNex.Platform.Client.Common
{
    /// <summary>
    /// Message container which holds the objects created
    /// </summary>
    public class CreateMessageContainer : MessageContainer
    {
        public List<IBusinessProxy> ObjectsToCreate { get; set; }
    }
}
