using QuariNex.Platform.Client.Common;

namespace QuariNex.Platform.Client.ViewModels
{
    /// <summary>
    /// Сообщение о выполнении команды для переноса первой строки.
    /// </summary>
    public class GetMoveFirstRowCommandMessage : CommandMessageBase
    {
    }
}
