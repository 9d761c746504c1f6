/*
 * Message that takes its grid settings string in the constructor, unlike the load and save
 * messages, which start empty.
 */
namespace QuariNex.Platform.Client.ViewModels
{
   public class RestoreGridSettingsMessage: Common.MessageBase
   {
      public RestoreGridSettingsMessage(string settings)
         : base()
      {
         this.Settings = settings;
      }

      public string Settings
      {
         get;
         set;
      }

   }
}
