using System.Collections.Generic;
using QuariNex.Platform.Client.Core;
using QuariNex.Platform.Common;

namespace QuariNex.Platform.Client.Common {

   /// <summary>
   /// Message container which holds the objects to update
   /// </summary>
   public class UpdateMessageContainer : MessageContainer {

      /// <summary>
      /// Gets or sets the objects to update.
      /// </summary>
      /// <value>The objects to update.</value>
      public List<IBusinessProxy> ObjectsToUpdate { get; set; }

   }

}
