/*
 * Message whose Settings string starts null and stays writable by either side after construction.
 */
namespace QuariNex.Platform.Client.ViewModels
{
   public class SaveGridSettingsMessage: Common.MessageBase
   {
      public SaveGridSettingsMessage()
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
