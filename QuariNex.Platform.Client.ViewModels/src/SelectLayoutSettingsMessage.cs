using QuariNex.Platform.Client.Common;

namespace QuariNex.Platform.Client.ViewModels
{
    /// <summary>
    /// Сообщение для выбора шага расчета сохраненнй раскладки.
    /// </summary>
    public class SelectLayoutSettingsMessage: MessageBase
    {
        /// <summary>
        /// Id ProcessStep.
        /// </summary>
        public int ProcessStepId { get; set; }

        /// <summary>
        /// Связанная запись раскладки
        /// </summary>
        public ScreenLayoutViewModelItem LayoutSettingItem { get; set; }
    }
}
