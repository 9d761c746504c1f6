namespace QuariNex.Platform.Client.Core
{
  public interface IModuleContent
  {
    /// <summary>
    /// Идентификатор модуля
    /// </summary>
    short ModuleId { get; set; }
    /// <summary>
    /// ключ контента
    /// </summary>
    string Key { get; set; }
  }
}
