using QuariNex.Platform.Client.Common;

namespace QuariNex.Platform.Client.ViewModels
{
    /// <summary>
    /// Сообщение перед открытием попапа.
    /// </summary>
    public class BeforePopupOpenMessage : MessageBase
    {
        /// <summary>
        /// Проверяемая команда меню.
        /// </summary>
        public string CommandId { get; set; }
    }
}
