/*
 * Message pairing a loading flag with content text; both start at their defaults, false and null,
 * until set.
 */
namespace QuariNex.Platform.Client.ViewModels
{
   public class ModuleLoadingMessage: Common.MessageBase
   {
      public ModuleLoadingMessage()
         : base()
      {
      }

      public string LoadingContent
      {
         get;
         set;
      }

      public bool IsLoading
      {
         get;
         set;
      }
   }
}
