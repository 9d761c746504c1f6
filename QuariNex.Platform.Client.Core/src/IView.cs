namespace QuariNex.Platform.Client.Core
{
  public interface IView
  {
    void Initialize(IFrame frame);

    void ShutDown();

    /// <summary>
    /// Вызывается при загрузке компонента, желательно переделать на получение сообщений в Initialize и отправку в OnLoadData
    /// </summary>
    void OnLoadData();
  }
}
