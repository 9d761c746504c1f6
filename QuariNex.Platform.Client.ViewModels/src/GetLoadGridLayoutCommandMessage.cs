using QuariNex.Platform.Client.Common;

namespace QuariNex.Platform.Client.ViewModels
{
    /// <summary>
    /// Сообщение о выполнении команды для загрузки настроек "грида".
    /// </summary>
    public class GetLoadGridLayoutCommandMessage : CommandMessageBase
    {
    }
}
