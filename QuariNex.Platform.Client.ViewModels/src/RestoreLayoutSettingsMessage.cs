/*
 * Message carrying a layout settings string given at construction; the public setter still lets it
 * be replaced afterwards.
 */
namespace QuariNex.Platform.Client.ViewModels
{
    public class RestoreLayoutSettingsMessage : Common.MessageBase
    {
        public RestoreLayoutSettingsMessage(string settings)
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
