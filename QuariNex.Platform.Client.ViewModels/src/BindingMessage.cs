using QuariNex.Platform.Client.Common;

namespace QuariNex.Platform.Client.ViewModels
{
    /// <summary>
    /// Сообщение для разрешения BindingExpressions.
    /// </summary>
    public class BindingMessage : Message<bool>
    {
        /// <summary>
        /// ctor.
        /// </summary>
        public BindingMessage(bool setBinding)
            : base(setBinding)
        {
        }

        /// <summary>
        /// Ключ горячих клавиш.
        /// </summary>
        public string Key { get; set; }
    }
}
