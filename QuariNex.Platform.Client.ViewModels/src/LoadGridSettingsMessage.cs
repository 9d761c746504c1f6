/*
 * Message with a Settings string that stays null until either side assigns it after construction.
 */
namespace QuariNex.Platform.Client.ViewModels
{
   public class LoadGridSettingsMessage: Common.MessageBase
   {
      public LoadGridSettingsMessage()
         : base()
      {
      }

      public string Settings
      {
         get;
         set;
      }

   }
}
