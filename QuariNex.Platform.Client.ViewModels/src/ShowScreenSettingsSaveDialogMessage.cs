using QuariNex.Platform.Client.Common;

namespace QuariNex.Platform.Client.ViewModels
{
    /// <summary>
    /// Сообщение о вызове "диалога последнего сохранения настроек для экрана".
    /// </summary>
    public class ShowScreenSettingsSaveDialogMessage : Message<ScreenLayoutViewModel>
    {
        /// <summary>
        /// ctor.
        /// </summary>
        public ShowScreenSettingsSaveDialogMessage(ScreenLayoutViewModel viewmodel)
            : base(viewmodel)
        {
        }

        /// <summary>
        /// Результат решения пользователя.
        /// </summary>
        public bool DialogResult { get; set; }
    }
}
