using QuariNex.Platform.Client.Common;

namespace QuariNex.Platform.Client.ViewModels
{
    /// <summary>
    /// Сообщение для настроек раскладки экрана.
    /// </summary>
    public class SaveLayoutSettingsMessage : MessageBase
    {
        /// <summary>
        /// Настройки раскладки экрана.
        /// </summary>
        public string Settings { get; set; }
    }
}
