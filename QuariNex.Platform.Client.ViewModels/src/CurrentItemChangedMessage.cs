/*
 * Message whose payload is the new current item; the previous item travels separately in OldItem,
 * which is set after construction.
 */
using QuariNex.Platform.Client.Core;
using QuariNex.Platform.Client.Common;

namespace QuariNex.Platform.Client.ViewModels
{
   public class CurrentItemChangedMessage: Message<ISourceItem>
   {
      public CurrentItemChangedMessage(ISourceItem currentItem)
         :base (currentItem)
      {
      }

      public ISourceItem OldItem
      {
         set;
         get;
      }
   }
}
