/*
 * A numbered message with id, name and text and an EMessageInfoType severity, as returned by
 * ITreePlugin.Import.
 */
namespace QuariNex.Platform.Client.Core
{
  public interface IMessageInfo
  {
    int Number
    {
      get;set;
    }
    int Id
    {
      get;set;
    }
    string Name
    {
      get;set;
    }
    EMessageInfoType MessageInfoType
    {
      get; set;
    }
    string Message
    {
      get; set;
    }
  }
}
